using UnityEngine;

/// <summary>
/// Asks for the ad switches once at start; each stays None until it is answered.
/// </summary>
public class AdControllerChecker : MonoBehaviour {
    public static readonly ComponentFinderWithTag<AdControllerChecker> finder =
        new ComponentFinderWithTag<AdControllerChecker>("AdControllerChecker");

    AdControllerRequest.Result _adIcons = AdControllerRequest.Result.None;
    AdControllerRequest.Result _lineStore = AdControllerRequest.Result.None;

    public AdControllerRequest.Result adIcons {
        get { return _adIcons; }
    }

    public AdControllerRequest.Result lineStore {
        get { return _lineStore; }
    }

    void Start() {
        AppAdControllerRequest.Create("adIcons", result => _adIcons = result);
        AppAdControllerRequest.Create("lineStore", result => _lineStore = result);
    }
}
