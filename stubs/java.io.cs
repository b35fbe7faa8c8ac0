// Replacement of the maker's Java-style layer (java.io): byte streams for the saving code, kept in
// memory.
namespace java.io
{
    using System.IO;

    public abstract class OutputStream
    {
        public abstract void Write(int b);
    }

    public abstract class InputStream
    {
        /// <summary>
        /// The next byte, or -1 at the end.
        /// </summary>
        public abstract int Read();
    }

    public class ByteArrayOutputStream : OutputStream
    {
        private readonly MemoryStream buf_ = new MemoryStream();

        public override void Write(int b)
        {
            buf_.WriteByte((byte)b);
        }

        public byte[] ToByteArray()
        {
            return buf_.ToArray();
        }
    }

    public class ByteArrayInputStream : InputStream
    {
        private readonly MemoryStream buf_;

        public ByteArrayInputStream(byte[] buf)
        {
            buf_ = new MemoryStream(buf);
        }

        public override int Read()
        {
            return buf_.ReadByte();
        }
    }
}
