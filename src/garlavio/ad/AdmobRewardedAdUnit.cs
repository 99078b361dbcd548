/*
 * AdMob rewarded unit that only passes its key to BaseAdUnit.
 */
using System;

namespace garlavio.ad
{
    [Serializable]
    public class AdmobRewardedAdUnit : BaseAdUnit
    {
        public AdmobRewardedAdUnit(string key) : base(key)
        {
        }

    }
}
