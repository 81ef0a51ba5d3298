// Stand-in for the Tapdaq ads SDK: not its code, written from the game's calls (Delegates.cs names
// TDVideoReward; the game's AdsManager asks it for a rewarded video). No ad network is here, so no ad
// is ever available and no reward is ever given; each request is recorded and logged.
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

        internal static void Reset()
        {
            Requests.Clear();
        }
    }
}
