/*
 * List of GoodsFuncXMLData whose Initialize empties it. The constructor calls Initialize, so a new
 * list starts empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class GoodsFuncXMLDataList : List<GoodsFuncXMLData>
    {


        public GoodsFuncXMLDataList()
        {
            Initialize();
        }

        public void Initialize()
        {
            this.Clear();
        }
    }
}
