/*
 * Parses guild match result rows into records grouped by Result_Index through a multi-key loader,
 * and returns a whole group for a WINDRAWLOSE status.
 */
using System.Collections.Generic;

namespace DORTATIA
{
	public class Txt_GuildMatchUp_D_ResultData
	{
		public int Result_Index;		
		public WINDRAWLOSE Result;		
		public string Reward_Icon;		
		public string Reward_Text;		
		public string Des;
	}

	public class Txt_GuildMatchUp_D_Result : CSVLoaderMultiKey<Txt_GuildMatchUp_D_ResultData>
	{

		public Txt_GuildMatchUp_D_Result() : base("Txt_GuildMatchUp_D_Result", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] _stat)
		{
			int index = 0;

			Txt_GuildMatchUp_D_ResultData txt_GuildMatchUp_D_ResultData = new Txt_GuildMatchUp_D_ResultData();
			
			txt_GuildMatchUp_D_ResultData.Result_Index	= int.Parse(_stat[index++]);
			
			txt_GuildMatchUp_D_ResultData.Result	= ParseEnum<WINDRAWLOSE>(_stat[index++]);
			
			txt_GuildMatchUp_D_ResultData.Reward_Icon	= _stat[index++];
			
			txt_GuildMatchUp_D_ResultData.Reward_Text	= ParseString(_stat[index++],true);
			
			txt_GuildMatchUp_D_ResultData.Des				= _stat[index++];
			
			_dictionary.Add(txt_GuildMatchUp_D_ResultData.Result_Index, txt_GuildMatchUp_D_ResultData);
		}
		
		/// <summary>
		/// Uses the status's numeric value as a Result_Index key, not the Result column; a status
		/// worth 2 returns the group stored under Result_Index 2. Returns the stored list itself
		/// when the key exists, otherwise a new empty list.
		/// </summary>
		public List<Txt_GuildMatchUp_D_ResultData> GetWinStatus(WINDRAWLOSE Status)
		{
			List<Txt_GuildMatchUp_D_ResultData> List = new List<Txt_GuildMatchUp_D_ResultData>();
			
			if (_dictionary.ContainsKey((int)Status))
				return _dictionary[(int)Status];
			
			return List;
		}
	}
}
