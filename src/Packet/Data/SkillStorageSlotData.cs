/*
 * Pairs a slot update type and a slot id with a SkillData.
 */
using Packet.DataType;

namespace Packet.Data
{
	public class SkillStorageSlotData
	{
		public SkillStorageSlotData()
		{
			// SkillData is created first because Initialize calls SkillData.Initialize, which
			// would throw on null.
			SkillData = new SkillData();

			Initialize();
		}

		public eSlotUpdateType SlotUpdateType { get; set; }
		public int SkillStorageSlotId { get; set; }
		public SkillData SkillData { get; set; }

		public void Initialize()
		{
			SlotUpdateType = eSlotUpdateType.Max;
			SkillStorageSlotId = -1;
			SkillData.Initialize();
		}
	}
}
