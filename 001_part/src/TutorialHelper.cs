/// <summary>
/// The button StateManagers that the tutorial locks and unlocks.
/// </summary>
public static class TutorialHelper {
    public static readonly ComponentFinderWithTag<StateManager> fieldButton = new ComponentFinderWithTag<StateManager>("FieldButton");
    public static readonly ComponentFinderWithTag<StateManager> shopButton = new ComponentFinderWithTag<StateManager>("ShopButton");
    public static readonly ComponentFinderWithTag<StateManager> collectionButton = new ComponentFinderWithTag<StateManager>("CollectionButton");
    public static readonly ComponentFinderWithTag<StateManager> shopPurchasableItemsButton = new ComponentFinderWithTag<StateManager>("ShopPurchasableItemsButton");
    public static readonly ComponentFinderWithTag<StateManager> shopRewardButton = new ComponentFinderWithTag<StateManager>("ShopRewardButton");
}
