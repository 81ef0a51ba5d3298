// Stand-in for the Tapdaq ads SDK: not its code, written from the game's calls (Delegates.cs names
// TDVideoReward; the game's AdsManager asks it for a rewarded video). No ad network is here, so no ad
// is ever available and no reward is ever given; each request is recorded and logged.
using System;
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

        /// <summary>Raised when Init is done.</summary>
        public static event Action TapdaqReady;

        /// <summary>Raised when a rewarded video was watched to the end; never, since no ad is available.</summary>
        public static event Action<TDVideoReward> RewardVideoValidated;

        public static bool IsInitialised { get; private set; }

        public static void Init()
        {
            IsInitialised = true;
            TapdaqReady?.Invoke();
        }

        /// <summary>Asks the network for a rewarded video under this tag.</summary>
        public static void LoadRewardedVideo(string tag)
        {
            Requests.Add(tag);
            Debug.Log("[Tapdaq] rewarded video requested (" + tag + "): no ad available");
        }

        public static bool IsRewardedVideoReady(string tag) { return false; }

        public static void ShowRewardVideo(string tag)
        {
            Debug.Log("[Tapdaq] show rewarded video (" + tag + "): no ad available");
        }

        internal static void Reset()
        {
            Requests.Clear();
            TapdaqReady = null;
            RewardVideoValidated = null;
            IsInitialised = false;
        }
    }
}
