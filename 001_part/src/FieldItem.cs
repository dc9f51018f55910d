using System;
using UnityEngine;

/// <summary>
/// A placed field item. It grows timeScale times as fast, and a tap on a harvestable sheep harvests it.
/// </summary>
public class FieldItem : MonoBehaviour {
    public UISprite sprite;
    public FieldItemAnimator animator;
    public float timeScale = 1f;

    FieldItemStatus _status;
    bool? _harvestableShown;

    public FieldItemStatus status {
        get { return _status; }
        set {
            _status = value;
            animator.metadata = value.metadata;
            _harvestableShown = null;
        }
    }

    bool harvestable {
        get {
            var sheep = _status as SheepStatus;
            return sheep != null && sheep.harvestable;
        }
    }

    void Update() {
        // Moving the birthtime back is what makes the item grow faster.
        _status.birthtime -= TimeSpan.FromSeconds(Time.deltaTime * (timeScale - 1f));
        if (_harvestableShown != harvestable) {
            _harvestableShown = harvestable;
            animator.PlayAnimation(harvestable ? "Harvestable" : "Growing", true);
        }
    }

    void OnClick() {
        if (!harvestable) {
            return;
        }
        var metadata = _status.metadata;
        DataFinder.Cached<ICountableItemsData>().GetItem(metadata.productId).Acquire(metadata.productCount);
        _status.birthtime = DateTime.UtcNow;
    }
}
