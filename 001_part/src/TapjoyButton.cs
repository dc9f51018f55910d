/*
 * Opens the offer wall when the button receives a click.
 */
using UnityEngine;

public class TapjoyButton : MonoBehaviour {
    void OnClick() {
        TapjoyPlugin.ShowOffers();
    }
}
