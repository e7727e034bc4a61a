/*
 * Carries a skill's numbers as plain ints; Initialize, which the constructor also runs, sets Level
 * and Count to 1 and the rest to 0, matching SkillStorageXMLData's defaults for the same fields.
 */
namespace Packet.Data
{
    public class SkillXMLData
    {
        public int SkillIndex { get; set; }
        public int ReinforcementLevel { get; set; }
        public int Count { get; set; }
        public int ReinforcementRewardRate { get; set; }
        public int Level { get; set; }
        public int Exp { get; set; }
        public int TranscendenceStep { get; set; }

        public SkillXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            SkillIndex = 0;
            Level = 1;
            Count = 1;
            ReinforcementRewardRate = 0;
            TranscendenceStep = 0;
            Exp = 0;
            ReinforcementLevel = 0;
        }
    }
}
