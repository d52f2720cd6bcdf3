// Stand-in for GameAnalytics' GA_Progression: hands progression events to the bridge, as GA_Design does.
namespace GameAnalyticsSDK
{
    /// <summary>
    /// This class contains GameAnalytics methods belonging to Progression events
    /// </summary>
    public static class GA_Progression
    {
        #region public methods

        public static void NewEvent(GAProgressionStatus status, string progression01)
        {
            CreateNewEvent(status, progression01);
        }

        #endregion

        #region private methods

        static void CreateNewEvent(GAProgressionStatus status, string progression01)
        {
            GA_iOSWrapper.AddProgressionEvent(status, progression01);
        }

        #endregion

        public enum GAProgressionStatus
        {
            GAProgressionStatusStart = 1,
            GAProgressionStatusComplete = 2
        }
    }
}
