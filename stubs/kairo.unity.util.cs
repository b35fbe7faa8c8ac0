// Replacement of the maker's framework (kairo.unity.util): ints on the save streams, and a frame counter.
namespace kairo.unity.util
{
    using java.io;

    public static class StreamUtil
    {
        /// <summary>
        /// 4 bytes, high byte first.
        /// </summary>
        public static void WriteInt(OutputStream output, int value)
        {
            for (int shift = 24; shift >= 0; shift -= 8)
            {
                output.Write((value >> shift) & 0xFF);
            }
        }

        public static int ReadInt(InputStream input)
        {
            int value = 0;
            for (int i = 0; i < 4; i++)
            {
                value = (value << 8) | input.Read();
            }
            return value;
        }
    }

    /// <summary>
    /// Counts frames: every interval frames the flag flips and one pass is counted.
    /// </summary>
    public class Counter
    {
        private readonly int interval_;

        private int count_;

        private int passCount_;

        private bool flag_;

        public Counter(int interval)
        {
            interval_ = interval;
        }

        public void SetFlag(bool flag)
        {
            flag_ = flag;
        }

        public void BlinkCount()
        {
            if (++count_ < interval_)
            {
                return;
            }
            count_ = 0;
            flag_ = !flag_;
            passCount_++;
        }

        public int GetBlinkPassCount()
        {
            return passCount_;
        }
    }
}
