// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): design events are logged, nothing is sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) { Debug.Log("GameAnalytics design event: " + eventName); }
    }
}
