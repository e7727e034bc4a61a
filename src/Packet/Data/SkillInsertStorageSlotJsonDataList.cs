/*
 * A list of SkillInsertStorageSlotJsonData that starts empty and is cleared by Initialize.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class SkillInsertStorageSlotJsonDataList : List<SkillInsertStorageSlotJsonData>
	{
		public SkillInsertStorageSlotJsonDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
