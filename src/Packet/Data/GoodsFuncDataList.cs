/*
 * A list of GoodsFuncData whose Initialize empties it so the same instance can be reused.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class GoodsFuncDataList : List<GoodsFuncData>
    {
        public GoodsFuncDataList() { Initialize(); }

        public void Initialize()
        {
            Clear();
        }
    }
}
