// Usage analytics are a service that is not part of this program: AnalyticsHelper writes to
// the log what it would send, and sends nothing.
using BackItUp.NLogger;

namespace BackItUp.Common
{
    public static class AnalyticsHelper
    {
        public enum Screens
        {
            SyncList,
            FileBackupList,
            SyncFolderSelection,
            SyncSchedule
        }

        public static void TrackEvent(string category, string action)
        {
            LogHelper.UILogger.InfoFormat("Analytics event (not sent): {0} / {1}", category, action);
        }

        public static void TrackPageView(Screens screen)
        {
            LogHelper.UILogger.InfoFormat("Analytics page view (not sent): {0}", screen);
        }
    }
}
