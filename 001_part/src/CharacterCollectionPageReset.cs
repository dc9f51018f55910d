/*
 * Watches screen changes on the ScreenManager of this object and resets the collection's static
 * page to the first only on a CharacterCollection to Home switch.
 */
using UnityEngine;

public class CharacterCollectionPageReset : MonoBehaviour
{
	ScreenManager _screenManager;
	
	void Awake() {
		_screenManager = GetComponent<ScreenManager>();
		_screenManager.stateManager.stateChanged += OnScreenChanged;
	}
	
	void OnScreenChanged(object sender, StateChangedEventArgs e) {
		if (e.from == "CharacterCollection" && e.to == "Home") {
			CharacterCollectionView.ResetCurrentPage();
		}
	}
}
