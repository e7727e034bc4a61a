/*
 * Holds one random box row with a public setter on each property, so the values can be filled in
 * after the default constructor sets zeros and a non-null empty Des.
 */
using Packet;

namespace GameLib.Data
{
    public class Skill_RandomBoxInfo
    {
        public Skill_RandomBoxInfo()
        {
            this.Skill_RandomBox_Index = 0;
            this.Des = string.Empty;
            this.Create_Rate = 0;
            this.Skill_RandomBoxList_Index = 0;
        }

        public int Skill_RandomBox_Index { get; set; }

        public string Des { get; set; }

        public int Create_Rate { get; set; }

        public int Skill_RandomBoxList_Index { get; set; }

    }
}
