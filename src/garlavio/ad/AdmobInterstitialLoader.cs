/*
 * Loads and shows an AdMob interstitial for one unit. The SDK's loaded, failed and closed
 * callbacks each go through UnityThread.executeInUpdate before DidLoaded, DidFailedToLoad or
 * DidClosed run. OnDisposeAd destroys the ad and drops the reference.
 */
using System;
using GoogleMobileAds.Api;

namespace garlavio.ad
{
    public class AdmobInterstitialLoader : InterstitialLoader<AdmobInterstitialAdUnit>
    {
        private InterstitialAd interstitial;

        protected override ProviderID providerId
        {
            get
            {
                return ProviderID.Admob;
            }
        }

        /// <summary>
        /// Each request makes a new interstitial; the test unit is used only when both admobDebug
        /// and useAdmobTestAds are set.
        /// </summary>
        protected override void OnSendRequest()
        {
            string adUnit = AdsMaster.settings.admobDebug && AdsMaster.settings.useAdmobTestAds ? "ca-app-pub-3940256099942544/1033173712" : AdUnit.AdId;
            interstitial = new InterstitialAd(adUnit);
            interstitial.OnAdLoaded += (sender, e) => UnityThread.executeInUpdate(DidLoaded);
            interstitial.OnAdFailedToLoad += (sender, e) => UnityThread.executeInUpdate(DidFailedToLoad);
            interstitial.OnAdClosed += (sender, e) => UnityThread.executeInUpdate(DidClosed);
            interstitial.LoadAd(AdmobProvider.CreateAdRequest());
        }

        protected override void OnShow()
        {
            // Needs a prior request, because interstitial stays null until OnSendRequest runs.
            interstitial.Show();
        }

        protected override void OnDisposeAd()
        {
            interstitial.Destroy();
            interstitial = null;
        }
    }
}
