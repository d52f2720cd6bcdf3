/*
 * Sends GameAnalytics error events, each with a severity and a message, to the iOS wrapper.
 */
namespace GameAnalyticsSDK
{
    /// <summary>
    /// This class contains GameAnalytics methods belonging to Error events
    /// </summary>
    public static class GA_Error
    {
        #region public functions

        public static void NewEvent(GAErrorSeverity severity, string message)
        {
            CreateNewEvent(severity, message);
        }

        #endregion

        #region private functions

        /// <summary>
        /// No checks are made here, so the severity and message reach the wrapper unchanged.
        /// </summary>
        static void CreateNewEvent(GAErrorSeverity severity, string message)
        {
            GA_iOSWrapper.AddErrorEvent(severity, message);
        }

        #endregion

        /// <summary>
        /// Severity values run from 1 for debug to 5 for critical, rising with seriousness.
        /// </summary>
        public enum GAErrorSeverity
        {
            GAErrorSeverityDebug = 1,
            GAErrorSeverityInfo = 2,
            GAErrorSeverityWarning = 3,
            GAErrorSeverityError = 4,
            GAErrorSeverityCritical = 5
        }
    }
}
