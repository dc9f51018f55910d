using UnityEngine;

/// <summary>
/// Counts down on Time.time from StartNew; it keeps running at zero.
/// </summary>
public class CountDownTimer {
    float _startedAt;
    float _maxTime;

    public static CountDownTimer StartNew(float seconds) {
        return new CountDownTimer { _startedAt = Time.time, _maxTime = seconds };
    }

    public float maxTime {
        get { return _maxTime; }
    }

    public float current {
        get { return Mathf.Clamp(_maxTime - (Time.time - _startedAt), 0f, _maxTime); }
    }

    public bool isRunning {
        get { return true; }
    }

    public bool isZero {
        get { return current <= 0f; }
    }
}
