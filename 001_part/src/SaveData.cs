/*
 * Splits save data into small interfaces, one per feature, and SaveData implements all of them so
 * one object can be cast to whichever a caller needs. Countable items and cage items are looked up
 * lazily, and a missing type gets an empty entry on first access. Field items are kept as an
 * untyped list for the field code. JSON reads and writes them through savedFieldItems as string
 * dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

public interface ICharacterData {
    string current { get; set; }
    bool IsCharacterUnlocked(string id);
    void UnlockCharacter(string id);
}

public interface ICountableItemsData {
    CountableItem GetItem(string type);
}

public interface ICageItemsData {
    OwnedCageItems GetItems(string type);
}

public interface ITutorialData {
    int progress { get; set; }
}

public interface ILoginBonusData {
    bool availableAmpule { get; set; }
    DateTime? lastUpdatedAt { get; set; }
    int continuousLoginDays { get; set; }
    int totalLoginDays { get; set; }
}

public interface ILevelData {
    int level { get; set; }
    int exp { get; set; }
}

public interface IFieldData {
    IList fieldItems { get; set; }
}

public class CountableItem {
    public int count { get; set; }

    public void Acquire(int amount) {
        count += amount;
    }

    /// <summary>
    /// Takes at most what there is and returns how many were taken.
    /// </summary>
    public int Consume(int amount) {
        // Never takes more than there is: with count 3, Consume(5) takes 3, leaves 0 and returns
        // 3.
        int taken = Math.Min(amount, count);
        count -= taken;
        return taken;
    }
}

public class OwnedCageItems {
    public string current { get; set; }
    /// <summary>
    /// Starts as an empty list, so NewGame's collection initializer and owned.Add work on a new
    /// entry.
    /// </summary>
    public List<string> owned { get; set; } = new List<string>();
}

/// <summary>
/// The whole save; SaveStorage keeps it as JSON.
/// </summary>
public class SaveData : ICharacterData, ICountableItemsData, ICageItemsData, ITutorialData, ILoginBonusData, ILevelData, IFieldData {
    public string current { get; set; }
    public List<string> unlockedCharacters { get; set; } = new List<string>();
    public Dictionary<string, CountableItem> items { get; set; } = new Dictionary<string, CountableItem>();
    public Dictionary<string, OwnedCageItems> cageItems { get; set; } = new Dictionary<string, OwnedCageItems>();
    public int progress { get; set; }
    public bool availableAmpule { get; set; }
    public DateTime? lastUpdatedAt { get; set; }
    public int continuousLoginDays { get; set; }
    public int totalLoginDays { get; set; }
    /// <summary>
    /// A new game starts at level 1 with 0 exp.
    /// </summary>
    public int level { get; set; } = 1;
    public int exp { get; set; }

    /// <summary>
    /// One Dictionary&lt;string, object&gt; of strings per field item.
    /// </summary>
    [JsonIgnore]
    public IList fieldItems { get; set; } = new ArrayList();

    /// <summary>
    /// JSON uses this in place of the ignored fieldItems. The getter casts every value to string,
    /// so a value of another type throws; the setter turns the values back into objects.
    /// </summary>
    public List<Dictionary<string, string>> savedFieldItems {
        get { return fieldItems.Cast<IDictionary>().Select(d => d.Keys.Cast<string>().ToDictionary(k => k, k => (string)d[k])).ToList(); }
        set { fieldItems = new ArrayList(value.Select(d => d.ToDictionary(p => p.Key, p => (object)p.Value)).ToList()); }
    }

    public static SaveData NewGame(AppSettings settings) {
        var data = new SaveData();
        // The default character is both unlocked and current.
        data.UnlockCharacter(settings.defaultCharacter);
        data.current = settings.defaultCharacter;
        foreach (var type in settings.cageItems.Keys) {
            var id = settings.cageItemsSettings.DefaultId(type);
            // Each cage item type starts with its default id, both owned and placed.
            data.cageItems[type] = new OwnedCageItems { current = id, owned = { id } };
        }
        return data;
    }

    public bool IsCharacterUnlocked(string id) {
        return unlockedCharacters.Contains(id);
    }

    public void UnlockCharacter(string id) {
        // The check keeps duplicate ids out of unlockedCharacters.
        if (!IsCharacterUnlocked(id)) {
            unlockedCharacters.Add(id);
        }
    }

    public CountableItem GetItem(string type) {
        // An unknown type is created with count 0 and stored, so even reading a count adds an
        // entry.
        return items.SetDefault(type, () => new CountableItem());
    }

    public OwnedCageItems GetItems(string type) {
        // Likewise, an unknown cage item type gets an entry with current null and no owned ids.
        return cageItems.SetDefault(type, () => new OwnedCageItems());
    }
}
