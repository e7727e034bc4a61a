/*
 * Carries a slot change as SlotId, ReinforcementLevel and Count, which Initialize resets to -1, 0
 * and 1.
 */
namespace Packet.Data
{
	public class ItemUpdateStorageSlotJsonData
	{
		public ItemUpdateStorageSlotJsonData()
		{
			Initialize();
		}

		public int SlotId { get; set; }
		public int ReinforcementLevel { get; set; }
		public int Count { get; set; }

		public void Initialize()
		{
			SlotId = -1;
			ReinforcementLevel = 0;
			Count = 1;
		}
	}
}
