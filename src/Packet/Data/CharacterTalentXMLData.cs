/*
 * One talent entry made of a signed-byte type and an index, both reset to zero by Initialize,
 * which the constructor calls.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class CharacterTalentXMLData
    {
        public sbyte TalentType { get; set; }
        public Int32 TalentIndex { get; set; }


        public CharacterTalentXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            TalentType = 0;
            TalentIndex = 0;
        }
    }
}
