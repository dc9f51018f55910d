/*
 * Draws one on-screen button whose click calls EnableImmersiveMode on the shared ImmersiveMode
 * instance.
 */
using UnityEngine;

public class AnOtherFeaturesPreview : MonoBehaviour {
	private void OnGUI() {
		if (GUI.Button(new Rect(20.0f, 20.0f, 180.0f, 50.0f), "Enable Immersive Mode")) {
			Singletone<ImmersiveMode>.instance.EnableImmersiveMode();
		}
	}
}
