/*
 * Captures a character's serial, level, grade, index, costume, experience and two talent point
 * totals, regular and match-up. Initialize zeroes every number, including the level, and sets the
 * grade to its Max member.
 */
using Packet.DataType;

namespace Packet.Data
{
    public class CharacterSnapshotData
    {
        public CharacterSnapshotData()
        {
            Initialize();
        }

        public long CharacterSN { get; set; }
        public int CharacterLevel { get; set; }
        public eCharacterGrade CharacterGrade { get; set; }
        public int CharacterIndex { get; set; }
        public int CostumeIndex { get; set; }
        public int TalentPoint { get; set; }
        public int TalentPointMatchUp { get; set; }
        public int Exp { get; set; }

        public void Initialize()
        {
            CharacterSN = 0;
            CharacterLevel = 0;
            CharacterGrade = eCharacterGrade.Max;
            CharacterIndex = 0;
            CostumeIndex = 0;
            TalentPoint = 0;
            TalentPointMatchUp = 0;
            Exp = 0;
        }
    }
}
