/*
 * Shows a review request confirmation only once, remembered through a PlayerPrefs flag.
 */
using UnityEngine;

public class ReviewRequestWithReward : MonoBehaviour {
    public static readonly ComponentFinderWithTag<ReviewRequestWithReward> finder =
        new ComponentFinderWithTag<ReviewRequestWithReward>("ReviewRequestWithReward");

    const string SHOWN_KEY = "reviewRequestShown";

    /// <summary>
    /// Shows the request the first time only; true if it did.
    /// </summary>
    public bool ShowIfFirstTime() {
        if (PlayerPrefs.GetInt(SHOWN_KEY, 0) != 0) {
            return false;
        }
        // The flag is set before the dialog opens, so the request counts as shown whatever the
        // player answers.
        PlayerPrefs.SetInt(SHOWN_KEY, 1);
        var dialog = DialogManager.finder.cached.ShowDialog<ConfirmationDialog>();
        dialog.text = Localization.Get("REVIEW_REQUEST_MESSAGE");
        return true;
    }
}
