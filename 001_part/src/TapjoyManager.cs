/*
 * Turns earned offer points into in-game money. It queries the point balance one frame after
 * start, on every resume and after a full-screen view closes. On a positive balance it spends all
 * of it, credits the same amount of money, saves and queues a message dialog. isViewOpen tracks
 * full-screen ad views only, blocks queries while one is open, and is also read by
 * BootPopupManager.
 */
using UnityEngine;
using System.Collections;

public class TapjoyManager : MonoBehaviour {
    public static readonly ComponentFinderWithTag<TapjoyManager> finder =
        new ComponentFinderWithTag<TapjoyManager>("Tapjoy");

    public bool isViewOpen {
        get {
            return _viewOpen;
        }
    }
    bool _viewOpen = false;

    void Awake() {
        TapjoyPlugin.getTapPointsSucceeded += OnGetTapPointsSucceeded;
        TapjoyPlugin.viewOpened += OnViewOpened;
        TapjoyPlugin.viewClosed += OnViewClosed;
    }

    IEnumerator Start() {
        // Waits one frame before the first query.
        yield return null;
        GetTapPoints();
    }

    void OnApplicationPause(bool pause) {
        if (!pause) {
            GetTapPoints();
        }
    }

    void OnGetTapPointsSucceeded(int points) {
        if (points > 0) {
            Debug.Log(string.Format("The user has {0} tap points. Trying to exchange them for PP...", points), this);
            TapjoyPlugin.SpendTapPoints(points);
            // Each point becomes one unit of money.
            var money = DataFinder.Cached<ICountableItemsData>().Money();
            money.Acquire(points);
            // SpendTapPoints callback is never called. Let's save right away!
            SaveManager.finder.cached.Save();
            DialogManager.finder.cached.QueueDialog<MessageDialog>(null, delegate(MessageDialog dialog) {
                // N0 adds group separators and no decimals, so 1500 points shows as "1,500" in an
                // English culture.
                dialog.text = string.Format("You have received {0:N0} PP!", points);
            });
        } else {
            Debug.Log("The user has no tap points.", this);
        }
    }

    void OnViewOpened(TapjoyViewType viewType) {
        if (viewType == TapjoyViewType.FULL_SCREEN_AD) {
            _viewOpen = true;
        }
    }

    void OnViewClosed(TapjoyViewType viewType) {
        if (viewType == TapjoyViewType.FULL_SCREEN_AD) {
            _viewOpen = false;
            DialogManager.finder.cached.QueueDialog<MessageDialog>(null, delegate(MessageDialog dialog) {
                dialog.text = Localization.Get("TAPJOY_VIEW_CLOSE_MESSAGE");
            });
            // Tapjoy.GetTapPoints() will fail when any view is open.
            // This probably leaves its internal state inconsistent on iOS.
            // Lets call it again when the view is adequately closed.
            GetTapPoints();
        }
    }

    void GetTapPoints() {
        // Queries are skipped while a full-screen view is open; OnViewClosed retries.
        if (!isViewOpen) {
            TapjoyPlugin.GetTapPoints();
        }
    }
}
