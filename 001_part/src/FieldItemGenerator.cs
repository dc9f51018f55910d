using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every interval seconds, divided by timeScale, places a new field item at a random location of the Field beside it.
/// </summary>
public class FieldItemGenerator : MonoBehaviour {
    public float interval = 10f;
    public float timeScale = 1f;

    float _elapsed;

    void Update() {
        _elapsed += Time.deltaTime * timeScale;
        if (_elapsed < interval) {
            return;
        }
        _elapsed = 0f;
        var settings = AppSettingsManager.cachedSettings;
        var metadata = settings.fieldItems.Values.ElementAt(UnityEngine.Random.Range(0, settings.fieldItems.Count));
        GetComponent<Field>().PlaceItemAtRandomLocation(settings.fieldSettings.CreateStatus(metadata, DateTime.UtcNow));
    }
}
