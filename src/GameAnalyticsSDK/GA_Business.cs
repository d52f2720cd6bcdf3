/*
 * Sends GameAnalytics business events through the iOS wrapper. NewEvent forwards to
 * CreateNewEvent, which picks the wrapper call by autoFetchReceipt. When it is true, the wrapper
 * fetches the receipt itself and the receipt argument is not passed on. Otherwise, the given
 * receipt is sent.
 */
using UnityEngine;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// This class contains GameAnalytics methods belonging to Business events
    /// </summary>
    public static class GA_Business
    {
        public static void NewEvent(string currency, int amount, string itemType, string itemId, string cartType, string receipt, bool autoFetchReceipt)
        {
            CreateNewEvent(currency, amount, itemType, itemId, cartType, receipt, autoFetchReceipt);
        }
            
        static void CreateNewEvent(string currency, int amount, string itemType, string itemId, string cartType, string receipt, bool autoFetchReceipt)
        {
            if(autoFetchReceipt)
                GA_iOSWrapper.AddBusinessEventAndAutoFetchReceipt(currency, amount, itemType, itemId, cartType);
            else
                GA_iOSWrapper.AddBusinessEvent(currency, amount, itemType, itemId, cartType, receipt);
        }
        
    }
}
