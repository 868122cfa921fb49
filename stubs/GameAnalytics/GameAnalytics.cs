// Stand-in for the GameAnalytics SDK: prints each design event and keeps it in a list.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static List<string> designEvents = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics: NewDesignEvent " + eventName);
            designEvents.Add(eventName);
        }
    }
}
