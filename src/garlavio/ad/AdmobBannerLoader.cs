/*
 * Loads and shows an AdMob banner at the bottom of the screen for one unit. Each request builds a
 * new BannerView. It uses the test unit id when both admobDebug and useAdmobTestAds are set, and
 * the platform's unit id otherwise. The SDK's load and fail callbacks go through
 * UnityThread.executeInUpdate before DidLoaded or DidFailedToLoad run. Hide only hides the view,
 * while OnDisposeAd destroys it and drops the reference.
 */
using GoogleMobileAds.Api;

namespace garlavio.ad
{
    public class AdmobBannerLoader : BannerLoader<AdmobBannerUnit>
    {
        private BannerView banner;

        protected override ProviderID providerId
        {
            get
            {
                return ProviderID.Admob;
            }
        }

        protected override void OnSendRequest()
        {
            string adUnit = AdsMaster.settings.admobDebug && AdsMaster.settings.useAdmobTestAds ? "ca-app-pub-3940256099942544/6300978111" : AdUnit.AdId;
            banner = new BannerView(adUnit, ToAdSize(AdUnit.size), AdPosition.Bottom);
            // The handlers are attached before LoadAd, so no answer to this load is missed.
            banner.OnAdLoaded += (sender, e) => UnityThread.executeInUpdate(DidLoaded);
            banner.OnAdFailedToLoad += (sender, e) => UnityThread.executeInUpdate(DidFailedToLoad);
            banner.LoadAd(AdmobProvider.CreateAdRequest());
        }

        /// <summary>
        /// A banner stays loaded while shown, so it can be hidden and shown again.
        /// </summary>
        protected override void OnShow()
        {
            banner.Show();
            DidLoaded();
        }

        public override void Hide()
        {
            // banner is null before the first request and after OnDisposeAd.
            if (banner != null)
                banner.Hide();
        }

        protected override void OnDisposeAd()
        {
            banner.Destroy();
            banner = null;
        }

        static AdSize ToAdSize(BannerSize size)
        {
            switch (size)
            {
                case BannerSize.Banner: return AdSize.Banner;
                case BannerSize.MediumRectangle: return AdSize.MediumRectangle;
                case BannerSize.IABBanner: return AdSize.IABBanner;
                case BannerSize.Leaderboard: return AdSize.Leaderboard;
                // Smart, and any value without its own case, map to SmartBanner.
                default: return AdSize.SmartBanner;
            }
        }
    }
}
