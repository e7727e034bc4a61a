/*
 * Parses guild skill rows of index, name and description into records keyed by SkillIndex, reading
 * three columns in order.
 */
namespace DORTATIA
{
	public class Txt_GuildInfo_SkillInfoData
	{
		public int	SkillIndex;	
		public string	SkillName;	
		public string	SkillDes;
	}

	public class Txt_GuildInfo_Skill : CSVLoader<Txt_GuildInfo_SkillInfoData>
	{

		public Txt_GuildInfo_Skill() : base("Txt_GuildInfo_Skill", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] column_)
		{
		    int index = 0;

		    Txt_GuildInfo_SkillInfoData	txt_GuildInfo_SkillInfoData = new Txt_GuildInfo_SkillInfoData();

		    txt_GuildInfo_SkillInfoData.SkillIndex = ParseInt(column_[index++]);	

		    txt_GuildInfo_SkillInfoData.SkillName = ParseString(column_[index++]);

		    txt_GuildInfo_SkillInfoData.SkillDes = ParseString(column_[index++]);             
	
		    // Dictionary.Add throws ArgumentException on a repeated SkillIndex.
		    _dictionary.Add(txt_GuildInfo_SkillInfoData.SkillIndex, txt_GuildInfo_SkillInfoData);
		}
	}
}
