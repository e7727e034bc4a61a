/*
 * Defines a stored-skill record whose Initialize, run by the constructor, sets the defaults:
 * SlotId -1, Grade, Count and Level 1, every other number 0, and Locked false.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class SkillStorageXMLData
    {
        /// <summary>
        /// These are narrow types such as byte, short, ushort and uint, unlike the all-int
        /// SkillXMLData, so Grade and Level stay within 0 to 255.
        /// </summary>
        public int SlotId { get; set; }
        public uint SkillIndex { get; set; }
        public byte Grade { get; set; }
        public byte ReinforcementLevel { get; set; }
        public short Count { get; set; }
        public ushort ReinforcementRewardRate { get; set; }
        public byte Level { get; set; }
        public int Exp { get; set; }
        public byte TranscendenceStep { get; set; }
        public bool Locked { get; set; }

        public SkillStorageXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            SlotId = -1;
            SkillIndex = 0;
            Grade = 1;
            ReinforcementLevel = 0;
            Count = 1;
            ReinforcementRewardRate = 0;
            Level = 1;
            Exp = 0;
            TranscendenceStep = 0;
            Locked = false;
        }
    }

    public class SkillStorageXMLDataList : List<SkillStorageXMLData>
    {
    }
}
