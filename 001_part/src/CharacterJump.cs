/*
 * Moves the character along a hop from its position to a point over duration seconds, advanced
 * each frame in Update, then calls onLanded; Abort stops it where it is, without the callback.
 */
using System;
using UnityEngine;

/// <summary>
/// Jumps the character to a point along an arc in duration seconds, then calls onLanded.
/// </summary>
public class CharacterJump : MonoBehaviour {
    public float duration = 0.5f;
    public float height = 0.3f;

    Vector3 _from;
    Vector3 _to;
    float _elapsed;
    Action _onLanded;
    bool _jumping;

    public bool isJumping {
        get { return _jumping; }
    }

    public void JumpTo(Vector3 point, Action onLanded) {
        _from = transform.position;
        _to = point;
        _elapsed = 0f;
        _onLanded = onLanded;
        _jumping = true;
    }

    public void Abort() {
        _jumping = false;
    }

    void Update() {
        if (!_jumping) {
            return;
        }
        _elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(_elapsed / duration);
        // The lift is height*4t(1-t): zero at both ends and the full height at t 0.5, which is 0.3
        // with the defaults.
        transform.position = Vector3.Lerp(_from, _to, t) + new Vector3(0f, height * 4f * t * (1f - t));
        if (t >= 1f) {
            // Cleared before the callback, so onLanded can start another jump.
            _jumping = false;
            _onLanded();
        }
    }
}
