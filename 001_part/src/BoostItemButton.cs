/*
 * Shows how many booster items the player owns and a progress bar for the running fever, and
 * starts a fever after a confirmation dialog. Update refreshes the label, bar and button sprite
 * every frame from the shared item and login-bonus data. When the dialog closes with OK, the save
 * storage is locked for this component and FeverManager.StartFever is called. The FeverFinished
 * handler subscribed in Awake then spends either the free login-bonus ampule or one booster,
 * unlocks the storage and saves. The free ampule is checked before owned boosters both when
 * pressing and when paying.
 */
using UnityEngine;

public class BoostItemButton : MonoBehaviour
{
	const string DISPLAY_FORMAT = "{0:N0}";
	const string USE_FLOWER_FOOD_CONFIRMATION_LOCALIZATION_KEY = "FIELD_CONFIRMATION_USE_FLOWER_FOOD";
	/// <summary>
	/// Counts above 99 are displayed as 99; the stored count is not changed.
	/// </summary>
	const int MAX_FLOWER_FOOD_DISPLAY = 99;

	public FeverManager flowerFoodManager;
	public UILabel availableAmpuleLabel;
    public UISprite buttonSprite;
	
	[SerializeField]
	private UILabel amountOwnedLabel;
	[SerializeField]
	private UISprite progressBarSprite;
	[SerializeField]
	private BoxCollider buttonCollider;

	private ConfirmationDialog _confirmDialog;
	
	private ICountableItemsData itemsData {
		get { return DataFinder.Cached<ICountableItemsData>(); }
	}
	
	private ITutorialData tutorialData {
		get {
			return DataFinder.Cached<ITutorialData>();
		}
	}
	
	void Awake()
	{
		// flowerFoodManager must be assigned before Awake; this handler is where a fever gets paid
		// for once it ends.
		flowerFoodManager.feverFinished += FeverFinished;
	}
	
	void Start()
	{
		UpdateDisplay();
	}
	
	void Update() 
	{
		UpdateDisplay();
	}

    public void OnFlowerFoodPressed()
	{
		// Pressing during a fever does nothing, so a second fever cannot be confirmed on top of a
		// running one.
		if (flowerFoodManager.isRunning) {
			return;
		}

		var loginBonusData = DataFinder.Cached<ILoginBonusData>();
		// A free ampule wins over owned boosters, so a player with both sees the free-use prompt.
		if (loginBonusData.availableAmpule) {
			_confirmDialog = DialogManager.finder.cached.ShowDialog<ConfirmationDialog>();
			_confirmDialog.text = Localization.Get("FIELD_CONFIRMATION_USE_FREE_AMPULE");
			
			_confirmDialog.dialog.closed += (sender, e) => {
				if (_confirmDialog.isOK) {
					// Nothing is spent here; the lock stays held for the whole fever and is
					// released only in FeverFinished.
					SaveManager.finder.cached.storage.locker.Lock(this);
					flowerFoodManager.StartFever();			
					UpdateDisplay();
				}
			};
		}
		else {
			// With no boosters, players whose tutorial progress is below 100 get no feedback;
			// others see a dialog with the current character's SNS texture.
			if (itemsData.Booster().count <= 0) {
				if (tutorialData.progress < 100) {
					return;
				}
				
				var character = CharacterManager.finder.cached.current;
				var texture = CharacterSNSTextures.GetTexture(character);
				var dialog = DialogManager.finder.cached.ShowDialog<SNSDialog>();
				dialog.title = Localization.Get("NO_FLOWER_FOOD_DIALOG_TITLE");
				dialog.text = Localization.Get("NO_FLOWER_FOOD_DIALOG_TEXT");
				dialog.SetSNSTexture(texture);
				return;
			}
			else {
				_confirmDialog = DialogManager.finder.cached.ShowDialog<ConfirmationDialog>();
				_confirmDialog.text = Localization.Get(USE_FLOWER_FOOD_CONFIRMATION_LOCALIZATION_KEY);
				
				_confirmDialog.dialog.closed += (sender, e) => {
					if (_confirmDialog.isOK) {
						SaveManager.finder.cached.storage.locker.Lock(this);
						flowerFoodManager.StartFever();			
						UpdateDisplay();
					}
				};
			}
		}
		
    }
	
	void UpdateDisplay()
	{
		var count = Mathf.Min(MAX_FLOWER_FOOD_DISPLAY, itemsData.Booster().count);
		amountOwnedLabel.text = string.Format(DISPLAY_FORMAT, count);
		
		// The bar is hidden only when at least one booster is owned and no fever runs. Otherwise
		// it shows, e.g. normalizedRemainingTime 0.25 gives fill 0.75, and with zero boosters and
		// no fever it shows empty.
		if (itemsData.Booster().count >= 1 && !flowerFoodManager.isRunning) {
			NGUITools.SetActive(progressBarSprite.gameObject, false);
		}
		else {
			NGUITools.SetActive(progressBarSprite.gameObject, true);
			progressBarSprite.fillAmount = flowerFoodManager.isRunning ? (1 - flowerFoodManager.normalizedRemainingTime) : 0;
		}

		UpdateAmpuleButton();
	}
	
	void UpdateAmpuleButton()
	{
		var loginBonusData = DataFinder.Cached<ILoginBonusData>();
		if (loginBonusData.availableAmpule) {
			buttonSprite.spriteName = "boost_item_free";
			availableAmpuleLabel.enabled = true;
			amountOwnedLabel.enabled = false;
		}
		else {
			buttonSprite.spriteName = "boost_item";
			availableAmpuleLabel.enabled = false;
			amountOwnedLabel.enabled = true;
		}
	}
	
	void FeverFinished(object sender, System.EventArgs e) 
	{	
		var loginBonusData = DataFinder.Cached<ILoginBonusData>();
		// Repeats the press-time choice: a still-flagged free ampule is cleared, otherwise one
		// booster is consumed.
		if (loginBonusData.availableAmpule) {
			loginBonusData.availableAmpule = false;
		}
		else {
			itemsData.Booster().Consume(1);
		}
		
		// Releases the lock taken when the dialog was confirmed, then saves so the spent item
		// persists.
		SaveManager.finder.cached.storage.locker.Unlock(this);
		SaveManager.finder.cached.Save();
	}
}
