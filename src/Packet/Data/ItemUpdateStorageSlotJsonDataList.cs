/*
 * A list of ItemUpdateStorageSlotJsonData that starts empty and is cleared by Initialize.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class ItemUpdateStorageSlotJsonDataList : List<ItemUpdateStorageSlotJsonData>
	{
		public ItemUpdateStorageSlotJsonDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
