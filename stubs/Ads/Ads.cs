// Stand-in for the ad service: no network, so every request is filled at once and each step is printed.
using System;
using UnityEngine;

namespace SA.Common.Pattern
{
    /// <summary>One instance of T for each run of the world.</summary>
    public abstract class Singleton<T> where T : new()
    {
        public static T Instance { get { return Engine.Service<T>(); } }
    }
}

public enum GADBannerSize { BANNER, SMART_BANNER }

public class GoogleMobileAdBanner
{
    static int lastId;
    public readonly int id = ++lastId;
    public readonly TextAnchor anchor;
    /// <summary>
    /// Banners count as loaded from construction in this stub, so OnLoadedAction fires as soon as a
    /// handler is added; a real banner loads over the network and reports later.
    /// </summary>
    public bool IsLoaded = true, IsShown;
    Action<GoogleMobileAdBanner> loaded;

    public GoogleMobileAdBanner(TextAnchor anchor) { this.anchor = anchor; }

    /// <summary>The banner is loaded when made, so a handler added later is called at once.</summary>
    public event Action<GoogleMobileAdBanner> OnLoadedAction
    {
        add { loaded += value; if (IsLoaded) value(this); }
        remove { loaded -= value; }
    }

    public void Show() { IsShown = true; Engine.Print("ad: banner " + id + " shown at " + anchor); }
    public void Hide() { IsShown = false; Engine.Print("ad: banner " + id + " hidden"); }
    public void Refresh() { Engine.Print("ad: banner " + id + " refreshed"); }
}

public class AndroidAdMobClient
{
    public event Action OnInterstitialLoaded, OnInterstitialOpened, OnInterstitialClosed, OnInterstitialFailedLoading, OnInterstitialLeftApplication;
    public string BannersUnitId, InterstisialsUnitId;
    public bool InterstitialLoaded;
    public int InterstitialsShown;
    public GoogleMobileAdBanner Banner;

    public void Init(string bannersUnitId) { BannersUnitId = bannersUnitId; }
    public void SetInterstisialsUnitID(string id) { InterstisialsUnitId = id; }

    public void LoadInterstitialAd()
    {
        // Loading succeeds at once and fires OnInterstitialLoaded synchronously, with no failure
        // path, unlike a real ad request.
        InterstitialLoaded = true;
        OnInterstitialLoaded?.Invoke();
    }

    public void StartInterstitialAd() { LoadInterstitialAd(); ShowInterstitialAd(); }

    public void ShowInterstitialAd()
    {
        if (!InterstitialLoaded) return;
        InterstitialLoaded = false;
        InterstitialsShown++;
        Engine.Print("ad: interstitial shown");
        OnInterstitialOpened?.Invoke();
        OnInterstitialClosed?.Invoke();
    }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        Banner = new GoogleMobileAdBanner(anchor);
        Engine.Print("ad: banner " + Banner.id + " made at " + anchor);
        return Banner;
    }

    public void DestroyBanner(int id) { Engine.Print("ad: banner " + id + " destroyed"); }
}

public static class AndroidAdMob
{
    public static AndroidAdMobClient Client { get { return Engine.Service<AndroidAdMobClient>(); } }
}

public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController>
{
    public event Action OnRewardedVideoLoaded, OnRewardedVideoAdClosed, OnRewardedVideoAdLeftApplication, OnRewardedVideoStarted;
    public string RewardedVideoUnitId;
    public bool VideoLoaded;
    public int VideosShown;

    public void SetRewardedVideoAdUnitID(string id) { RewardedVideoUnitId = id; }

    public void LoadRewardedVideo()
    {
        VideoLoaded = true;
        OnRewardedVideoLoaded?.Invoke();
    }

    /// <summary>The video is watched to the end.</summary>
    public void ShowRewardedVideo()
    {
        if (!VideoLoaded) return;
        VideoLoaded = false;
        VideosShown++;
        Engine.Print("ad: rewarded video shown");
        OnRewardedVideoStarted?.Invoke();
        OnRewardedVideoAdClosed?.Invoke();
    }
}
