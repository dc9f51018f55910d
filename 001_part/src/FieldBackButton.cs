/*
 * Switches a StateManager on the same object to "Locked" when a fever starts and "Unlocked" when
 * it ends; BackToCage leaves for the cage screen.
 */
using System;
using UnityEngine;

public class FieldBackButton : MonoBehaviour
{
	StateManager _stateManager;

	public void Lock()
	{
		_stateManager.ChangeState("Locked");
	}
	
	public void Unlock()
	{
		_stateManager.ChangeState("Unlocked");
	}
	
	public void BackToCage()
	{
		ScreenManager.finder.cached.GoToCage();
	}

	#region MonoBehaviour
	
	void Awake()
	{
		_stateManager = GetComponent<StateManager>();
		// FeverManager must be findable by its tag when this Awake runs.
		FeverManager.finder.cached.feverStarted += FeverStarted;
		FeverManager.finder.cached.feverFinished += FeverFinished;
	}
	
	void FeverStarted(object sender, EventArgs e)
	{
		Lock();
	}
	
	void FeverFinished(object sender, EventArgs e)
	{
		Unlock();
	}

	#endregion
}
