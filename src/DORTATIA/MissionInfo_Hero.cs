/*
 * Loads hero mission rows, each a mission index and a quest index. Every row is stored keyed by
 * mission index and also registered with the DataManager singleton as a Hero-type mission entry.
 */
namespace DORTATIA
{
    public class MissionInfo_HeroData
    {
        public int MissionIndex;
        public int QuestIndex;
    }

    public class MissionInfo_Hero : CSVLoader<MissionInfo_HeroData>
    {

        public MissionInfo_Hero()
            : base("MissionInfo_Hero", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] columns_)
        {
            int idx = 0;

            MissionInfo_HeroData TempData = new MissionInfo_HeroData();

            TempData.MissionIndex = int.Parse(columns_[idx++]);
            TempData.QuestIndex = int.Parse(columns_[idx++]);

            _dictionary.Add(TempData.MissionIndex, TempData);

            // Registration happens inside SetData, so loading the table again calls AddMissionData
            // again for every row.
            MakeMissionHeroTableData(TempData);
        }

        private void MakeMissionHeroTableData(MissionInfo_HeroData table_)
        {
            cMissionData data = new cMissionData();
            data.SetUp(Packet.DataType.eMissionType.Hero, table_.MissionIndex);

            MonoSingleton<DataManager, DontDestroyable>.inst.AddMissionData(data);
        }

        public int GetMaxCount()
        {
            return _dictionary.Count;
        }
    }
}
