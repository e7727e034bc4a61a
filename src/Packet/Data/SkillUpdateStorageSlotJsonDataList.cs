/*
 * A list of SkillUpdateStorageSlotJsonData that starts empty and is cleared by Initialize.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class SkillUpdateStorageSlotJsonDataList : List<SkillUpdateStorageSlotJsonData>
	{
		public SkillUpdateStorageSlotJsonDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
