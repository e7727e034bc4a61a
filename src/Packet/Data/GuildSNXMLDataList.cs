/*
 * List of GuildSNXMLData whose Initialize clears it. The constructor calls Initialize, so a new
 * list starts empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GuildSNXMLDataList : List<GuildSNXMLData>
    {


        public GuildSNXMLDataList()
        {
            Initialize();
        }

        public void Initialize()
        {
            this.Clear();
        }
    }
}
