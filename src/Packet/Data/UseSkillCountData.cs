/*
 * Holds a UseCount for one skill in one stage, by use type. Initialize, called from the
 * constructor, sets SkillUseType to Max and the numbers to zero.
 */
using Packet.DataType;
using Packet.Define;

namespace Packet.Data
{
	public class UseSkillCountData
	{
		public UseSkillCountData()
		{
			Initialize();
		}

		public int StageIndex { get; set; }
		public eSkillUseType SkillUseType { get; set; }
		public int SkillIndex { get; set; }
		public int UseCount { get; set; }

		public void Initialize()
		{
			StageIndex = 0;
			SkillUseType = eSkillUseType.Max;
			SkillIndex = 0;
			UseCount = 0;
		}
	}
}
