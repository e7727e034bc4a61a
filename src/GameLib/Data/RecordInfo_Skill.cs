/*
 * Skill counterpart of the item record: an immutable entry tying a record index, description,
 * category, subcategory and subcategory index to a skill index and a Reinforce value, all fixed by
 * the constructor.
 */
using Packet.Define;

namespace GameLib.Data
{
	public class RecordInfo_Skill
	{
		public RecordInfo_Skill(int recordIndex, string des, eSkillRecordCategory category, eSkillRecordSubCategory subCategory, int subCategoryIndex, int skillIndex, int reinforce)
		{
			Record_Index = recordIndex;
			Des = des;
			Category = category;
			Sub_Category = subCategory;
			Sub_Category_Index = subCategoryIndex;
			Skill_Index = skillIndex;
			Reinforce = reinforce;
		}
		
		public int Record_Index{ get; private set; }
		public string Des{ get; private set; }
		public eSkillRecordCategory Category{ get; private set; }
		public eSkillRecordSubCategory Sub_Category{ get; private set; }
		public int Sub_Category_Index{ get; private set; }
		public int Skill_Index{ get; private set; }
		public int Reinforce{ get; private set; }
	}	
}
