namespace namasapp
{
    /// <summary>
    /// Reads packed text: fields separated by commas, read in order from one static stream.
    /// </summary>
    public class StringUtilEx
    {
        private static string[] strStream_;

        private static int strStreamPos_;

        public static void SetStrStream(string dat)
        {
            strStream_ = dat.Split(',');
            strStreamPos_ = 0;
        }

        public static int GetStrStreamInt()
        {
            return int.Parse(GetStrStreamStr());
        }

        public static string GetStrStreamStr()
        {
            return strStream_[strStreamPos_++];
        }

        public static void CloseStrStream()
        {
            strStream_ = null;
        }
    }
}
