/*
 * Binds the generic banner manager to AdMob by reporting ProviderID.Admob and returning the
 * config's own admob banner list, not a copy.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

namespace garlavio.ad
{
    public class AdmobBannerManager : BannerManager<AdmobBannerUnit, AdmobBannerLoader>
    {
        protected override ProviderID providerId
        {
            get
            {
                return ProviderID.Admob;
            }
        }

        protected override List<AdmobBannerUnit> GetAdUnitsFromConfigs()
        {
            return AdsMaster.config.admob.banners;
        }
    }

}
