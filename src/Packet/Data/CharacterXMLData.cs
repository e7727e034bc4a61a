/*
 * One character's saved state: serial, index, costume, level, experience, talent points, grade,
 * talent reset count and a stage clear list. The constructor creates the stage clear list first
 * and then calls Initialize, which resets that list in place.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class CharacterXMLData
    {
        public Int64 CharacterSN { get; set; }
        public int CharacterIndex { get; set; }
        public int CostumeIndex { get; set; }
        public sbyte CharacterLevel { get; set; }
        public Int32 CharacterExp { get; set; }
        public Int32 TalentPoint { get; set; }
        public sbyte CharacterGrade { get; set; }
        public int TalentResetCount { get; set; }
        public StageClearOpenXMLDataList StageClearOpenDataList { get; set; }
        public Int32 TalentPointGuildMatchUp { get; set; }


        public CharacterXMLData()
        {
            StageClearOpenDataList = new StageClearOpenXMLDataList();
            
            Initialize();
        }

        public void Initialize()
        {
            CharacterSN = 0;
            CharacterIndex = 0;
            CostumeIndex = 0;
            // Level starts at 1 and grade at -1, while the other numbers start at zero.
            CharacterLevel = 1;
            CharacterExp = 0;
            TalentPoint = 0;
            TalentPointGuildMatchUp = 0;
            CharacterGrade = -1;
            TalentResetCount = 0;
            StageClearOpenDataList.Initialize();
        }
    }
}
