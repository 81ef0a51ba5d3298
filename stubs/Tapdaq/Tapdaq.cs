// Stand-in for the Tapdaq ads SDK: not its code, written from the game's calls (Delegates.cs names
// TDVideoReward; the game's AdsManager asks it for a rewarded video and shows one). No ad network is
// here, so no ad is ever available and no reward is given unless the host grants it (Reward, a test's
// own call); each request is recorded and logged.
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
    /// <summary>The reward a watched rewarded video grants (none is ever granted here).</summary>
    public class TDVideoReward
    {
    }

    public static class AdManager
    {
        /// <summary>Every rewarded-video request (its tag), in order.</summary>
        public static readonly List<string> Requests = new List<string>();

        /// <summary>Asks the network for a rewarded video under this tag.</summary>
        public static void LoadRewardedVideo(string tag)
        {
            Requests.Add(tag);
            Debug.Log("[Tapdaq] rewarded video requested (" + tag + "): no ad available");
        }

        /// <summary>Raised when a watched rewarded video grants its reward.</summary>
        public static event System.Action<TDVideoReward> RewardVideoValidated;

        /// <summary>Shows the rewarded video under this tag: none is available, so nothing plays.</summary>
        public static void ShowRewardVideo(string tag)
        {
            Debug.Log("[Tapdaq] show rewarded video (" + tag + "): no ad available");
        }

        /// <summary>Host hook, not Tapdaq's: grants a watched video's reward (only a test's own call).</summary>
        public static void Reward()
        {
            if (RewardVideoValidated != null) RewardVideoValidated(new TDVideoReward());
        }

        internal static void Reset()
        {
            Requests.Clear();
            RewardVideoValidated = null;
        }
    }
}
