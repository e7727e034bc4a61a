/*
 * A list of BuyLimitData entries that is emptied on construction and again whenever Initialize is
 * called.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class BuyLimitInfo : List<BuyLimitData>
    {
        public BuyLimitInfo()
        {
            Initialize();
        }

        public void Initialize()
        {
            Clear();
        }
    }
}
