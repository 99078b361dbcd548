/*
 * AdMob banner unit: the base key plus a size, defaulting to BannerSize.Smart.
 */
using System;

namespace garlavio.ad
{
    [Serializable]
    public class AdmobBannerUnit : BannerAdUnit
    {
        public AdmobBannerUnit(string key) : base(key)
        {
        }

        public BannerSize size = BannerSize.Smart;
    }

}
