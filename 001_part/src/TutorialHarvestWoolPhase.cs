/*
 * Keeps the player on the Field until 15 wool has been harvested. OnEnter locks the back button
 * and shows the dialog, and OnExit unlocks the button and closes the dialog.
 */
using UnityEngine;

public class TutorialHarvestWoolPhase : MonoBehaviour, IState, ITutorialPhase
{
	private static readonly ComponentFinderWithTag<FieldBackButton> _backButton = new ComponentFinderWithTag<FieldBackButton>("FieldBackButton");

	private TutorialDialog _dialog;

	public int order
	{
		get
		{
			return 20;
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
		_backButton.cached.Lock();
		_dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
		_dialog.message.key = "TUTORIAL_HARVEST_WOOL";
	}

	public void OnExit()
	{
		_backButton.cached.Unlock();
		if (_dialog)
		{
			_dialog.dialog.Close();
		}
	}

	private void Update()
	{
		// While on the Field with fewer than 15 wool, the arrow circles 300 units around the
		// field, one turn every 4 seconds.
		if (screenManager.stateManager.currentStateName == "Field" && countableItemsData.Wool().count < 15)
		{
			float angle = Time.time * -90f * Mathf.Deg2Rad;
			tutorialArrow.ShowWithSnap("Field", new Vector3(Mathf.Cos(angle) * 300f, Mathf.Sin(angle) * 300f));
		}
		else
		{
			// Any other frame hides the arrow and requests phase 25, including a frame where the
			// current screen is not the Field.
			tutorialArrow.Hide();
			TutorialManager.finder.cached.GoToPhase(25);
		}
	}
}
