/*
 * Shared record fields: an id, a tag and a flag bitmask that Check tests.
 */
namespace data
{

    using namasapp;

    public class BaseData
    {

        public int id_;
        public string tag_;
        public int flag_;

        public bool Check(int bit)
        {
            return (flag_ & bit) != 0;
        }
    }
}
