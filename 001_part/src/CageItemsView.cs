/*
 * Rebuilds the grid each time the tab StateManager reports a change: old cells are destroyed, then
 * one cell is made per cage item of the tab's type. Each cell's state comes from StateOf, which
 * reads the saved cage items and level. A click on an owned item places it at once. A click on a
 * buyable item opens a confirmation dialog, and the purchase is settled when that dialog closes.
 * Place saves and refreshes every cell, so exactly one cell shows Selected afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The shop grid of the selected tab's cage items, ordered by number; a selected cell is placed or bought.
/// </summary>
public class CageItemsView : MonoBehaviour {
    public CageItemsViewItem itemPrefab;
    public StateManager tabs;
    public int columns = 3;
    public Vector3 spacing = new Vector3(1f, 1f, 0f);

    /// <summary>
    /// Starts empty, so the first tab change has nothing to destroy; it is replaced as a whole on
    /// every change.
    /// </summary>
    CageItemsViewItem[] _items = new CageItemsViewItem[0];

    public IEnumerable<CageItemsViewItem> items {
        get { return _items; }
    }

    void Awake() {
        // Cells are only built here, on a tab change, so the grid stays empty until the
        // StateManager reports one.
        tabs.stateChanged += OnTabChanged;
    }

    void OnTabChanged(object sender, StateChangedEventArgs e) {
        foreach (var item in _items) {
            Destroy(item.gameObject);
        }
        var type = tabs.current.GetComponent<CageItemsViewTabState>().itemType;
        // Sorted by number, so the cell order does not depend on the dictionary's order.
        var metadata = AppSettingsManager.cachedSettings.cageItems[type].Values.OrderBy(m => m.number).ToArray();
        _items = new CageItemsViewItem[metadata.Length];
        for (int i = 0; i < metadata.Length; i++) {
            var item = (CageItemsViewItem)Instantiate(itemPrefab);
            item.transform.parent = transform;
            // Row-major layout: with 3 columns, index 4 gets x 1 and y 1, and its local position
            // is spacing scaled by (1, -1), so rows go downward.
            item.x = i % columns;
            item.y = i / columns;
            item.transform.localPosition = Vector3.Scale(spacing, new Vector3(item.x, -item.y));
            item.metadata = metadata[i];
            item.RefreshThumbnail();
            item.selected += OnItemSelected;
            _items[i] = item;
        }
        Refresh();
    }

    void Refresh() {
        foreach (var item in _items) {
            item.UpdateState(StateOf(item.metadata));
        }
    }

    /// <summary>
    /// Checks in order: the placed id is Selected even though it is also owned; then owned ids;
    /// otherwise the level decides, and a level equal to unlockLevel already counts as Buyable.
    /// </summary>
    static CageItemsViewItem.State StateOf(CageItemMetadata metadata) {
        var owned = DataFinder.Cached<ICageItemsData>().GetItems(metadata.type);
        if (owned.current == metadata.id) {
            return CageItemsViewItem.State.Selected;
        }
        if (owned.owned.Contains(metadata.id)) {
            return CageItemsViewItem.State.Owned;
        }
        return DataFinder.Cached<ILevelData>().level >= metadata.unlockLevel ? CageItemsViewItem.State.Buyable : CageItemsViewItem.State.Locked;
    }

    void OnItemSelected(object sender, EventArgs e) {
        var metadata = ((CageItemsViewItem)sender).metadata;
        // The state is worked out again at click time, not taken from the cell; Selected and
        // Locked cells do nothing.
        var state = StateOf(metadata);
        if (state == CageItemsViewItem.State.Owned) {
            Place(metadata);
        } else if (state == CageItemsViewItem.State.Buyable) {
            var dialog = DialogManager.finder.cached.ShowDialog<ConfirmationDialog>();
            dialog.text = string.Format("{0} {1:N0} PP", Localization.Get("SHOP_CONFIRMATION_BUY"), metadata.price);
            // Money is checked when the dialog closes, not when it opened, so the buy goes ahead
            // only if OK was chosen and the full price is still there.
            dialog.dialog.closed += (s, args) => {
                var money = DataFinder.Cached<ICountableItemsData>().Money();
                if (dialog.isOK && money.count >= metadata.price) {
                    money.Consume(metadata.price);
                    DataFinder.Cached<ICageItemsData>().GetItems(metadata.type).owned.Add(metadata.id);
                    Place(metadata);
                }
            };
        }
    }

    /// <summary>
    /// The save happens before Refresh, so the newly placed item is stored even if drawing the
    /// cells fails.
    /// </summary>
    void Place(CageItemMetadata metadata) {
        DataFinder.Cached<ICageItemsData>().GetItems(metadata.type).current = metadata.id;
        SaveManager.finder.cached.Save();
        Refresh();
    }
}
