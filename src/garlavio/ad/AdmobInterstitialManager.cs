/*
 * Binds the generic interstitial manager to AdMob, reporting ProviderID.Admob and reading units
 * from the config's admob interstitial list.
 */
using System.Collections.Generic;

namespace garlavio.ad
{
    public class AdmobInterstitialManager : InterstitialManager<AdmobInterstitialAdUnit, AdmobInterstitialLoader>
    {
        protected override ProviderID providerId
        {
            get
            {
                return ProviderID.Admob;
            }
        }

        protected override List<AdmobInterstitialAdUnit> GetAdUnitsFromConfigs()
        {
           return AdsMaster.config.admob.interstitials;
        }
    }
}
