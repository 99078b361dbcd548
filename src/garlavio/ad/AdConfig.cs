/*
 * Holds the serializable ad settings: per-platform lists of provider IDs for each ad format, ids
 * and placement names for each provider, timing limits, and interstitial pacing rules. Field
 * initializers give every nested object and list a value on a new instance, so callers can read
 * them without null checks. IsSupported gates the whole config on its version number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace garlavio.ad
{
    [Serializable]
    public class AdConfig
    {
        /// <summary>
        /// IsSupported compares this against 8, so a freshly constructed config, whose version is
        /// 0, reports unsupported until a value of 8 is set.
        /// </summary>
        public int version;
        public ProfileMode interstitialProfileMode;
        public ProfileMode bannerProfileMode;
        public ProfileMode rewardedProfileMode;
        /// <summary>
        /// Lists of provider IDs per ad format for Android; iosProfile holds the same three lists
        /// for iOS.
        /// </summary>
        public Profile androidProfile = new Profile();
        public Profile iosProfile = new Profile();
        public Admob admob = new Admob();
        public UnityAd androidUnityAd = new UnityAd();
        public UnityAd iosUnityAd = new UnityAd();
        public VungleAdUnit vungleAndroid = new VungleAdUnit();
        public VungleAdUnit vungleIOS = new VungleAdUnit();
        public FbAd fbAd = new FbAd();

        /// <summary>
        /// Max time that ads provider wait for a ad response
        /// </summary>
        public float requestTimeOut = 180;
        /// <summary>
        /// Time that ads master wait for a failed ad and ignore all actives load of all providers
        /// </summary>
        public float waitForFailedRequest = 60;
        /// <summary>
        /// Max time that loaded ad inside cache available for use
        /// </summary>
        public float adExpiration = 3000;
        /// <summary>
        /// Pacing rules for interstitials, kept separate from the per-provider settings above.
        /// </summary>
        public InterstitialLimitation interLimit = new InterstitialLimitation();

        public bool IsSupported
        {
            get { return 8 == this.version; }
        }
    }

    [Serializable]
    public class InterstitialLimitation
    {
        public bool enableTimeLimit;
        public float between2AdsLimited;
        public bool enableSkip;
        public int skipStep;
        public bool requiredInternet;
        /// <summary>
        /// These two delays default to 100, while every other limit field starts at false or 0, so
        /// on a new instance only these delays are set.
        /// </summary>
        public float delayFromStartApp = 100;
        public float delayFromFirstOpen = 100;
    }

    [Serializable]
    public class Profile
    {
        public List<ProviderID> interstitial = new List<ProviderID>();
        public List<ProviderID> rewarded = new List<ProviderID>();
        public List<ProviderID> banner = new List<ProviderID>();
    }

    [Serializable]
    public class VungleAdUnit
    {
        public string appId = string.Empty;
        public string defaultPlacementId = string.Empty;
    }

    [Serializable]
    public class UnityAd
    {
        public string gameId = string.Empty;
        /// <summary>
        /// Both placement names get fixed default strings, while gameId starts empty.
        /// </summary>
        public string videoPlacementId = "video";
        public string rewardedPlacementId = "rewardedVideo";
    }

    [Serializable]
    public class Admob
    {
        /// <summary>
        /// appId has no initializer, unlike the Vungle and Unity id strings, which start as empty
        /// strings.
        /// </summary>
        public string appId;
        public List<AdmobRewardedAdUnit> rewardeds = new List<AdmobRewardedAdUnit>();
        public List<AdmobInterstitialAdUnit> interstitials = new List<AdmobInterstitialAdUnit>();
        public List<AdmobBannerUnit> banners = new List<AdmobBannerUnit>();
    }

    [Serializable]
    public class FbAd
    {
        public List<FbInterstitialUnit> interstitials = new List<FbInterstitialUnit>();
        public List<FBBannerAdUnit> banners = new List<FBBannerAdUnit>();
        public List<FBRewardedUnit> rewardeds = new List<FBRewardedUnit>();
        public List<FBNativeAdUnit> nativeAds = new List<FBNativeAdUnit>();
    }
}
