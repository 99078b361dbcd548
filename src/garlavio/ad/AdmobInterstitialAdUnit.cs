/*
 * AdMob interstitial unit that adds nothing beyond the key passed to BaseAdUnit.
 */
using System;

namespace garlavio.ad
{
    [Serializable]
    public class AdmobInterstitialAdUnit : BaseAdUnit
    {
        public AdmobInterstitialAdUnit(string key) : base(key)
        {
        }
    }
}
