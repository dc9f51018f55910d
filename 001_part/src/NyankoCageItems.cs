/*
 * Shortcuts to the basket cage item type, both in save data and in the settings' cage item
 * metadata.
 */
using System.Collections.Generic;

public static class NyankoCageItems {
    public const string BASKET_TYPE = "Basket";

    public static OwnedCageItems Basket(this ICageItemsData data) {
        return data.GetItems(BASKET_TYPE);
    }

    /// <summary>
    /// The baskets' metadata by id.
    /// </summary>
    public static Dictionary<string, CageItemMetadata> Baskets(AppSettings settings) {
        return settings.cageItems[BASKET_TYPE];
    }
}
