using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Reached through the Tools Singleton base rather than a scene reference.
/// </summary>
public class ADManager : MoreMountains.Tools.Singleton<ADManager>
{
    public bool RewardBasedVideoRewarded;

    public void ShowBanner()
    {
        
    }
    public void ShowInterstitial()
    {
        
    }

    public void ShowReward()
    {

    }

    public void HideBanner()
    {

    }
}
