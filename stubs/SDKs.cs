// Stand-ins for the ad, offerwall, analytics and device SDKs: no network, no ads; they keep what they are handed.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public enum TapjoyViewType
{
    FULL_SCREEN_AD
}

public static class TapjoyPlugin
{
    public static event Action<int> getTapPointsSucceeded;
    public static event Action<TapjoyViewType> viewOpened;
    public static event Action<TapjoyViewType> viewClosed;

    /// <summary>
    /// The user's tap points: 0 unless a test sets it.
    /// </summary>
    public static int tapPoints;

    public static void GetTapPoints()
    {
        if (getTapPointsSucceeded != null)
        {
            getTapPointsSucceeded(tapPoints);
        }
    }

    public static void SpendTapPoints(int points)
    {
        tapPoints -= points;
    }

    /// <summary>
    /// The offerwall opens as a full-screen view and is closed at once.
    /// </summary>
    public static void ShowOffers()
    {
        if (viewOpened != null)
        {
            viewOpened(TapjoyViewType.FULL_SCREEN_AD);
        }
        if (viewClosed != null)
        {
            viewClosed(TapjoyViewType.FULL_SCREEN_AD);
        }
    }

    internal static void Reset()
    {
        getTapPointsSucceeded = null;
        viewOpened = null;
        viewClosed = null;
        tapPoints = 0;
    }
}

/// <summary>
/// Draws its icon as the UISprite on its own object.
/// </summary>
public class NendAdIcon : MonoBehaviour
{
    public void Show()
    {
        GetComponent<UISprite>().enabled = true;
    }

    public void Hide()
    {
        GetComponent<UISprite>().enabled = false;
    }
}

public static class APUnityPluginUtility
{
    public static void AMoAdSDKInit()
    {
    }
}

public static class GA
{
    public static void TrackEvent(string category, string action, string label, int value)
    {
        Debug.Log(string.Format("GA: {0}/{1}/{2}/{3}", category, action, label, value));
    }
}

namespace LightGameFramework.GoogleAds
{
    /// <summary>
    /// Has no ad to show: it finishes the frame after it is enabled.
    /// </summary>
    public class GoogleAdsInterstitialAd : MonoBehaviour
    {
        public event EventHandler OnInterstitialFinished;

        bool _pending;

        void OnEnable()
        {
            _pending = true;
        }

        void Update()
        {
            if (_pending && OnInterstitialFinished != null)
            {
                _pending = false;
                OnInterstitialFinished(this, EventArgs.Empty);
            }
        }
    }
}

public class Notification
{
    public readonly int delaySeconds;
    public readonly string message;

    public Notification(int delaySeconds, string message, bool badge, bool playSound)
    {
        this.delaySeconds = delaySeconds;
        this.message = message;
    }
}

/// <summary>
/// On pause the subclass schedules its notifications into the device's pending list; a resume clears it.
/// </summary>
public abstract class LightGameNotificationScheduler : MonoBehaviour
{
    public static readonly List<Notification> pending = new List<Notification>();

    protected abstract void ScheduleCustomNotifications();

    protected void ScheduleNotification(Notification notification)
    {
        pending.Add(notification);
    }

    void OnApplicationPause(bool pause)
    {
        pending.Clear();
        if (pause)
        {
            ScheduleCustomNotifications();
        }
    }
}

public class ImmersiveMode : MonoBehaviour
{
    public bool isEnabled;

    public void EnableImmersiveMode()
    {
        isEnabled = true;
    }
}

public static class NativeLanguage
{
    public static string currentLanguage
    {
        get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName; }
    }
}

public class EditorStoreProduct
{
}

static class StandIns
{
    internal static void Reset()
    {
        UIRoot.list.Clear();
        UICamera.lastWorldPosition = Vector3.zero;
        Localization.language = null;
        TapjoyPlugin.Reset();
        LightGameNotificationScheduler.pending.Clear();
    }
}
