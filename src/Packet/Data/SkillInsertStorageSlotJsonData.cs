/*
 * Describes one skill for a storage slot. Initialize, run by the constructor, sets SlotId to -1,
 * Level and Count to 1, and every other number, Index included, to zero.
 */
namespace Packet.Data
{
	public class SkillInsertStorageSlotJsonData
	{
		public SkillInsertStorageSlotJsonData()
		{
			Initialize();
		}

		public int SlotId { get; set; }
		public int Index { get; set; }
		public int ReinforcementLevel { get; set; }
		public int Count { get; set; }
		public int ReinforcementRewardRate { get; set; }
		public int Level { get; set; }
		public int Exp { get; set; }
		public int TranscendenceStep { get; set; }

		public void Initialize()
		{
			SlotId = -1;
			Index = 0;
			Level = 1;
			Count = 1;
			ReinforcementRewardRate = 0;
			TranscendenceStep = 0;
			Exp = 0;
			ReinforcementLevel = 0;
		}
	}
}
