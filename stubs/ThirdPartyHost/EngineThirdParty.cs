// Host hook for the third-party stand-ins (not part of Unity's API): clears their static state
// (EasyTouch settings and handlers, Tapdaq requests, recorded GameAnalytics events), for Engine.Reset.
using GameAnalyticsSDK;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>Puts every third-party stand-in back to its starting state.</summary>
        internal static void ResetThirdParty()
        {
            EasyTouch.Reset();
            Tapdaq.AdManager.Reset();
            GameAnalytics.DesignEvents.Clear();
        }
    }
}
