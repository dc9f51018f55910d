/// <summary>
/// Extension shortcuts on countable item data: the money and booster types come from the cached
/// settings, and wool from the fixed wool string.
/// </summary>
public static class NyankoCountableItems {
    public const string WOOL_TYPE = "wool";

    public static CountableItem Money(this ICountableItemsData data) {
        return data.GetItem(AppSettingsManager.cachedSettings.countableItemsSettings.moneyType);
    }

    public static CountableItem Booster(this ICountableItemsData data) {
        return data.GetItem(AppSettingsManager.cachedSettings.countableItemsSettings.boosterType);
    }

    public static CountableItem Wool(this ICountableItemsData data) {
        return data.GetItem(WOOL_TYPE);
    }
}
