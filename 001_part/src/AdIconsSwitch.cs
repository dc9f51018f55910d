/*
 * Each time the component is enabled, keeps its GameObject active when the ad-icons check reported
 * True or Error, and deactivates it otherwise.
 */
using UnityEngine;

public class AdIconsSwitch : MonoBehaviour {
    void OnEnable() {
        var adIconsResult = AdControllerChecker.finder.cached.adIcons;
        bool enable = adIconsResult == AdControllerRequest.Result.True || adIconsResult == AdControllerRequest.Result.Error;
        if (enable) {
            gameObject.SetActive(true);
        } else {
            gameObject.SetActive(false);
        }
    }
}
