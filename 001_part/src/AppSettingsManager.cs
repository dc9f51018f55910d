/*
 * Holds the scene's AppSettings, reached through the AppSettingsManager tag and created as
 * NyankoAppSettings in Awake. cachedSettings is null if it is read before that Awake has run.
 */
using UnityEngine;

public class AppSettingsManager : MonoBehaviour {
    public static readonly ComponentFinderWithTag<AppSettingsManager> finder =
        new ComponentFinderWithTag<AppSettingsManager>("AppSettingsManager");

    public static AppSettings cachedSettings {
        get {
            return finder.cached.settings;
        }
    }

    public AppSettings settings {
        get {
            return _settings;
        }
    }
    AppSettings _settings;

    void Awake() {
        _settings = new NyankoAppSettings();
    }
}
