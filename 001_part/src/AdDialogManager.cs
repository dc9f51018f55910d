/*
 * Decides, shortly after the scene starts, whether to show AdDialog. It goes on only when the
 * ad-controller check reported True or Error for ad icons. It then schedules a delayed event that
 * dumps the field's items into saved data and saves. The dialog shows once the tutorial is
 * complete and the field holds five or fewer harvestable sheep.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AdDialogManager : MonoBehaviour {
    EventScheduler _scheduler;

    void Awake() {
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }

    void Start() {
        bool adIconsAvailable = (AdControllerChecker.finder.cached.adIcons == AdControllerRequest.Result.True)
            || (AdControllerChecker.finder.cached.adIcons == AdControllerRequest.Result.Error);
        if (!adIconsAvailable) {
            return;
        }
        // let LastFieldDialog enqueue first
        _scheduler.ScheduleEvent(() => {
            Field.finder.cached.DumpItems();
            SaveManager.finder.cached.Save();

            var fieldData = DataFinder.Cached<IFieldData>();
            Debug.Log(string.Format("AdDialogManager.Start: progress={0}, all={1}, woolly={2}",
                DataFinder.Cached<ITutorialData>().progress,
                fieldData.fieldItems.Count,
                CountHarvestableSheep(fieldData.fieldItems)));
            // Example: with 8 field items of which 3 are harvestable, 3 <= 5 and the dialog shows;
            // an empty field never shows it.
            if (DataFinder.Cached<ITutorialData>().progress >= 100
                && fieldData.fieldItems.Count > 0
                && CountHarvestableSheep(fieldData.fieldItems) <= 5) {
                DialogManager.finder.cached.ShowDialog<AdDialog>();
            }
        }, 0.5f);
    }

    /// <summary>
    /// Counts the items whose loaded sheep status is harvestable. Throws InvalidCastException if
    /// the field settings are not NyankoFieldSettings.
    /// </summary>
    int CountHarvestableSheep(System.Collections.IList fieldItems) {
        var settings = (NyankoFieldSettings)AppSettingsManager.cachedSettings.fieldSettings;
        int count = 0;
        foreach (IDictionary itemDict in fieldItems) {
            SheepStatus sheep;
            string evolveToId;
            settings.LoadItem(itemDict, out sheep, out evolveToId);
            if (sheep.harvestable) {
                ++count;
            }
        }
        return count;
    }
}
