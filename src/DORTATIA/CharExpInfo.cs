/*
 * Loads the experience table keyed by Level and answers how much experience a given level needs.
 */
namespace DORTATIA
{
	//' ==================================================
	//' class : CharExpInfoData
	//' date   : 2015-04-10
	//' 캐릭터 경험치 정보 클래스
	//' ==================================================
	public class CharExpInfoData
	{
		public int				Level;			//캐릭터 레벨
		public int				Need_XP;		//레벨 업에 필요한 경험치
		public long				Cumulative_XP;	//누적 경험치
	}

	//' ==================================================
	//' class : CharExp
	//' date   : 2015-04-10
	//' 캐릭터 경험치 정보 Loader
	//' ==================================================
	public class CharExp : CSVLoader<CharExpInfoData>
	{
		public CharExp()
			: base("CharExp", "Data/BaseLoadInfo")
		{
		}

		#region override function
		public override void SetData (ref string[] _stat)
		{
			int idx = 0;
			
			CharExpInfoData info = new CharExpInfoData ();
			info.Level			= int.Parse ( _stat[idx++] );
			info.Need_XP		= int.Parse ( _stat[idx++] );
			info.Cumulative_XP	= long.Parse ( _stat[idx++] );
			
			// Level is the key, so two rows with the same level make Add throw.
			_dictionary.Add (info.Level, info);            
		}
		#endregion
		
		/// <summary>
		/// Returns Need_XP for the level, or 0 when no row exists. A caller cannot tell a missing
		/// level from one that needs 0; asking for a level past the table's last row gives 0.
		/// </summary>
		public int GetCharExpforLevel( int level )
		{
			CharExpInfoData data_temp;
			
			if( _dictionary.TryGetValue( level, out data_temp ) )
			{
				return data_temp.Need_XP;
			}
			
			return 0;
		}
	}
}
