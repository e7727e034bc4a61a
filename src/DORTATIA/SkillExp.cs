/*
 * Loads the skill experience table into SkillExpInfoData rows keyed by level, each giving the XP
 * for that level and the running total.
 */
namespace DORTATIA
{
    /// @ 스킬 경험치정보
    public class SkillExpInfoData
    {
        public int Level;    /// @ 레벨
        public int Need_XP; /// @ 필요 경험치
        public int Cumulative_XP; /// @ 누적 경험치
    }

    public class SkillExp : CSVLoader<SkillExpInfoData>
    {
        public SkillExp() : base("SkillEXP", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int nIndex = 0;
            SkillExpInfoData data = new SkillExpInfoData();
            // Columns run level, needed XP, cumulative XP; int.Parse rejects empty or non-numeric
            // cells.
            data.Level = int.Parse(_stat[nIndex++]);
            data.Need_XP = int.Parse(_stat[nIndex++]);
            data.Cumulative_XP = int.Parse(_stat[nIndex++]);
            _dictionary.Add(data.Level, data);
        }
    }


}
