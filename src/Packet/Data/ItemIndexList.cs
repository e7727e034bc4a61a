/*
 * A list of Int32 item index values whose Initialize empties it for reuse.
 */
using System;
using System.Collections.Generic;

namespace Packet.Data
{
    public class ItemIndexList : List<Int32>
    {
        public ItemIndexList() { Initialize(); }

        public void Initialize()
        {
            Clear();
        }
    }
}
