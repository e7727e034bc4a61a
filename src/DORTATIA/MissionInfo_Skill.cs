/*
 * Loads skill mission rows, each a mission index and a quest index. Every row is stored keyed by
 * mission index and also passed to the DataManager singleton as a Skill-type mission entry.
 */
namespace DORTATIA
{
    public class MissionInfo_SkillData
    {
        public int MissionIndex;
        public int QuestIndex;
    }

    public class MissionInfo_Skill : CSVLoader<MissionInfo_SkillData>
    {
        public MissionInfo_Skill()
            : base("MissionInfo_Skill", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] columns_)
        {
            int idx = 0;

            MissionInfo_SkillData TempData = new MissionInfo_SkillData();

            TempData.MissionIndex = int.Parse(columns_[idx++]);
            TempData.QuestIndex = int.Parse(columns_[idx++]);

            _dictionary.Add(TempData.MissionIndex, TempData);

            // Runs once per row during loading, so a reload calls AddMissionData again for every
            // row.
            MakeMissionSkillTableData(TempData);
        }

        private void MakeMissionSkillTableData(MissionInfo_SkillData table_)
        {
            cMissionData data = new cMissionData();
            data.SetUp(Packet.DataType.eMissionType.Skill, table_.MissionIndex);

            MonoSingleton<DataManager, DontDestroyable>.inst.AddMissionData(data);
        }

        public int GetMaxCount()
        {
            return _dictionary.Count;
        }
    }
}
