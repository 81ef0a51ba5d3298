using UnityEngine;

/// <summary>
/// Asks Tapdaq for a rewarded video as each gameplay scene loads.
/// </summary>
public class AdsManager : SingletonForScripts<AdsManager>
{
    public string rewardedVideoTag = "reward";

    public void RequestForAd()
    {
        Tapdaq.AdManager.LoadRewardedVideo(rewardedVideoTag);
    }
}
