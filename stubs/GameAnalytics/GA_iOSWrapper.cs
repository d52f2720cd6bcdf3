// Stand-in for GameAnalytics' GA_iOSWrapper, the bridge to the analytics service: logs each event
// and keeps one line per event in Events.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GA_iOSWrapper
    {
        // One line per event sent, oldest first; a test may clear it.
        public static readonly List<string> Events = new List<string>();

        public static void AddBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType, string receipt)
        {
            Send("business currency=" + currency + " amount=" + amount + " itemType=" + itemType + " itemId=" + itemId
                + " cartType=" + cartType + " receipt=" + receipt);
        }

        public static void AddBusinessEventAndAutoFetchReceipt(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Send("business currency=" + currency + " amount=" + amount + " itemType=" + itemType + " itemId=" + itemId
                + " cartType=" + cartType + " receipt=auto");
        }

        public static void AddDesignEvent(string eventId, float value)
        {
            Send("design eventId=" + eventId + " value=" + value.ToString(CultureInfo.InvariantCulture));
        }

        public static void AddDesignEvent(string eventId)
        {
            Send("design eventId=" + eventId);
        }

        // The severity is GA_Error.GAErrorSeverity, which lives in the game's assembly; it arrives as its Enum.
        public static void AddErrorEvent(Enum severity, string message)
        {
            Send("error severity=" + severity + " message=" + message);
        }

        public static void AddProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01)
        {
            Send("progression status=" + status + " progression01=" + progression01);
        }

        private static void Send(string line)
        {
            Events.Add(line);
            Debug.Log("GameAnalytics: " + line);
        }
    }
}
