/*
 * Initializes the promotion ad SDK once, in Start.
 */
using UnityEngine;

public class AppliPromotionManager : MonoBehaviour {
    void Start() {
        APUnityPluginUtility.AMoAdSDKInit();
    }
}
