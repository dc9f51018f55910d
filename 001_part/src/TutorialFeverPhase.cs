/*
 * Walks the player through spending a booster to start a fever and waiting for that fever to end.
 * OnEnter switches to the Field, grants one booster if none are held, records the count, locks the
 * back button, subscribes to fever completion and shows the dialog. Update points the arrow using
 * that count and the fever state. The completion handler requests phase 30, and OnExit undoes the
 * subscription, the lock and the dialog.
 */
using System;
using UnityEngine;

public class TutorialFeverPhase : MonoBehaviour, IState, ITutorialPhase
{
	private static readonly ComponentFinderWithTag<FieldBackButton> _backButton = new ComponentFinderWithTag<FieldBackButton>("FieldBackButton");

	private int _initialBoosters;

	private TutorialDialog _dialog;

	public int order
	{
		get
		{
			return 25;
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
		CountableItem boosters = countableItemsData.Booster();
		if (boosters.count <= 0)
		{
			boosters.Acquire(1);
		}
		// This is the count after the top-up; Update treats any lower count as the booster having
		// been spent.
		_initialBoosters = boosters.count;
		_backButton.cached.Lock();
		FeverManager.finder.cached.feverFinished += OnFeverFinished;
		_dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
		_dialog.message.key = "TUTORIAL_FEVER";
	}

	public void OnExit()
	{
		FeverManager feverManager = FeverManager.finder.Cached();
		if (feverManager)
		{
			feverManager.feverFinished -= OnFeverFinished;
		}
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
		if (screenManager.stateManager.currentStateName == "Field" && !FeverManager.finder.cached.isRunning && countableItemsData.Booster().count >= _initialBoosters)
		{
			tutorialArrow.ShowWithSnap("FlowerFoodButton");
		}
		else if (screenManager.stateManager.currentStateName == "Field" && FeverManager.finder.cached.isRunning)
		{
			// The arrow circles the field at radius 300, one turn every 4 s; at t = 1 s the angle
			// is -90° and the offset is (0, -300).
			float angle = Time.time * -90f * Mathf.Deg2Rad;
			tutorialArrow.ShowWithSnap("Field", new Vector3(Mathf.Cos(angle) * 300f, Mathf.Sin(angle) * 300f));
		}
		else
		{
			tutorialArrow.Hide();
		}
	}

	private void OnFeverFinished(object sender, EventArgs e)
	{
		FeverManager.finder.cached.feverFinished -= OnFeverFinished;
		TutorialManager.finder.cached.GoToPhase(30);
	}
}
