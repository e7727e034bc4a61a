/*
 * Holds a character serial number plus item and skill deck ids. The constructor calls Initialize,
 * which leaves all three at zero.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class AppearanceXMLData
    {
        public Int64 AppearanceCharacterSN { get; set; }
        public Byte AppearanceItemDeckId { get; set; }
        public Byte AppearanceSkillDeckId { get; set; }


        public AppearanceXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            AppearanceCharacterSN = 0;
            AppearanceItemDeckId = 0;
            AppearanceSkillDeckId = 0;
        }
    }
}
