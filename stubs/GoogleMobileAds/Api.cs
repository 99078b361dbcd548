// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an outside ad service: no ad is
// fetched or shown. A load answers "loaded" for any unit id and "failed" for an empty one; showing
// a loaded rewarded ad raises "rewarded", then "closed". What it is asked is recorded in Asked.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public readonly int Width, Height;
        public AdSize(int width, int height) { Width = width; Height = height; }
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);
        public static readonly AdSize IABBanner = new AdSize(468, 60);
        public static readonly AdSize Leaderboard = new AdSize(728, 90);
        public static readonly AdSize SmartBanner = new AdSize(-1, -2);
    }

    /// <summary>Shared by the loads of one kind, as the SDK's rewarded ad is.</summary>
    public abstract class StandInAd
    {
        public static readonly List<string> Asked = new List<string>();
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        protected bool loaded;

        /// <summary>
        /// Answers within the call, before LoadAd returns, and decides only on whether the id is
        /// empty; the real SDK fetches an ad over the network and raises the event later.
        /// </summary>
        protected void Load(string adUnitId)
        {
            Asked.Add("load " + GetType().Name + " " + adUnitId);
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
        }
        protected void Closed() { OnAdClosed?.Invoke(this, EventArgs.Empty); }
        public bool IsLoaded() { return loaded; }
    }

    public class RewardBasedVideoAd : StandInAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { Load(adUnitId); }
        /// <summary>
        /// Grants a fixed reward of 1 and closes at once; the real ad rewards only after the user
        /// has watched the video.
        /// </summary>
        public void Show()
        {
            if (!loaded) return;
            Asked.Add("show RewardBasedVideoAd");
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            Closed();
        }
    }

    public class InterstitialAd : StandInAd
    {
        readonly string adUnitId;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { Load(adUnitId); }
        public void Show()
        {
            if (!loaded) return;
            Asked.Add("show InterstitialAd " + adUnitId);
            loaded = false;
            Closed();
        }
        public void Destroy() { loaded = false; }
    }

    public class BannerView : StandInAd
    {
        readonly string adUnitId;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { Load(adUnitId); }
        public void Show() { if (loaded) Asked.Add("show BannerView " + adUnitId); }
        public void Hide() { Asked.Add("hide BannerView " + adUnitId); }
        public void Destroy() { loaded = false; }
    }
}
