using UnityEngine;

/// <summary>
/// Asks Tapdaq for a rewarded video as each gameplay scene loads, and shows one when a menu offers
/// a reward for watching it.
/// </summary>
public class AdsManager : SingletonForScripts<AdsManager>
{
    public string rewardedVideoTag = "reward";

    RewardUserDelegate onReward;

    void OnEnable()
    {
        Tapdaq.AdManager.RewardVideoValidated += OnRewardVideoValidated;
    }

    void OnDisable()
    {
        Tapdaq.AdManager.RewardVideoValidated -= OnRewardVideoValidated;
    }

    public void RequestForAd()
    {
        Tapdaq.AdManager.LoadRewardedVideo(rewardedVideoTag);
    }

    /// <summary>
    /// Shows a rewarded video; onReward runs once, when the network grants the watched video's reward.
    /// </summary>
    public void ShowRewardedVideo(RewardUserDelegate onReward)
    {
        this.onReward = onReward;
        Tapdaq.AdManager.ShowRewardVideo(rewardedVideoTag);
    }

    void OnRewardVideoValidated(Tapdaq.TDVideoReward reward)
    {
        RewardUserDelegate rewarded = onReward;
        onReward = null;
        if (rewarded != null)
        {
            rewarded(reward);
        }
    }
}
