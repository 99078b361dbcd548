/*
 * Exposes banner, interstitial and rewarded Admob ads through one singleton. Awake adds the three
 * managers to this GameObject, and each public method forwards to one of them.
 */
using UnityEngine;
using UnityEngine.UI;
using garlavio.ad;

public class ADManager : MoreMountains.Tools.Singleton<ADManager>
{
    /// <summary>
    /// Set to true when the rewarded manager raises Rewarded. Nothing here sets it back to false,
    /// so the caller must reset it after using the reward.
    /// </summary>
    public bool RewardBasedVideoRewarded;

    private AdmobBannerManager bannerManager;
    private AdmobInterstitialManager interstitialManager;
    private AdmobRewardedManager rewardedManager;

    /// <summary>
    /// Starts the ad managers on this object; a completed reward sets RewardBasedVideoRewarded.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // The managers exist only after Awake has run, so a Show or Hide call made before that
        // would reach a null field.
        bannerManager = gameObject.AddComponent<AdmobBannerManager>();
        interstitialManager = gameObject.AddComponent<AdmobInterstitialManager>();
        rewardedManager = gameObject.AddComponent<AdmobRewardedManager>();
        rewardedManager.Rewarded += () => RewardBasedVideoRewarded = true;
    }

    public void ShowBanner()
    {
        bannerManager.Show();
    }
    public void ShowInterstitial()
    {
        interstitialManager.Show();
    }

    public void ShowReward()
    {
        rewardedManager.Show();
    }

    public void HideBanner()
    {
        bannerManager.Hide();
    }
}
