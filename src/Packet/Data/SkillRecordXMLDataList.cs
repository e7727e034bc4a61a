/*
 * List of SkillRecordXMLData whose Initialize clears it. The constructor calls Initialize, so
 * every new list is empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class SkillRecordXMLDataList : List<SkillRecordXMLData>
    {


        public SkillRecordXMLDataList()
        {
            Initialize();
        }

        public void Initialize()
        {
            this.Clear();
        }
    }
}
