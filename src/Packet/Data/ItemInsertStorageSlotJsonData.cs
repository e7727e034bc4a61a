/*
 * Holds one item for a storage slot, with its stats and a sub-option list. Initialize resets
 * SlotId to -1, Count to 1, the other numbers to zero and empties the list.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class ItemInsertStorageSlotJsonData
	{
		public ItemInsertStorageSlotJsonData()
		{
			// SubOption is created before Initialize because Initialize calls SubOption.Clear and
			// would throw on a null list.
			SubOption = new List<ItemSubOptionJsonData>();

			Initialize();
		}

		public int SlotId { get; set; }
		public int Index { get; set; }
		public int ReinforcementLevel { get; set; }
		public int ReinforcementExp { get; set; }
		public int Count { get; set; }
		public int WeaponAttackPoint { get; set; }
		public int DefencePoint { get; set; }
		public int HealthPoint { get; set; }

		public List<ItemSubOptionJsonData> SubOption { get; set; }

		public void Initialize()
		{
			SlotId = -1;
			Index = 0;
			ReinforcementLevel = 0;
			ReinforcementExp = 0;
			Count = 1;
			WeaponAttackPoint = 0;
			DefencePoint = 0;
			HealthPoint = 0;
			SubOption.Clear();
		}
	}
}
