/*
 * Holds the display text for one skill, keyed by skill index with its grade and reinforce level,
 * plus illustration, icon, type name, name and description strings. All values are fixed at
 * construction.
 */
namespace GameLib.Data
{
    /// <summary>
    /// 스킬 정보를 담은 구조체
    /// </summary>
    public class TXT_SkillInfo
    {
        /// <summary>
        /// The illustImage parameter fills the IllustIMG property; every other value maps to the
        /// property with the matching name.
        /// </summary>
        public TXT_SkillInfo(int skillIndex, int grade, int reinforce, string illustImage, string icon, string typeName, string name, string description)
        {
            this.Skill_Index = skillIndex;
            this.Grade = grade;
            this.Reinforce = reinforce;
            this.IllustIMG = illustImage;
            this.Icon = icon;
            this.Type_Name = typeName;
            this.Name = name;
            this.Description = description;
        }

        public int Skill_Index { get; private set; }
        public int Grade { get; private set; }
        public int Reinforce { get; private set; }
        public string IllustIMG { get; private set; }
        public string Icon { get; private set; }
        public string Type_Name { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
    }
}
