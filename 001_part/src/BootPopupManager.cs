/*
 * Shows at most one popup at boot, on resume from the background and on returning to the Home
 * screen. A scheduled event runs ShowPopup, which checks in order: tutorial complete, login bonus,
 * first-time review request, then an interstitial ad state. An interstitial only starts when the
 * ad state machine is at None and no full-screen Tapjoy view is open.
 */
using UnityEngine;

public class BootPopupManager : MonoBehaviour {
    public StateManager interstitalAdStates;

    static int adCount {
        get {
            // Persisted count of arrivals at the Home screen, starting at 1.
            return PlayerPrefs.GetInt("adCount", 1);
        }
        set {
            PlayerPrefs.SetInt("adCount", value);
        }
    }

    static LoginBonusManager loginBonusManager {
        get {
            return LoginBonusManager.finder.cached;
        }
    }

    EventScheduler _scheduler;
    EventScheduler.Event _currentEvent;

    void Awake() {
        _scheduler = gameObject.AddComponent<EventScheduler>();
        // Time.timeScale = 0 should not prevent EventScheduler from scheduling events.
        // EventScheduler uses Time.timeScale to compute time, thus it doesn't work without next line.
        _scheduler.time = () => Time.frameCount;
    }

    void Start() {
        ScreenManager.finder.cached.stateManager.stateChanged += OnScreenChanged;
        _currentEvent = _scheduler.ScheduleEvent(() => {
            ShowPopup("Boot");
        });
    }

    void OnApplicationPause(bool pause) {
        // Resuming while on the purchase screen schedules nothing, so no popup appears over it.
        if (ScreenManager.finder.cached.stateManager.currentStateName == "PurchasableItems") {
            return;
        }
        if (!pause) {
            // Any pending boot or reboot popup is cancelled, so only one runs per resume.
            _scheduler.CancelEvent(_currentEvent);
            _currentEvent = _scheduler.ScheduleEvent(() => {
                ShowPopup("Reboot");
            });
        }
    }

    void ShowPopup(string interstitial) {
        if (DataFinder.Cached<ITutorialData>().progress < 100) {
            return;
        }
        // Each earlier popup ends the check, so at most one popup appears per call.
        bool bonusAvailable = loginBonusManager.CheckLoginBonus();
        if (bonusAvailable) {
            return;
        }
        bool requestShown = ShowReviewRequest();
        if (requestShown) {
            return;
        }
        ShowInterstitial(interstitial);
    }

    bool ShowReviewRequest() {
        return ReviewRequestWithReward.finder.cached.ShowIfFirstTime();
    }

    void ShowInterstitial(string state) {
        if (interstitalAdStates.currentStateName != "None") {
            // you can't show ad when currently showing ad
            return;
        }
        // Tapjoy view may be open.
        if (TapjoyManager.finder.cached.isViewOpen) {
            return;
        }
        interstitalAdStates.ChangeState(state);
    }

    void OnScreenChanged(object sender, StateChangedEventArgs e) {
        if (e.to == "Home") {
            // Starting from 1, the 5th, 10th, 15th and later multiples of five Home arrivals try
            // an ad; the count survives restarts through PlayerPrefs.
            if (adCount % 5 == 0) {
                ShowInterstitial("ComeBackToHome");
            }
            ++adCount;
        }
    }
}
