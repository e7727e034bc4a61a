/*
 * A list of ItemInsertStorageSlotJsonData that starts empty and is cleared by Initialize.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class ItemInsertStorageSlotJsonDataList : List<ItemInsertStorageSlotJsonData>
	{
		public ItemInsertStorageSlotJsonDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
