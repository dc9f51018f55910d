/*
 * Guides the player from Home through the Shop to the CageItems screen to equip the "R1" basket
 * item. OnEnter tops money up to 100, saves, and locks the field and collection buttons and basket
 * touches. Update then acts on the current screen every frame: it points the arrow at the next
 * button, reapplies locks, and requests phase 60 once the player is back on Home with the item
 * equipped. OnExit unlocks the field, collection and shop buttons and closes the dialog.
 */
using System.Linq;
using UnityEngine;

public class TutorialPlaceCageItemPhase : MonoBehaviour, IState, ITutorialPhase
{
	private TutorialDialog _dialog;

	public int order
	{
		get
		{
			return 50;
		}
	}

	private static ScreenManager screenManager
	{
		get
		{
			return ScreenManager.finder.cached;
		}
	}

	private static TutorialArrow tutorialArrow
	{
		get
		{
			return TutorialArrow.finder.cached;
		}
	}

	private static ICharacterData characterData
	{
		get
		{
			return DataFinder.Cached<ICharacterData>();
		}
	}

	private static ICageItemsData cageItemsData
	{
		get
		{
			return DataFinder.Cached<ICageItemsData>();
		}
	}

	public void OnEnter(System.Collections.Hashtable parameters)
	{
		if (screenManager.stateManager.currentStateName != "Home")
		{
			screenManager.GoTo("Home");
		}
		CountableItem money = DataFinder.Cached<ICountableItemsData>().Money();
		if (money.count < 100)
		{
			money.Acquire(100 - money.count);
		}
		SaveManager.finder.cached.Save();
		TutorialHelper.fieldButton.cached.ChangeState("Locked");
		TutorialHelper.collectionButton.cached.ChangeState("Locked");
		Basket.finder.cached.touchLocker.Lock(this);
		_dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
		_dialog.message.key = "TUTORIAL_PLACE_CAGE_ITEM";
	}

	public void OnExit()
	{
		Basket.finder.cached.touchLocker.Unlock(this);
		TutorialHelper.fieldButton.cached.ChangeState("Unlocked");
		TutorialHelper.collectionButton.cached.ChangeState("Unlocked");
		TutorialHelper.shopButton.cached.ChangeState("Unlocked");
		if (_dialog)
		{
			_dialog.dialog.Close();
		}
	}

	private void Update()
	{
		switch (screenManager.stateManager.currentStateName)
		{
		case "Home":
			// The phase advances only when the basket item is R1, the character is not "Afro" and
			// no dialog is open. If R1 is equipped but either other condition is unmet, the arrow
			// is hidden and the phase waits.
			if (characterData.current != "Afro" && cageItemsData.Basket().current == "R1" && !DialogManager.finder.cached.current)
			{
				TutorialManager.finder.cached.GoToPhase(60);
			}
			else if (cageItemsData.Basket().current != "R1")
			{
				// While R1 is not yet equipped, these locks are reapplied every frame on Home.
				Basket.finder.cached.touchLocker.Lock(this);
				TutorialHelper.fieldButton.cached.ChangeState("Locked");
				TutorialHelper.collectionButton.cached.ChangeState("Locked");
				tutorialArrow.ShowWithSnap("ShopButton");
			}
			else
			{
				tutorialArrow.Hide();
			}
			break;
		case "Shop":
		{
			TutorialHelper.shopPurchasableItemsButton.cached.ChangeState("Locked");
			AdControllerRequest.Result lineStore = AdControllerChecker.finder.cached.lineStore;
			// The reward button is locked when the line store check reports True or Error, and
			// left as it is for any other result.
			if (lineStore == AdControllerRequest.Result.True || lineStore == AdControllerRequest.Result.Error)
			{
				TutorialHelper.shopRewardButton.cached.ChangeState("Locked");
			}
			if (cageItemsData.Basket().current != "R1")
			{
				tutorialArrow.ShowWithSnap("CageItemsButton");
			}
			else
			{
				tutorialArrow.ShowWithSnap("ShopBackButton");
			}
			break;
		}
		case "CageItems":
		{
			CageItemsView cageItemsView = screenManager.GetState("CageItems").screen.GetComponentInChildren<CageItemsView>();
			if (cageItemsData.Basket().current != "R1")
			{
				// The arrow targets the item at grid position x 1, y 0; if no such item exists, it
				// keeps its previous placement.
				CageItemsViewItem targetItem = cageItemsView.items.FirstOrDefault(item => item.x == 1 && item.y == 0);
				if (targetItem)
				{
					tutorialArrow.ShowWithSnap(targetItem.transform);
				}
			}
			else
			{
				tutorialArrow.ShowWithSnap("CageItemsBackButton");
			}
			break;
		}
		default:
			tutorialArrow.Hide();
			break;
		}
	}
}
