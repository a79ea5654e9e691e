// Stand-in for the GameAnalytics SDK: each event is kept in Events and printed as one line; nothing is sent.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            Record("Design: " + eventName);
        }

        public static void NewDesignEvent(string eventName, float value)
        {
            Record("Design: " + eventName + " = " + value.ToString(CultureInfo.InvariantCulture));
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
        {
            Record("Progression: " + status + " " + progression01 + ":" + progression02 + ":" + progression03 + " score " + score);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            // This stub ignores the receipt and signature, which the GameAnalytics SDK sends on
            // for purchase validation.
            Record("Business: " + amount + " " + currency + " " + itemType + ":" + itemId + " cart " + cartType);
        }

        public static void NewErrorEvent(string message)
        {
            Record("Error: " + message);
        }

        static void Record(string line)
        {
            Events.Add(line);
            Debug.Log(line);
        }
    }
}
