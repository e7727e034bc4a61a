/*
 * Holds one skill-storage slot: a slot id, an update type and a nested skill record; Initialize
 * resets all three in place and keeps the same nested instance.
 */
namespace Packet.Data
{
    public class SkillStorageSlotXMLData
    {
        public Packet.DataType.eSlotUpdateType SlotUpdateType { get; set; }
        public int SkillStorageSlotId { get; set; }
        public SkillXMLData SkillXMLData { get; set; }

        public SkillStorageSlotXMLData()
        {
            // Must come before Initialize, which calls SkillXMLData.Initialize and would hit a
            // null reference without it.
            SkillXMLData = new SkillXMLData();
            Initialize();
        }

        public void Initialize()
        {
            SlotUpdateType = Packet.DataType.eSlotUpdateType.Max;
            SkillStorageSlotId = -1;
            SkillXMLData.Initialize();
        }
    }

    public class SkillStorageSlotXMLDataList : System.Collections.Generic.List<SkillStorageSlotXMLData>
    {
        public SkillStorageSlotXMLDataList()
        {
            Initialize();
        }

        public void Initialize()
        {
            Clear();
        }
    }
}
