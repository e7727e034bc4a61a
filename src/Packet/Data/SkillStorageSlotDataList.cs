/*
 * A list of SkillStorageSlotData that can take in another list and print its slot ids.
 */
using System.Collections.Generic;
using System.Text;

namespace Packet.Data
{
	public class SkillStorageSlotDataList : List<SkillStorageSlotData>
	{
		public SkillStorageSlotDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}

		/// <summary>
		/// Appends the same object references in their order, with no duplicate check. Passing this
		/// same list throws InvalidOperationException, because the list changes while it is being
		/// enumerated.
		/// </summary>
		public void AddToSlotData(SkillStorageSlotDataList targetDataList)
		{
			foreach (var targetData in targetDataList)
			{
				Add(targetData);
			}
		}

		/// <summary>
		/// Two slots with ids 3 and -1 give "[SkillStorageSlotId: 3][SkillStorageSlotId: -1]"; an
		/// empty list gives an empty string.
		/// </summary>
		public string ToBriefDebugString()
		{
			var builder = new StringBuilder();

			foreach (var skillStorageDataSlot in this)
			{
				builder.AppendFormat("[SkillStorageSlotId: {0}]", skillStorageDataSlot.SkillStorageSlotId);
			}

			return builder.ToString();
		}
	}
}
