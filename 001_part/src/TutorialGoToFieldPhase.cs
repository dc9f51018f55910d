/*
 * Opens the tutorial by sending the player from Home to the Field. OnEnter tops money up and
 * saves. It locks the shop and collection buttons and basket touches, shows the dialog and only
 * then subscribes to screen changes. Update points the arrow at the field button while on Home.
 * Arriving on the Field requests phase 20, and OnExit releases every lock it set.
 */
using UnityEngine;

public class TutorialGoToFieldPhase : MonoBehaviour, IState, ITutorialPhase
{
	private TutorialDialog _dialog;

	public int order
	{
		get
		{
			return 10;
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

	public void OnEnter(System.Collections.Hashtable parameters)
	{
		if (screenManager.stateManager.currentStateName != "Home")
		{
			screenManager.GoTo("Home");
		}
		CountableItem money = DataFinder.Cached<ICountableItemsData>().Money();
		// Money is topped up to exactly 100: with 40 held, Acquire(60) is called; with 100 or
		// more, nothing changes.
		if (money.count < 100)
		{
			money.Acquire(100 - money.count);
		}
		SaveManager.finder.cached.Save();
		TutorialHelper.shopButton.cached.ChangeState("Locked");
		TutorialHelper.collectionButton.cached.ChangeState("Locked");
		Basket.finder.cached.touchLocker.Lock(this);
		_dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
		_dialog.message.key = "TUTORIAL_GO_TO_FIELD";
		screenManager.stateManager.stateChanged += OnScreenChanged;
	}

	public void OnExit()
	{
		Basket.finder.cached.touchLocker.Unlock(this);
		screenManager.stateManager.stateChanged -= OnScreenChanged;
		TutorialHelper.shopButton.cached.ChangeState("Unlocked");
		TutorialHelper.collectionButton.cached.ChangeState("Unlocked");
		if (_dialog)
		{
			_dialog.dialog.Close();
		}
	}

	private void Update()
	{
		if (screenManager.stateManager.currentStateName == "Home")
		{
			tutorialArrow.ShowWithSnap("FieldButton");
		}
		else
		{
			tutorialArrow.Hide();
		}
	}

	private void OnScreenChanged(object sender, StateChangedEventArgs e)
	{
		if (e.to == "Field")
		{
			((StateManager)sender).stateChanged -= OnScreenChanged;
			TutorialManager.finder.cached.GoToPhase(20);
		}
	}
}
