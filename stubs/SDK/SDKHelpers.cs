// Stand-ins for the game's ad, push and attribution plug-ins as its SDKCtrl reaches them
// (V_GoogleAdmobHelper, V_FireBaseHelper, V_AppsFlyerHelper): no ad service, push service or
// attribution service is rebuilt. Rewarded videos play through the ad stand-in (stubs/Android/Ads.cs),
// interstitials are never ready and never shown, the push token is a fixed local
// string, attribution events are recorded. Each helper records what the game asked of it in its
// static Calls list (not part of any SDK; for tests). Written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The rewarded-video and interstitial ads: recorded; a rewarded video is ready after Init while the
/// ad stand-in (AndroidAds) has one and plays there; interstitials are never ready.</summary>
public class GoogleAdmobHelper
{
    public static readonly List<string> Calls = new List<string>();

    public bool IsInitialized { get; private set; }

    /// <summary>Starts the ad service (after the server named the ad units): recorded, nothing loads.</summary>
    public void Init()
    {
        Calls.Add("Init");
        IsInitialized = true;
    }

    /// <summary>Whether a rewarded video is loaded and ready: after Init, while the ad stand-in has one.</summary>
    public bool IfHaswRewardedVideo()
    {
        Calls.Add("IfHaswRewardedVideo");
        return IsInitialized && AndroidAds.Ready;
    }

    /// <summary>Shows the rewarded video if one is ready (its end comes back to "DataMgr"); false when none is.</summary>
    public bool ShowRewardedVideo()
    {
        Calls.Add("ShowRewardedVideo");
        if (!IfHaswRewardedVideo())
        {
            Debug.Log("Admob: no rewarded video ready, none shown");
            return false;
        }
        AndroidAds.Play();
        return true;
    }

    /// <summary>Shows an interstitial ad if one is ready: none is, so false (no ad shown).</summary>
    public bool ShowInterstitialVideo()
    {
        Calls.Add("ShowInterstitialVideo");
        Debug.Log("Admob: no interstitial ready, none shown");
        return false;
    }
}

/// <summary>The push service: a fixed local registration token.</summary>
public class FireBaseHelper
{
    public const string LocalRegistrationToken = "local-firebase-registration-token";

    public string RegistrationToken { get; set; } = LocalRegistrationToken;
}

/// <summary>The attribution service: events are recorded, nothing is sent.</summary>
public class AppsFlyerHelper
{
    public sealed class Event
    {
        public Event(string name, Dictionary<string, string> values) { Name = name; Values = values; }
        public string Name { get; }
        public Dictionary<string, string> Values { get; }
        public override string ToString() { return Name + " " + string.Join(",", Values); }
    }

    public static readonly List<Event> Events = new List<Event>();

    /// <summary>Records a purchase event with its revenue and purchase id.</summary>
    public void Purchase(string revenue, string purchaseId)
    {
        TrackEvent("purchase", new Dictionary<string, string> { { "revenue", revenue ?? "" }, { "purchaseId", purchaseId ?? "" } });
    }

    /// <summary>Records one event.</summary>
    public void TrackEvent(string eventName, Dictionary<string, string> values)
    {
        Events.Add(new Event(eventName, values ?? new Dictionary<string, string>()));
        Debug.Log("AppsFlyer event " + eventName);
    }
}
