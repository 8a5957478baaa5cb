/*
 * A static front for analytics. Fullscreen-shown and rewarded-shown events are passed on to the
 * trackers, while custom events are only written to the log under this class's tag.
 */
using Dalmevan.Sauce.Internal.Analytics.Trackers;

namespace Dalmevan.Sauce.Internal.Analytics
{
    public static class DalmevanAnalytics
    {
        private const string TAG = "DalmevanAnalytics";

        public static void OnFsShown()
        {
            DalmevanTrackers.TrackFsShown();
        }

        public static void OnRvShown()
        {
            DalmevanTrackers.TrackRvShown();
        }

        public static void TrackCustomEvent(string eventName)
        {
            DalmevanLog.Log(TAG, "Custom event: " + eventName);
        }
    }
}
