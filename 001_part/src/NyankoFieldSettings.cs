/*
 * Field settings in which every item is a SheepStatus. DumpItems turns each occupied holder into a
 * dictionary of strings. LoadItems reverses that, rebuilding each status with LoadItem and placing
 * it in the holder of the same name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// A field item is saved as a Dictionary of strings: its holder, id and birthtime.
/// </summary>
public class NyankoFieldSettings : FieldSettings {
    public override FieldItemStatus CreateStatus(FieldItemMetadata metadata, DateTime birthtime) {
        return new SheepStatus { metadata = metadata, birthtime = birthtime };
    }

    public override IList DumpItems(Field field) {
        var items = new ArrayList();
        // Only holders with a live item are written; empty ones leave no entry.
        foreach (var holder in field.itemHolders.Where(h => h.item)) {
            var status = holder.item.status;
            // Birthtime is written in round-trip format with the invariant culture, so LoadItem's
            // RoundtripKind parse gives back the same value and kind.
            items.Add(new Dictionary<string, object> {
                { "holder", holder.name },
                { "id", status.metadata.id },
                { "birthtime", status.birthtime.ToString("o", CultureInfo.InvariantCulture) },
            });
        }
        return items;
    }

    public override void LoadItems(Field field, IList items) {
        foreach (IDictionary item in items) {
            SheepStatus sheep;
            string evolveToId;
            LoadItem(item, out sheep, out evolveToId);
            // First throws if no holder has the saved name.
            field.PlaceItemAt(sheep, field.itemHolders.First(h => h.name == (string)item["holder"]));
        }
    }

    public void LoadItem(IDictionary item, out SheepStatus sheep, out string evolveToId) {
        var metadata = AppSettingsManager.cachedSettings.fieldItems[(string)item["id"]];
        var birthtime = DateTime.Parse((string)item["birthtime"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        sheep = (SheepStatus)CreateStatus(metadata, birthtime);
        // evolveTo is optional; a missing key gives null.
        evolveToId = item.Contains("evolveTo") ? (string)item["evolveTo"] : null;
    }
}
