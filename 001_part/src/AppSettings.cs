/*
 * Defines the app's data and tunable rules. AppSettings loads all character, cage item, field item
 * and field product metadata from Resources when constructed and exposes them as lookup
 * dictionaries keyed by id. Its virtual members return neutral defaults that a game-specific
 * subclass overrides. Each group of settings (levels, countable items, cage items, field, login
 * bonus, asset paths, purchases) is its own class with overridable members, and the base
 * properties build a new instance on every read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public abstract class AppSettings {
    Dictionary<string, CharacterMetadata> _characters;
    /// <summary>
    /// Outer key is the cage item type, inner key the item id.
    /// </summary>
    Dictionary<string, Dictionary<string, CageItemMetadata>> _cageItems;
    Dictionary<string, FieldItemMetadata> _fieldItems;
    Dictionary<string, FieldProductMetadata> _fieldProducts;

    public AppSettings() {
        _characters = new Dictionary<string, CharacterMetadata>();
        var characterObjs = Resources.LoadAll("Characters", typeof(CharacterMetadata));
        foreach (var obj in characterObjs) {
            var c = (CharacterMetadata)obj;
            // Dictionary.Add throws ArgumentException when two assets share an id, so ids must be
            // unique within each folder, or within each type for cage items.
            _characters.Add(c.id, c);
        }
        _cageItems = new Dictionary<string, Dictionary<string, CageItemMetadata>>();
        var itemObjs = Resources.LoadAll("Cage Items", typeof(CageItemMetadata));
        foreach (var obj in itemObjs) {
            var item = (CageItemMetadata)obj;
            // Items are grouped by type: SetDefault yields the inner dictionary for this type,
            // using the lambda to create one, and the item is added under its id.
            _cageItems.SetDefault(item.type, () => new Dictionary<string, CageItemMetadata>()).Add(item.id, item);
        }
        _fieldItems = new Dictionary<string, FieldItemMetadata>();
        var fieldItemObjs = Resources.LoadAll("Field Items", typeof(FieldItemMetadata));
        foreach (var obj in fieldItemObjs) {
            var item = (FieldItemMetadata)obj;
            _fieldItems.Add(item.id, item);
        }
        _fieldProducts = new Dictionary<string, FieldProductMetadata>();
        var fieldProductObjs = Resources.LoadAll("Field Products", typeof(FieldProductMetadata));
        foreach (var obj in fieldProductObjs) {
            var product = (FieldProductMetadata)obj;
            _fieldProducts.Add(product.id, product);
        }
    }

    /// <summary>
    /// Each settings property returns a fresh object on every read; a subclass overrides it to
    /// return its own settings type.
    /// </summary>
    public virtual LevelSettings levelSettings {
        get {
            return new LevelSettings();
        }
    }

    public virtual CountableItemsSettings countableItemsSettings {
        get {
            return new CountableItemsSettings();
        }
    }

    public virtual CageItemsSettings cageItemsSettings {
        get {
            return new CageItemsSettings();
        }
    }

    public virtual FieldSettings fieldSettings {
        get {
            return new FieldSettings();
        }
    }

    public virtual LoginBonusSettings loginBonusSettings {
        get {
            return new LoginBonusSettings();
        }
    }

    public virtual AssetPathsSettings assetPathsSettings {
        get {
            return new AssetPathsSettings();
        }
    }

    public virtual IAPSettings iapSettings {
        get {
            return new IAPSettings();
        }
    }

    public Dictionary<string, CharacterMetadata> characters {
        get {
            return _characters;
        }
    }

    public Dictionary<string, Dictionary<string, CageItemMetadata>> cageItems {
        get {
            return _cageItems;
        }
    }

    public Dictionary<string, FieldItemMetadata> fieldItems {
        get {
            return _fieldItems;
        }
    }

    public Dictionary<string, FieldProductMetadata> fieldProducts {
        get {
            return _fieldProducts;
        }
    }

    public virtual string lineStoreURL {
        get {
            return null;
        }
    }

    /// <summary>
    /// Character passes this name to AddComponent, so a subclass is expected to return a real
    /// component class name.
    /// </summary>
    public virtual string characterAIClassName {
        get {
            return null;
        }
    }

    public virtual string defaultCharacter {
        get {
            return "Normal";
        }
    }

    /// <summary>
    /// Sorts characters with their own comparison and returns the last one whose CanEvolve accepts
    /// the requirements, which is the highest-ordered eligible character, or null when none
    /// qualifies. OrderBy needs CharacterMetadata to be comparable.
    /// </summary>
    public virtual CharacterMetadata GetEvolution(EvolutionRequirements requirements) {
        return _characters.Values.OrderBy(c => c).LastOrDefault(c => c.CanEvolve(requirements));
    }

    public virtual EvolutionRequirements GetEvolutionRequirements() {
        return null;
    }

    /// <summary>
    /// Returns false by default, which makes AppAdControllerRequest skip the request; an override
    /// returns true with the app name filled in.
    /// </summary>
    public virtual bool GetAdControllerParameters(out string appName, out string version) {
        appName = null;
        version = null;
        return false;
    }

    public virtual DebugGUI.Control GetDebugGUIControl(string type) {
        return new DebugGUI.Control();
    }
}

/// <summary>
/// Defaults: a level cap of 99 and a flat 100 exp for every level.
/// </summary>
public class LevelSettings {
    public virtual int maxLevel {
        get {
            return 99;
        }
    }

    public virtual int GetExpForLevel(int level) {
        return 100;
    }
}

public class CountableItemsSettings {
    public virtual string moneyType {
        get {
            return "money";
        }
    }

    public virtual string boosterType {
        get {
            return "booster";
        }
    }
}

public class CageItemsSettings {
    public virtual string backgroundType {
        get {
            return "Background";
        }
    }

    public virtual string defaultBackgroundId {
        get {
            return DefaultId(backgroundType);
        }
    }

    /// <summary>
    /// Throws for every type unless overridden, so reading defaultBackgroundId on the base class
    /// throws InvalidOperationException.
    /// </summary>
    public virtual string DefaultId(string type) {
        throw new System.InvalidOperationException(string.Format("No default cage item for type `{0}'!", type));
    }
}

/// <summary>
/// Base field settings load and dump nothing: DumpItems returns an empty list and CreateStatus a
/// blank status.
/// </summary>
public class FieldSettings {
    public virtual void LoadItems(Field field, IList items) {
    }

    public virtual IList DumpItems(Field field) {
        return new ArrayList();
    }

    public virtual FieldItemStatus CreateStatus(FieldItemMetadata metadata, System.DateTime birthtime) {
        return new FieldItemStatus();
    }
}

/// <summary>
/// Every bonus lookup returns an empty dictionary and every format an empty string until
/// overridden.
/// </summary>
public class LoginBonusSettings {
    public virtual Dictionary<string, int> GetCumulativeBonus(int days) {
        return new Dictionary<string, int>();
    }

    public virtual Dictionary<string, int> GetConsecutiveBonus(int days) {
        return new Dictionary<string, int>();
    }

    public virtual Dictionary<string, int> GetAbsenceBonus(int days) {
        return new Dictionary<string, int>();
    }

    public virtual string FormatCumulativeBonus(int days) {
        return string.Empty;
    }

    public virtual string FormatConsecutiveBonus(int days) {
        return string.Empty;
    }

    public virtual string FormatAbsenceBonus(int days) {
        return string.Empty;
    }
}

public class AssetPathsSettings {
    public virtual string root {
        get {
            return null;
        }
    }

    /// <summary>
    /// Path.Combine throws ArgumentNullException while root is null, so a subclass must override
    /// root before this is read.
    /// </summary>
    public virtual string evolutionRequirementsView {
        get {
            return Path.Combine(root, "Evolution Requirements View");
        }
    }
}

/// <summary>
/// No products by default; ApplyProduct throws InvalidOperationException, so applying a purchase
/// needs an override.
/// </summary>
public class IAPSettings {
    public virtual IEnumerable<string> productIds {
        get {
            yield break;
        }
    }

    public virtual IEnumerable<EditorStoreProduct> productStubs {
        get {
            yield break;
        }
    }

    public virtual string GetSpriteName(string productId) {
        return "empty";
    }

    public virtual void ApplyProduct(string productId) {
        throw new System.InvalidOperationException();
    }
}
