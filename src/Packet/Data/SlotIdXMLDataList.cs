/*
 * A list of slot id records; its constructor and Initialize both just empty it.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class SlotIdXMLDataList : System.Collections.Generic.List<SlotIdXMLData>
    {
        public SlotIdXMLDataList()
        {
            Initialize();
        }

        public void Initialize()
        {
            Clear();
        }
    }
}
