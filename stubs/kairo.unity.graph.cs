// Replacement of the maker's framework (kairo.unity.graph): easing for animations.
namespace kairo.unity.graph
{
    public static class Graph
    {
        /// <summary>
        /// Eases out from from to to over max frames. rate is the percent of the curve: 100 is the
        /// full curve, 0 a straight line.
        /// </summary>
        public static int Easing(int from, int to, int max, int frame, int rate)
        {
            double t = (double)frame / max;
            double curve = 1 - (1 - t) * (1 - t);
            return from + (int)((to - from) * (curve * rate + t * (100 - rate)) / 100);
        }
    }
}
