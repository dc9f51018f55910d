using UnityEngine;
using LightGameFramework.GoogleAds;
using System.Collections;
using System;

public class InterstitialAdState : MonoBehaviour, IState {
    public StateManager stateManager;
    /// <summary>
    /// You need to turn off this game object to pause the interstitial.
    /// </summary>
    public GoogleAdsInterstitialAd ad;

    /// <summary>
    /// Subscribe before activating so a finish raised during activation is not missed.
    /// </summary>
    public void OnEnter(Hashtable parameters) {
        ad.OnInterstitialFinished += OnInterstitialFinished;
        ad.gameObject.SetActive(true);
    }

    /// <summary>
    /// Deactivating the ad object pauses it; unsubscribing keeps a later finish from changing state
    /// after exit.
    /// </summary>
    public void OnExit() {
        ad.gameObject.SetActive(false);
        ad.OnInterstitialFinished -= OnInterstitialFinished;
    }

    void OnInterstitialFinished(object sender, EventArgs e) {
        stateManager.ChangeState("None");
    }
}
