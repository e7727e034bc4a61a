/*
 * Records one skill index, which Initialize resets to zero when the constructor calls it.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class SkillRecordXMLData
    {
        public Int32 SkillIndex { get; set; }


        public SkillRecordXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            SkillIndex = 0;
        }
    }
}
