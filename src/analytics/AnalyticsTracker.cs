/*
 * Builds a page path by joining the given segments with "/" and passes it, with a flag and a
 * property id, to the platform analytics tracker.
 */
namespace analytics
{
    public class AnalyticsTracker
    {
        //PROPERTY IDを入れてください
        private const string PROPERTY_ID = "YOUR_PROPERTY_ID";

		public AnalyticsTracker ()
		{
		}

        public static void TrackPageView(bool packageName, params string[] p)
        {
            TrackPageViewId(packageName, PROPERTY_ID, p);
        }

        public static void TrackPageViewId(bool packageName, string id, params string[] p)
        {
            string v = string.Empty;
            // Segments "menu" and "shop" give "menu/shop", with a separator only between segments;
            // no segments leaves the path empty.
            for (int i = 0; i < p.Length; i++)
            {
                if (i != 0)
                {
                    v += "/";
                }
                v += p[i];
            }
            kairo.unity.analytics.AnalyticsTracker.TrackPageView(packageName, id, v);
        }

        public static void DispatchPageView()
        {
        }
    }
}
