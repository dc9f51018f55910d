/*
 * Sends the player from the Field back to Home once 30 wool has been collected. While wool is
 * under 30, Update keeps the back button locked and circles the arrow over the field; after that
 * it unlocks the button and points at it. Reaching the Home screen requests phase 40 through the
 * state-changed handler. OnExit removes that handler, unlocks the button and closes the dialog.
 */
using UnityEngine;

public class TutorialGoBackToHomePhase : MonoBehaviour, IState, ITutorialPhase
{
	private static readonly ComponentFinderWithTag<FieldBackButton> _backButton = new ComponentFinderWithTag<FieldBackButton>("FieldBackButton");

	private TutorialDialog _dialog;

	public int order
	{
		get
		{
			return 30;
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

	private ICountableItemsData countableItemsData
	{
		get
		{
			return DataFinder.Cached<ICountableItemsData>();
		}
	}

	public void OnEnter(System.Collections.Hashtable parameters)
	{
		if (screenManager.stateManager.currentStateName != "Field")
		{
			screenManager.GoTo("Field");
		}
		screenManager.stateManager.stateChanged += OnScreenChanged;
		_dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
		_dialog.message.key = "TUTORIAL_GO_BACK_TO_CAGE";
	}

	public void OnExit()
	{
		screenManager.stateManager.stateChanged -= OnScreenChanged;
		FieldBackButton fieldBackButton = _backButton.Cached();
		if (fieldBackButton)
		{
			fieldBackButton.Unlock();
		}
		if (_dialog)
		{
			_dialog.dialog.Close();
		}
	}

	private void Update()
	{
		// The lock is applied every frame rather than once in OnEnter, so it comes back whenever
		// wool is below 30.
		if (countableItemsData.Wool().count < 30)
		{
			_backButton.cached.Lock();
			float angle = Time.time * -90f * Mathf.Deg2Rad;
			tutorialArrow.ShowWithSnap("Field", new Vector3(Mathf.Cos(angle) * 300f, Mathf.Sin(angle) * 300f));
		}
		else
		{
			_backButton.cached.Unlock();
			tutorialArrow.ShowWithSnap("FieldBackButton");
		}
	}

	private void OnScreenChanged(object sender, StateChangedEventArgs e)
	{
		// The handler unsubscribes through the sender before changing phase, so the removal in
		// OnExit then has no effect.
		if (e.to == "Home")
		{
			((StateManager)sender).stateChanged -= OnScreenChanged;
			TutorialManager.finder.cached.GoToPhase(40);
		}
	}
}
