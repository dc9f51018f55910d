/*
 * On click, switches the tabs StateManager to the state named in this component's state field.
 */
using UnityEngine;

public class CageItemsViewTabSelector:MonoBehaviour
{
	public StateManager tabs;
	public string state;

	void OnClick() 
	{
		tabs.ChangeState(state);	
	}
}
