// Stand-in for the analytics service (kairo.unity.analytics): keeps the last page view and logs it.
namespace kairo.unity.analytics
{
    using UnityEngine;

    public static class AnalyticsTracker
    {
        public static bool lastPackageName_;

        public static string lastId_;

        public static string lastPath_;

        public static void TrackPageView(bool packageName, string id, string path)
        {
            lastPackageName_ = packageName;
            lastId_ = id;
            lastPath_ = path;
            Debug.Log("TrackPageView " + id + " " + path);
        }
    }
}
