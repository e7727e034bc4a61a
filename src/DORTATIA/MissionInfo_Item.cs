/*
 * Loads item mission rows, each a mission index and a quest index. Every row is stored keyed by
 * mission index and also passed to the DataManager singleton as an Item-type mission entry.
 */
namespace DORTATIA
{
    public class MissionInfo_ItemData
    {
        public int MissionIndex;
        public int QuestIndex;
    }

    public class MissionInfo_Item : CSVLoader<MissionInfo_ItemData>
    {
        public MissionInfo_Item()
            : base("MissionInfo_Item", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] columns_)
        {
            int idx = 0;

            MissionInfo_ItemData TempData = new MissionInfo_ItemData();

            TempData.MissionIndex = int.Parse(columns_[idx++]);
            TempData.QuestIndex = int.Parse(columns_[idx++]);

            _dictionary.Add(TempData.MissionIndex, TempData);

            // Runs once per row during loading, so a reload calls AddMissionData again for every
            // row.
            MakeMissionItemTableData(TempData);
        }

        private void MakeMissionItemTableData(MissionInfo_ItemData table_)
        {
            cMissionData data = new cMissionData();
            data.SetUp(Packet.DataType.eMissionType.Item, table_.MissionIndex);

            MonoSingleton<DataManager, DontDestroyable>.inst.AddMissionData(data);
        }

        public int GetMaxCount()
        {
            return _dictionary.Count;
        }
    }
}
