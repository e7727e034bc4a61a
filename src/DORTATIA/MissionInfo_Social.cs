/*
 * Loads social mission rows, each a mission index and a quest index. Every row is stored keyed by
 * mission index and also passed to the DataManager singleton as a Social-type mission entry.
 */
namespace DORTATIA
{
    public class MissionInfo_SocialData
    {
        public int MissionIndex;
        public int QuestIndex;
    }

    public class MissionInfo_Social : CSVLoader<MissionInfo_SocialData>
    {
        public MissionInfo_Social()
            : base("MissionInfo_Social", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] columns_)
        {
            int idx = 0;

            MissionInfo_SocialData TempData = new MissionInfo_SocialData();

            TempData.MissionIndex = int.Parse(columns_[idx++]);
            TempData.QuestIndex = int.Parse(columns_[idx++]);

            _dictionary.Add(TempData.MissionIndex, TempData);

            // Runs once per row during loading, so loading the table twice calls AddMissionData
            // twice for every row.
            MakeMissionSocialTableData(TempData);
        }

        private void MakeMissionSocialTableData(MissionInfo_SocialData table_)
        {
            cMissionData data = new cMissionData();
            data.SetUp(Packet.DataType.eMissionType.Social, table_.MissionIndex);

            MonoSingleton<DataManager, DontDestroyable>.inst.AddMissionData(data);
        }

        public int GetMaxCount()
        {
            return _dictionary.Count;
        }
    }
}
