/*
 * Parses two-column rows into Txt_CostumeInfoData records keyed by index, storing the name exactly
 * as read.
 */
namespace DORTATIA
{
	public class Txt_CostumeInfoData
	{
		public int index;
		public string Name;
	}

	public class Txt_CostumeInfo : CSVLoader<Txt_CostumeInfoData>
	{

		public Txt_CostumeInfo() : base("Txt_CostumeInfo", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] column_)
		{
			int index = 0;

			Txt_CostumeInfoData Txt_CostumeInfoData = new Txt_CostumeInfoData();

			// int.Parse throws FormatException on an empty or non-numeric index cell.
			Txt_CostumeInfoData.index					= int.Parse(column_[index++]);

			Txt_CostumeInfoData.Name					= column_[index++];		

			_dictionary.Add(Txt_CostumeInfoData.index, Txt_CostumeInfoData);
		}
	}
}
