/*
 * Sends GameAnalytics design events through the iOS wrapper, either with or without a numeric
 * value.
 */
namespace GameAnalyticsSDK
{
    /// <summary>
    /// This class contains GameAnalytics methods belonging to Design events
    /// </summary>
    public static class GA_Design
    {
        #region public methods

        public static void NewEvent(string eventName, float eventValue)
        {
            CreateNewEvent(eventName, eventValue);

        }
        
        public static void NewEvent(string eventName)
        {
            CreateNewEvent (eventName, null);
        }

        #endregion

        #region private methods

        /// <summary>
        /// The nullable value tells the two overloads apart. The one-argument NewEvent passes null,
        /// so the wrapper call without a value is used. Any float, including 0, is sent with the
        /// event.
        /// </summary>
        static void CreateNewEvent(string eventName, float? eventValue)
        {
            if (eventValue != null)
                GA_iOSWrapper.AddDesignEvent(eventName, eventValue.Value);
            else
                GA_iOSWrapper.AddDesignEvent(eventName);
        }

        #endregion
    }
}
