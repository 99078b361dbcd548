/*
 * Binds the generic rewarded manager to AdMob and AdmobRewardedLoader, reporting ProviderID.Admob
 * and reading units from the config's admob rewarded list.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

namespace garlavio.ad
{
    public class AdmobRewardedManager : RewardedManager<AdmobRewardedAdUnit, AdmobRewardedLoader>
    {
        protected override ProviderID providerId
        {
            get
            {
                return ProviderID.Admob;
            }
        }

        protected override List<AdmobRewardedAdUnit> GetAdUnitsFromConfigs()
        {
            return AdsMaster.config.admob.rewardeds;
        }
    }
}
