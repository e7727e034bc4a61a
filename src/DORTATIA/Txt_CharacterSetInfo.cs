/*
 * Parses four-column character text rows into records keyed by Character_Index. Only the
 * description is parsed with the extra true flag.
 */
namespace DORTATIA
{
	public class Txt_CharacterSetInfoData
	{
		public int	Character_Index;
		public string	Character_Name;
		public string	Character_Nick;
		public string	Character_Des;
	}

	public class Txt_CharacterSetInfo : CSVLoader<Txt_CharacterSetInfoData>
	{

		public Txt_CharacterSetInfo() : base("Txt_CharacterSetInfo", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] column_)
		{
			int index = 0;

			Txt_CharacterSetInfoData Txt_CharacterSetInfoData = new Txt_CharacterSetInfoData();

			Txt_CharacterSetInfoData.Character_Index		= ParseInt(column_[index++]);
			
			Txt_CharacterSetInfoData.Character_Name			= ParseString(column_[index++]);
			
			Txt_CharacterSetInfoData.Character_Nick			= ParseString(column_[index++]);
			
			Txt_CharacterSetInfoData.Character_Des				= ParseString(column_[index++],true);

			// A repeated Character_Index makes Dictionary.Add throw ArgumentException, so each
			// character may appear only once.
			_dictionary.Add(Txt_CharacterSetInfoData.Character_Index, Txt_CharacterSetInfoData);
		}
	}
}
