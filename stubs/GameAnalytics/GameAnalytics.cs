// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics): not its code, written from the
// game's calls (GAManager.LogDesignEvent). Nothing is sent anywhere: each design event is recorded
// in DesignEvents and logged.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        /// <summary>Every design event sent, in order (e.g. "GamePlay:LevelStart:3").</summary>
        public static readonly List<string> DesignEvents = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            DesignEvents.Add(eventName);
            Debug.Log("[GameAnalytics] design event " + eventName);
        }
    }
}
