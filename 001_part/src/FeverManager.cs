/*
 * Runs a timed fever. StartFever starts a countdown of duration seconds, switches to fever music
 * and raises feverStarted. While it runs, Update sets timeScale on the item generator and on every
 * current field item each frame, so items added mid-fever are sped up too. At zero it restores
 * scale 1, clears the timer, switches to field music and raises feverFinished.
 */
using System;
using UnityEngine;

public class FeverManager : MonoBehaviour
{
	public static readonly ComponentFinderWithTag<FeverManager> finder = new ComponentFinderWithTag<FeverManager>("FeverManager");
	
	public float duration = 15f;
	public float timeScale = 100f;
	
	Field _field;
	FieldItemGenerator _fieldItemGenerator;
	CountDownTimer _timer;
	
	public event EventHandler feverStarted;

	public event EventHandler feverFinished;

	public float normalizedRemainingTime {
		// e.g. maxTime 15 with 6 left gives 0.4; meaningful only while a timer exists.
		get { return Mathf.Clamp01(_timer.current / _timer.maxTime); }
	}
	
	public bool isRunning {
		// False before the first fever and after each one, because the timer is set to null when
		// it ends.
		get { return _timer != null && _timer.isRunning; }
	}
	
	public void StartFever()
	{
        // Keeps a second call from restarting the countdown.
        if (isRunning)
        {
            return;
        }
        
        _timer = CountDownTimer.StartNew(duration);
        BGMManager.finder.cached.PlayBGM(BGMType.Fever);
        OnFeverStarted(EventArgs.Empty);
	}
    
    protected virtual void OnFeverStarted(EventArgs e)
    {
        if (feverStarted != null) {
            feverStarted(this, e);
        }
    }

    protected virtual void OnFeverFinished(EventArgs e)
    {
        if (feverFinished != null) {
            feverFinished(this, e);
        }
    }

    #region MonoBehaviour
    
    void Awake()
    {
		_field = Field.finder.cached;
        _fieldItemGenerator = _field.GetComponent<FieldItemGenerator>();
    }

    void Update()
    {
        if (isRunning)
        {
            if (_timer.isZero)
            {
                // Scales are restored and the timer cleared before the event, so handlers see
                // normal speed and isRunning false.
                _fieldItemGenerator.timeScale = 1f;
                foreach (var item in _field.items)
                {
                    item.timeScale = 1f;
                }
                _timer = null;
                BGMManager.finder.cached.PlayBGM(BGMType.Field);
                OnFeverFinished(EventArgs.Empty);
            }
            else
            {
                _fieldItemGenerator.timeScale = timeScale;
                foreach (var item in _field.items)
                {
                    item.timeScale = timeScale;
                }
            }
        }
    }
    
    #endregion
}
