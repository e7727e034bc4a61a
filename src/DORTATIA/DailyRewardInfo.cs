/*
 * Shares one row parser among five daily reward tables. Each subclass only passes its own file
 * name, so all five read the same column layout from the same base path and store rows by
 * DailyReward_Index.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
	//' ==================================================
	//' class : DailyRewardData
	//' date   : 2015.03.30
	//' 일일보상 정보 클래스
	//' ==================================================
	public class DailyRewardData
	{
		public int				DailyReward_Index;					//인덱스

		public string			DailyReward_Icon;					//리워드 아이콘
		
		public string			DailyReward_Des;					//리워드 설명
		
		public int				DailyReward_Mail_Index;				//메일인덱스
	}

	//' ==================================================
	//' class : DailyRewardInfo_Abstract
	//' date   : 2015.03.30
	//' 일일보상 정보 Loader
	//' ==================================================
	public abstract class DailyRewardInfo_Abstract : CSVLoader<DailyRewardData>
	{
		/// <summary>
		/// fileName picks the table, while the base path is fixed for every subclass.
		/// </summary>
		public DailyRewardInfo_Abstract(string fileName)
			: base(fileName, "Data/BaseLoadInfo")
		{
			
		}
		
		#region override function
		public override void SetData (ref string[] _stat)
		{
			int idx = 0;
			
			DailyRewardData info = new DailyRewardData ();
			info.DailyReward_Index					= ParseInt(_stat[idx++]); //인덱스
			// The second column is skipped, so the icon comes from the third column and the mail
			// index from the fifth.
			idx ++;
			info.DailyReward_Icon					= ParseString(_stat[idx++], false);
			info.DailyReward_Des					= ParseString(_stat[idx++], true);
			info.DailyReward_Mail_Index				= ParseInt(_stat[idx++]);
			
			_dictionary.Add (info.DailyReward_Index, info);
		}
		#endregion
	}


    /// <summary>
    /// Each of these subclasses differs only by its table name, so a change to SetData above
    /// affects all five tables at once.
    /// </summary>
    public class DailyRewardInfo_Normal : DailyRewardInfo_Abstract
    {
		public DailyRewardInfo_Normal()
		: base("DailyRewardInfo_Normal")
		{

		}
	}

    public class DailyRewardInfo_New : DailyRewardInfo_Abstract
	{
		public DailyRewardInfo_New()
		: base("DailyRewardInfo_New")
		{
			
		}
	}

    public class DailyRewardInfo_Return : DailyRewardInfo_Abstract
	{
		public DailyRewardInfo_Return()
		: base("DailyRewardInfo_Return")
		{
			
		}
	}

    public class DailyRewardInfo_Accrue : DailyRewardInfo_Abstract
	{
		public DailyRewardInfo_Accrue()
		: base("DailyRewardInfo_Accrue")
		{
			
		}
	}

    public class DailyRewardInfo_Continuity : DailyRewardInfo_Abstract
	{
		public DailyRewardInfo_Continuity()
		: base("DailyRewardInfo_Continuity")
		{
			
		}
	}

}
