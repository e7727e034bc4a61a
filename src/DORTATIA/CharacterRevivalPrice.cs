/*
 * Loads revival prices, one row per death count keyed by DeathCount, and reports how many rows
 * were loaded.
 */
namespace DORTATIA
{
	//' ==================================================
	//' class : RevivalPriceInfoData
	//' date   : 2015.04.10
	//' 캐릭터 부활 가격 클래스
	//' ==================================================
	public class RevivalPriceInfoData
	{
        public int              DeathCount;             // 횟수

        public int              RevivalPrice;           // 부활 가격

        public string           Des;                    // 설명
	}

	//' ==================================================
	//' class : CharacterRevivalPrice
	//' date   : 2015.04.10
	//' 캐릭터 부활 가격 Loader
	//' ==================================================
	public class CharacterRevivalPrice : CSVLoader<RevivalPriceInfoData>
	{
		public CharacterRevivalPrice()
			: base("Character_RevivalPrice", "Data/BaseLoadInfo")
		{
		}

		#region override function
		public override void SetData (ref string[] _stat)
		{
			int idx = 0;
			
			RevivalPriceInfoData info = new RevivalPriceInfoData ();
			info.DeathCount 	= int.Parse ( _stat[idx++] );
			info.RevivalPrice 	= int.Parse ( _stat[idx++] );
			info.Des 			= _stat[idx++];
			
			// A repeated DeathCount makes Add throw, so each count has one price.
			_dictionary.Add (info.DeathCount, info);            
		}
		#endregion

		/// <summary>
		/// Returns the row count, which equals the highest DeathCount only if keys run from 1
		/// without gaps; with keys 1, 2 and 5 it returns 3.
		/// </summary>
		public int GetMaxCount()
		{
			return _dictionary.Count;
		}
	}
}
