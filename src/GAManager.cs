using GameAnalyticsSDK;
using UnityEngine;

/// <summary>
/// Persistent analytics: hands design events ("Area:Action[:n]") to GameAnalytics.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
    public void LogDesignEvent(string eventName)
    {
        GameAnalytics.NewDesignEvent(eventName);
    }
}
