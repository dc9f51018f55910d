/*
 * Mirrors the character horizontally to face its direction of movement by setting this transform's
 * x scale: 1 faces left and -1 faces right.
 */
using UnityEngine;

public class CharacterFlip : MonoBehaviour {
    public Transform character;
    
    public Transform cachedTransform {
        get {
            return _cachedTransform;
        }
    }
    Transform _cachedTransform;

    Vector3 _lastPosition;
    int _frameLastChanged;

    public void SetLeft() {
        _cachedTransform.localScale = new Vector3(1f, 1f, 1f);
        _frameLastChanged = Time.frameCount;
    }

    public void SetRight() {
        _cachedTransform.localScale = new Vector3(-1f, 1f, 1f);
        _frameLastChanged = Time.frameCount;
    }

    void Awake() {
        _cachedTransform = transform;
    }

    void Start() {
        _lastPosition = character.transform.position;
    }

    /// <summary>
    /// A frame with no movement is skipped and keeps the last facing.
    /// </summary>
    void Update() {
        if (character.transform.position == _lastPosition) {
            return;
        }
        // allow at least one frame for position to settle
        if (Time.frameCount > _frameLastChanged) {
            // A move with no change in x counts as left.
            if (character.transform.position.x <= _lastPosition.x) {
                SetLeft();
            } else {
                SetRight();
            }
        }
        _lastPosition = character.transform.position;
    }
}
