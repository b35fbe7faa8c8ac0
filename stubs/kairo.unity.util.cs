// Replacement of the maker's framework (kairo.unity.util): ints on the save streams.
namespace kairo.unity.util
{
    using java.io;

    public static class StreamUtil
    {
        /// <summary>
        /// 4 bytes, high byte first.
        /// </summary>
        public static void WriteInt(OutputStream var_out, int value)
        {
            for (int shift = 24; shift >= 0; shift -= 8)
            {
                var_out.Write((value >> shift) & 0xFF);
            }
        }

        public static int ReadInt(InputStream var_in)
        {
            int value = 0;
            for (int i = 0; i < 4; i++)
            {
                value = (value << 8) | var_in.Read();
            }
            return value;
        }
    }
}
