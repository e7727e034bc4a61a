/*
 * Immutable crafting entry relating a material skill index and count and a craft price to a
 * created skill index and count, copied from a SkillCraftInfoParam whose unseparated names map to
 * the underscored properties.
 */
using Packet.Define;

namespace GameLib.Data
{
	public class SkillCraftInfo
	{
		public SkillCraftInfo(SkillCraftInfoParam skillCraftInfoParam)
		{
			Material_Skill_Index = skillCraftInfoParam.MaterialSkillIndex;
			Material_Count = skillCraftInfoParam.MaterialCount;
			Craft_Price = skillCraftInfoParam.CraftPrice;
			Create_Skill_Index = skillCraftInfoParam.CreateSkillIndex;
			Create_Count = skillCraftInfoParam.CreateCount;
			Des = skillCraftInfoParam.Des;
		}
		
		public int Material_Skill_Index{ get; private set; }
		public int Material_Count{ get; private set; }
		public int Craft_Price{ get; private set; }
		public int Create_Skill_Index{ get; private set; }
		public int Create_Count{ get; private set; }
		public string Des{ get; private set; }
	}
}
