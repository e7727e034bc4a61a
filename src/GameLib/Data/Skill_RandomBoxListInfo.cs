/*
 * Holds one random box list entry: a list index, a rate, the skill index it creates, and a minimum
 * and maximum count.
 */
namespace GameLib.Data
{
    public class Skill_RandomBoxListInfo
    {
        /// <summary>
        /// Starts every number at zero and Des at an empty string, so no property is null before it
        /// is set.
        /// </summary>
        public Skill_RandomBoxListInfo()
        {
            this.Skill_RandomBoxList_Index = 0;
            this.Des = string.Empty;
            this.Create_Rate = 0;
            this.Create_Skill_Index = 0;
            this.Create_Skill_Count_Min = 0;
            this.Create_Skill_Count_Max = 0;
        }
        public int Skill_RandomBoxList_Index { get; set; }

        public string Des { get; set; }

        public int Create_Rate { get; set; }

        public int Create_Skill_Index { get; set; }

        public int Create_Skill_Count_Min { get; set; }

        public int Create_Skill_Count_Max { get; set; }
    }
}
