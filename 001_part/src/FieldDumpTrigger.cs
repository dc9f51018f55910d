/*
 * Writes the Field's items into the field data both when SaveManager raises saving and before the
 * Field screen is destroyed, so placements reach storage on either path. Handlers are added in
 * Start and removed in OnDestroy only if each manager is still found.
 */
using UnityEngine;

public class FieldDumpTrigger : MonoBehaviour
{
	Field _field;

	#region MonoBehaviour

	void Awake()
	{
		_field = GetComponent<Field>();
	}

	void Start()
	{
		// Both managers and the "Field" screen state must be available by Start.
		SaveManager.finder.cached.saving += OnSaving;
		ScreenManager.finder.cached.GetState("Field").beforeScreenDestroy += OnBeforeScreenViewDestroy;
	}

	void OnDestroy()
	{
		if (SaveManager.finder.Cached(true)) {
			SaveManager.finder.cached.saving -= OnSaving;
		}
		
		if (ScreenManager.finder.Cached(true)) {
			ScreenManager.finder.cached.GetState("Field").beforeScreenDestroy -= OnBeforeScreenViewDestroy;
		}
	}
	
	void OnSaving(object sender, System.EventArgs e) 
	{
		_field.DumpItems();
	}
	
	void OnBeforeScreenViewDestroy(object sender, System.EventArgs e) 
	{
		_field.DumpItems();
	}

	#endregion
}
