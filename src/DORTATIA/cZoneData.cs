/*
 * Wraps adventure-mode zone data. Setup takes a zone table row and the player's stage packets,
 * builds one stage object per stage index listed in the row, and loads the zone's text row. The
 * properties read names and indexes from those stored rows, and FindStageData looks up a built
 * stage by index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DORTATIA
{
	#region ZoneData
	/// <summary>
	/// Zone data.
	/// </summary>
	[System.Serializable]
	public class cZoneData
	{
		public cZoneData(){}
	}
	#endregion

	#region Adventure
	[System.Serializable]
	public class cAdventureZoneData : cZoneData
	{
		[SerializeField] eAdventureZoneType _adventureZoneType;
		[SerializeField] ZoneInfoData_Adventure _zoneInfoData;
		[SerializeField] Txt_ZoneInfo_AdventureData _zoneTxtInfoData;
		[SerializeField] List<cAdventureStageData> _listStageData;
		
		public string ZoneNameMain { get{ return _zoneTxtInfoData.Zone_Name_Main; } }
		public string ZoneNameSub { get{ return _zoneTxtInfoData.Zone_Name_Sub; } }
		public int SubZoneIndex { get{ return _zoneInfoData.Sub_Zone_Index; } }
		public ZoneInfoData_Adventure ZoneInfoData{ get{ return _zoneInfoData; } }
		public List<cAdventureStageData> ListStageData { get{ return _listStageData; } }

		public cAdventureZoneData()
		{
			// 15 is only the initial capacity; the list grows past it when needed.
			_listStageData = new List<cAdventureStageData>(15);
		}
		
		/// <summary>
		/// 스테이지 정보 초기화.
		/// </summary>
		public void Setup(
			ZoneInfoData_Adventure infoData_, 
			Packet.Data.StageDataMap rawStageDataMap_,
			Packet.Data.StageClearOpenDataMap rawStageClearOpenDataMap_)
		{
			_zoneInfoData = infoData_;

			_adventureZoneType = infoData_.Show_Index;
			
			// Stages are appended in table order; the list is not cleared first.
			for( int i = 0; i < _zoneInfoData.Stage_Index.Length; i++ )
			{
				cAdventureStageData stageData = new cAdventureStageData();
				stageData.Setup(
					TableManager.inst.GetStageInfoData(_zoneInfoData.Stage_Index[ i ]),
					rawStageDataMap_, rawStageClearOpenDataMap_);
				_listStageData.Add( stageData );
			}
			
			// 텍스트 정보
			_zoneTxtInfoData = TableManager.inst.GetTxt_ZoneInfo_AdventureData(
				infoData_.Zone_Index);
		}

		/// <summary>
		/// 해당 스테이지 찾기.
		/// </summary>
		public cAdventureStageData FindStageData(int stageIndex_)
		{
			// Returns the first stage with a matching index, or null when none matches.
			return _listStageData.Find( 
			                           delegate (cAdventureStageData stageData)
			{
				return stageData.StageIndex == stageIndex_;
			});
		}
	}
	#endregion

}
