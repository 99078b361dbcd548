using System;
using UnityEngine;

namespace garlavio.ad
{
    public enum ProviderID
    {
        Admob,
        UnityAds,
        Vungle,
        Facebook
    }

    /// <summary>
    /// How a platform profile picks among its providers.
    /// </summary>
    public enum ProfileMode
    {
        Sequential,
        Random
    }

    public enum BannerSize
    {
        Smart,
        Banner,
        MediumRectangle,
        IABBanner,
        Leaderboard
    }

    /// <summary>
    /// One ad unit: its key and the unit id on each platform.
    /// </summary>
    [Serializable]
    public class BaseAdUnit
    {
        public string key;
        public string androidId = string.Empty;
        public string iosId = string.Empty;

        public BaseAdUnit(string key)
        {
            this.key = key;
        }

        /// <summary>
        /// The unit id for the platform the game runs on.
        /// </summary>
        public string AdId
        {
            get { return Application.platform == RuntimePlatform.IPhonePlayer ? iosId : androidId; }
        }
    }

    [Serializable]
    public class BannerAdUnit : BaseAdUnit
    {
        public BannerAdUnit(string key) : base(key)
        {
        }
    }

    [Serializable]
    public class FbInterstitialUnit : BaseAdUnit
    {
        public FbInterstitialUnit(string key) : base(key)
        {
        }
    }

    [Serializable]
    public class FBBannerAdUnit : BannerAdUnit
    {
        public FBBannerAdUnit(string key) : base(key)
        {
        }
    }

    [Serializable]
    public class FBRewardedUnit : BaseAdUnit
    {
        public FBRewardedUnit(string key) : base(key)
        {
        }
    }

    [Serializable]
    public class FBNativeAdUnit : BaseAdUnit
    {
        public FBNativeAdUnit(string key) : base(key)
        {
        }
    }
}
