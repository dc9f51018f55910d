/*
 * Plays one background music track at a time from the AudioSource children of this object,
 * choosing a track by matching the child GameObject name to the BGMType name. Two player
 * preferences persist: whether music is enabled and which track played last. Disabling music also
 * sets the global AudioListener volume to zero, muting every sound; enabling it restores the
 * volume and replays the last track.
 */
using System;
using UnityEngine;

public class BGMManager : MonoBehaviour {
    public static readonly ComponentFinderWithTag<BGMManager> finder =
            new ComponentFinderWithTag<BGMManager>("BGMManager");

    static bool bgmEnabled {
        get {
            // Stored as the string form of a bool and parsed back; defaults to enabled when the
            // key is absent.
            return bool.Parse(PlayerPrefs.GetString("bgmEnabled", bool.TrueString));
        }
        set {
            PlayerPrefs.SetString("bgmEnabled", value.ToString());
        }
    }

    static BGMType lastBGM {
        get {
            return (BGMType)Enum.Parse(typeof(BGMType), PlayerPrefs.GetString("lastBGM", BGMType.Main.ToString()));
        }
        set {
            PlayerPrefs.SetString("lastBGM", value.ToString());
        }
    }

    AudioSource[] _bgms;
    BGMType? _currentBGM;

    public bool GetBGMEnabled() {
        return bgmEnabled;
    }

    public void SetBGMEnabled(bool value) {
        bgmEnabled = value;
        if (bgmEnabled) {
            PlayLastBGM();
            AudioListener.volume = 1f;
        } else {
            StopAllBGMs();
            AudioListener.volume = 0f;
        }
    }

    public void PlayBGM(BGMType bgmType) {
        if (bgmEnabled) {
            // Switches only when the requested track differs from the current one or none is
            // playing, so repeated calls do not restart the music.
            if (_currentBGM != bgmType || !_currentBGM.HasValue) {
                foreach (var bgm in _bgms) {
                    if (bgm.name == bgmType.ToString()) {
                        bgm.Play();
                    } else {
                        bgm.Stop();
                    }
                }
                // Saved so that PlayLastBGM can resume this track after music is enabled again.
                _currentBGM = lastBGM = bgmType;
            }
        }
    }

    void Awake() {
        _bgms = GetComponentsInChildren<AudioSource>();
        if (bgmEnabled) {
            // Each launch starts from Main rather than the track saved by the previous session.
            lastBGM = BGMType.Main;
            PlayLastBGM();
            AudioListener.volume = 1f;
        } else {
            AudioListener.volume = 0f;
        }
    }

    void StopAllBGMs() {
        foreach (var bgm in _bgms) {
            bgm.Stop();
        }
        // Cleared so that the next PlayBGM call plays even the same track again.
        _currentBGM = null;
    }

    void PlayLastBGM() {
        PlayBGM(lastBGM);
    }
}
