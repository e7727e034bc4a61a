/*
 * Pairs a mail index with a count, copied from a GoodsMailStruct whose Index field becomes
 * MailIndex.
 */
using Packet.Data;

namespace GameLib.Data
{
    public class GoodsMail
    {
        public GoodsMail(ref GoodsMailStruct rhs)
        {
            MailIndex = rhs.Index;
            Count = rhs.Count;
        }

        public int MailIndex { get; set; }
        public int Count { get; set; }
    }
}
