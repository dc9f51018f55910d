using System;
using System.Text.Json;
using UnityEngine;

public class SaveManager : MonoBehaviour {
    public static readonly ComponentFinderWithTag<SaveManager> finder =
        new ComponentFinderWithTag<SaveManager>("SaveManager");

    public event EventHandler saving;

    readonly SaveStorage _storage = new SaveStorage();
    SaveData _data;

    public SaveStorage storage {
        get { return _storage; }
    }

    public SaveData data {
        get { return _data; }
    }

    /// <summary>
    /// Raises saving, so that the savers put their state into the data, then writes it unless storage.locker is held.
    /// </summary>
    public void Save() {
        if (saving != null) {
            saving(this, EventArgs.Empty);
        }
        _storage.Save(_data);
    }

    void Awake() {
        _data = _storage.Load() ?? SaveData.NewGame(AppSettingsManager.cachedSettings);
    }

    /// <summary>
    /// A paused app may be ended without another word, so what it holds is saved first.
    /// </summary>
    void OnApplicationPause(bool pause) {
        if (pause) {
            Save();
        }
    }
}

/// <summary>
/// Keeps the data as JSON in PlayerPrefs.
/// </summary>
public class SaveStorage {
    const string KEY = "saveData";

    readonly Locker _locker = new Locker();

    public Locker locker {
        get { return _locker; }
    }

    public SaveData Load() {
        var json = PlayerPrefs.GetString(KEY, null);
        return json == null ? null : JsonSerializer.Deserialize<SaveData>(json);
    }

    public void Save(SaveData data) {
        if (!_locker.isLocked) {
            PlayerPrefs.SetString(KEY, JsonSerializer.Serialize(data));
        }
    }
}
