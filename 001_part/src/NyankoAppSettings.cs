/// <summary>
/// Settings for this app: it names CatAI as the character AI class and supplies its own field, cage
/// item and asset path settings. Ad parameters come from BundleVersion, and evolution from the
/// saved level.
/// </summary>
public class NyankoAppSettings : AppSettings {
    public override string characterAIClassName {
        get { return "CatAI"; }
    }

    public override FieldSettings fieldSettings {
        // A new instance is made on every access.
        get { return new NyankoFieldSettings(); }
    }

    public override CageItemsSettings cageItemsSettings {
        get { return new NyankoCageItemsSettings(); }
    }

    public override AssetPathsSettings assetPathsSettings {
        get { return new NyankoAssetPathsSettings(); }
    }

    /// <summary>
    /// Always returns true, with the app name and the bundle version.
    /// </summary>
    public override bool GetAdControllerParameters(out string appName, out string version) {
        appName = "nyanko";
        version = BundleVersion.bundleVersion;
        return true;
    }

    /// <summary>
    /// The requirements hold only the current saved level.
    /// </summary>
    public override EvolutionRequirements GetEvolutionRequirements() {
        return new EvolutionRequirements(DataFinder.Cached<ILevelData>().level);
    }
}

public class NyankoCageItemsSettings : CageItemsSettings {
    /// <summary>
    /// R0 is the free basket.
    /// </summary>
    public override string DefaultId(string type) {
        // Any other type falls back to the base default.
        return type == NyankoCageItems.BASKET_TYPE ? "R0" : base.DefaultId(type);
    }
}

public class NyankoAssetPathsSettings : AssetPathsSettings {
    public override string root {
        get { return "Nyanko App"; }
    }
}
