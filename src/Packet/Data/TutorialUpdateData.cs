/*
 * Describes one tutorial update: its index, update type, skill index, Reinforce byte and skill
 * storage slot id. Initialize, run by the constructor, sets UpdateType to Max and the rest to
 * zero.
 */
using Packet.DataType;

namespace Packet.Data
{
	public class TutorialUpdateData
	{
		public TutorialUpdateData()
		{
			Initialize();
		}

		public int TutorialIndex { get; set; }
		public eTutorialUpdateType UpdateType { get; set; }
		public int SkillIndex { get; set; }
		public byte Reinforce { get; set; }
		public int SkillStorageSlotId { get; set; }

		public void Initialize()
		{
			TutorialIndex = 0;
			UpdateType = eTutorialUpdateType.Max;
			SkillIndex = 0;
			Reinforce = 0;
			SkillStorageSlotId = 0;
		}
	}
}
