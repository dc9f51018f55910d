using UnityEngine;

/// <summary>
/// Counts down on Time.time; it keeps running at zero.
/// </summary>
public class CountDownTimer {
    float _startedAt;
    float _maxTime;
    bool _running;

    public static CountDownTimer StartNew(float seconds) {
        return new CountDownTimer { _startedAt = Time.time, _maxTime = seconds, _running = true };
    }

    public float maxTime {
        get { return _maxTime; }
    }

    public float current {
        get { return Mathf.Clamp(_maxTime - (Time.time - _startedAt), 0f, _maxTime); }
    }

    public bool isRunning {
        get { return _running; }
    }

    public bool isZero {
        get { return current <= 0f; }
    }
}
