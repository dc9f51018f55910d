using UnityEngine;

/// <summary>
/// Lonely once lonelySeconds have passed since the last Restart.
/// </summary>
public class LonelyTimer : MonoBehaviour {
    public float lonelySeconds = 60f;

    float _restartedAt;

    public bool isLonely {
        get { return Time.time - _restartedAt >= lonelySeconds; }
    }

    public void Restart() {
        _restartedAt = Time.time;
    }

    void Awake() {
        Restart();
    }
}
