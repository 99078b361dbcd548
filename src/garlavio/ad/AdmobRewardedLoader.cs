/*
 * Drives AdMob rewarded video for the generic rewarded loader through the shared
 * RewardBasedVideoAd singleton. Awake hooks the SDK's load, fail, reward and close events. A send
 * request loads the chosen unit and show displays it. Each SDK event is queued as the matching
 * Did* call.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace garlavio.ad
{
    public class AdmobRewardedLoader : RewardedLoader<AdmobRewardedAdUnit>
    {


        protected override ProviderID providerId
        {
            get
            {
                return ProviderID.Admob;
            }
        }

        protected override void OnAwake()
        {
            RewardBasedVideoAd ad = RewardBasedVideoAd.Instance;
            // When the singleton is null, the method returns with no handlers attached, so no Did*
            // call comes from the SDK.
            if (ad == null)
                return;

            ad.OnAdLoaded += this.OnAdLoaded;
            ad.OnAdFailedToLoad += this.OnAdFailedToLoad;
            ad.OnAdRewarded += this.OnAdRewarded;
            ad.OnAdClosed += this.OnAdClosed;
        }

        protected override void OnSendRequest()
        {
            // A fixed unit id replaces AdUnit.AdId only when both admobDebug and useAdmobTestAds
            // are set.
            string adUnit = AdsMaster.settings.admobDebug && AdsMaster.settings.useAdmobTestAds ? "ca-app-pub-3940256099942544/5224354917" : AdUnit.AdId;
            AdRequest request = AdmobProvider.CreateAdRequest();
            RewardBasedVideoAd.Instance.LoadAd(request, adUnit);
        }

        protected override void OnShow()
        {
            RewardBasedVideoAd.Instance.Show();
        }

        /// <summary>
        /// Left empty because the ad lives in the shared singleton, not in an object made per
        /// request.
        /// </summary>
        protected override void OnDisposeAd()
        {
        }

        private void OnAdRewarded(object sender, Reward e)
        {
            // SDK events may arrive off Unity's main thread, so each handler hands its Did* call
            // to UnityThread.executeInUpdate.
            UnityThread.executeInUpdate(DidCompleted);
        }

        private void OnAdLoaded(object sender, EventArgs e)
        {
            UnityThread.executeInUpdate(DidLoaded);
        }

        private void OnAdClosed(object sender, EventArgs e)
        {
            UnityThread.executeInUpdate(DidClosed);
        }

        private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            UnityThread.executeInUpdate(DidFailedToLoad);
        }

    }

}
