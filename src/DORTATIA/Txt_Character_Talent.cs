/*
 * Parses talent rows of index, name and description into records keyed by Talent_Index, reading
 * three columns in order.
 */
namespace DORTATIA
{
	public class Txt_Character_TalentData
	{
		public int Talent_Index;		
		public string Name;		
		public string Description;
	}

	public class Txt_Character_Talent : CSVLoader<Txt_Character_TalentData>
	{

		public Txt_Character_Talent() : base("Txt_Character_Talent", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] column_)
		{
			int index = 0;

			Txt_Character_TalentData Txt_Character_TalentData = new Txt_Character_TalentData();

			Txt_Character_TalentData.Talent_Index		= ParseInt(column_[index++]);
			
			Txt_Character_TalentData.Name				= ParseString(column_[index++]);
			
			Txt_Character_TalentData.Description		= ParseString(column_[index++]);			

			// Dictionary.Add throws ArgumentException if two rows share a Talent_Index.
			_dictionary.Add(Txt_Character_TalentData.Talent_Index, Txt_Character_TalentData);
		}
	}
}
