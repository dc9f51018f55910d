using System;
using UnityEngine;

/// <summary>
/// Walks the character at speed times timeScale, playing Walk, then Idle on arrival before onStop.
/// </summary>
public class CharacterWalk : MonoBehaviour {
    public float speed = 0.5f;
    public float timeScale = 1f;

    Vector3 _target;
    Action _onStop;
    bool _walking;

    public bool isWalking {
        get { return _walking; }
    }

    public void WalkTo(Vector3 point, Action onStop) {
        _target = point;
        _onStop = onStop;
        _walking = true;
        GetComponent<Character>().animator.PlayAnimation("Walk");
    }

    /// <summary>
    /// Stops where it is, without the callback.
    /// </summary>
    public void Abort() {
        _walking = false;
    }

    void Update() {
        if (!_walking) {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, _target, speed * timeScale * Time.deltaTime);
        if (transform.position == _target) {
            _walking = false;
            GetComponent<Character>().animator.PlayAnimation("Idle");
            _onStop();
        }
    }
}
