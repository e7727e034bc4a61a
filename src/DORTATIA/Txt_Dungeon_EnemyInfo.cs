/*
 * Parses enemy display rows of index, level and name into records keyed by Index.
 */
namespace DORTATIA
{
	public class Txt_Dungeon_EnemyInfoData
	{
		public int Index;
		public int Character_Level;
		public string Character_Name;

	}

	public class Txt_Dungeon_EnemyInfo : CSVLoader<Txt_Dungeon_EnemyInfoData>
	{

		public Txt_Dungeon_EnemyInfo() : base("Txt_Dungeon_EnemyInfo", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] fields_)
		{
			int index = 0;

			Txt_Dungeon_EnemyInfoData txt_Dungeon_EnemyInfoData = new Txt_Dungeon_EnemyInfoData();
			
			txt_Dungeon_EnemyInfoData.Index					= ParseInt(fields_[index++]);				
			txt_Dungeon_EnemyInfoData.Character_Level		= ParseInt(fields_[index++]);		
			txt_Dungeon_EnemyInfoData.Character_Name		= ParseString(fields_[index++]);
			// A repeated Index makes Dictionary.Add throw ArgumentException, so each enemy row
			// needs its own key.
			_dictionary.Add(txt_Dungeon_EnemyInfoData.Index, txt_Dungeon_EnemyInfoData);
		}
	}
}
