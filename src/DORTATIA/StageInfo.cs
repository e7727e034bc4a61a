/*
 * Loads stage table rows into StageInfoData records keyed by Stage_Index, then answers lookups by
 * index or by scene name. SetData reads one row's column strings in a fixed order. For stages that
 * are not cutscenes, it also builds the placement and battlefield tables named in that row.
 * GetStageInfoData is a direct key lookup. GetStageIndex and GetZoneIndex scan every record and
 * compare Stage_Resource with a scene name. All three read the _dictionary that SetData fills.
 */
using UnityEngine;

using System.Collections.Generic;


namespace DORTATIA
{
	public class StageInfo : CSVLoader<StageInfoData>
	{
		public StageInfo() : base("StageInfo", "Data/BaseLoadInfo") { }

		/// <summary>
		/// Reads 52 columns strictly by position. Because index advances once per field, adding,
		/// removing or reordering a table column shifts every later field; ClearSpec_4, for
		/// example, comes from column 51 counting from zero.
		/// </summary>
		public override void SetData(ref string[] fields_)
		{
			int index = 0;

			StageInfoData stageInfoData = new StageInfoData();
			
			stageInfoData.Stage_Index					= ParseInt(fields_[index++]);

			stageInfoData.Zone_Index					= ParseInt(fields_[index++]);
			stageInfoData.Stage_Name					= ParseString(fields_[index++]);
			stageInfoData.Stage_Type					= ParseEnum<STAGE_TYPE>(fields_[index++]);
			stageInfoData.Stage_Difficult				= ParseEnum<STAGE_DIFFICULTY>(fields_[index++]);
			stageInfoData.Play_Count					= ParseInt(fields_[index++]);
			stageInfoData.Play_CountGroup				= ParseInt(fields_[index++]);			
			stageInfoData.RePlay_Price					= ParseInt(fields_[index++]);
			stageInfoData.RePlay_Count					= ParseInt(fields_[index++]);
			stageInfoData.Revival_Price					= ParseInt(fields_[index++]);
			stageInfoData.Need_AdventurePower			= ParseInt(fields_[index++]);
			stageInfoData.Need_DungeonPower				= ParseInt(fields_[index++]);
			stageInfoData.Need_ArenaPower				= ParseInt(fields_[index++]);
			stageInfoData.Need_GuildRacePower			= ParseInt(fields_[index++]);
			stageInfoData.Need_GuildMatchUpPower		= ParseInt(fields_[index++]);
			stageInfoData.Need_Gold						= ParseInt(fields_[index++]);
			stageInfoData.Play_Time						= ParseInt(fields_[index++]);
			stageInfoData.ClearTime_Good				= ParseInt(fields_[index++]);
			stageInfoData.ClearTime_Normal				= ParseInt(fields_[index++]);
			stageInfoData.Clear_Type					= ParseString(fields_[index++]);
			stageInfoData.Clear_Target_Index			= ParseInt(fields_[index++]);
			stageInfoData.Clear_Time					= ParseInt(fields_[index++]);			
			stageInfoData.Repeat_Type					= ParseString(fields_[index++]);
			stageInfoData.Clear_Open_AdventureZone_Index			= ParseInt(fields_[index++]);
			stageInfoData.Clear_Open_AdventureStage_Index			= ParseInt(fields_[index++]);
			stageInfoData.Clear_Open_StoryDungeonZone_Index			= ParseInt(fields_[index++]);
			stageInfoData.Clear_Open_StoryDungeonStage_Index		= ParseInt(fields_[index++]);
			stageInfoData.Clear_Open_TabooTowerZone_Index			= ParseInt(fields_[index++]);
			stageInfoData.Clear_Open_TabooTowerStage_Index			= ParseInt(fields_[index++]);
			stageInfoData.Clear_Open_ExamTowerZone_Index			= ParseInt(fields_[index++]);
			stageInfoData.Clear_Open_ExamTowerStage_Index			= ParseInt(fields_[index++]);
			stageInfoData.Clear_Open_OrdealTowerZone_Index			= ParseInt(fields_[index++]);
			stageInfoData.Clear_Open_OrdealTowerStage_Index			= ParseInt(fields_[index++]);
			stageInfoData.Clear_Open_HonorTowerZone_Index			= ParseInt(fields_[index++]);
			stageInfoData.Clear_Open_HonorTowerStage_Index			= ParseInt(fields_[index++]);
			stageInfoData.Friend_Cooldown								= ParseInt(fields_[index++]);
			stageInfoData.ClearReward_EXP				= ParseInt(fields_[index++]);
			stageInfoData.ClearReward_Index				= ParseInt(fields_[index++]);
			
			stageInfoData.Stage_Resource				= ParseString(fields_[index++]);
			stageInfoData.Env_Resource					= ParseString(fields_[index++]);
			stageInfoData.BGM_SoundResource				= ParseString(fields_[index++]);
			stageInfoData.MonsterInfo_TableName			= ParseString(fields_[index++]);
			stageInfoData.BattleField_TableName			= ParseString(fields_[index++]);
			stageInfoData.Placement_TableName			= ParseString(fields_[index++]);

			stageInfoData.StartPoint_X					= ParseFloat(fields_[index++]);
			stageInfoData.StartPoint_Z					= ParseFloat(fields_[index++]);
			stageInfoData.Rotation_Y					= ParseFloat(fields_[index++]);

			stageInfoData.ClearSpec						= ParseInt(fields_[index++]);
			stageInfoData.ClearSpec_1					= ParseInt(fields_[index++]);
			stageInfoData.ClearSpec_2					= ParseInt(fields_[index++]);
			stageInfoData.ClearSpec_3					= ParseInt(fields_[index++]);
			stageInfoData.ClearSpec_4					= ParseInt(fields_[index++]);

			// Cutscene stages skip building the placement and battlefield tables, so _PlacmentInfo
			// and _BattleFieldInfo are not assigned here. For those rows, the table-name columns
			// are stored but load nothing.
			if (stageInfoData.Stage_Type != STAGE_TYPE.CutScene)
			{
				stageInfoData._PlacmentInfo = new PlacementInfo(stageInfoData.Placement_TableName, "Data/PlacementInfo");
				stageInfoData._BattleFieldInfo = new BattleFieldInfo(stageInfoData.BattleField_TableName, "Data/BattleFieldInfo");
			}

			// Dictionary.Add throws ArgumentException when two rows share a Stage_Index, so stage
			// indexes must be unique across the table.
			_dictionary.Add(stageInfoData.Stage_Index, stageInfoData);
		}
		/// <summary>
		/// Returns the record for the stage index, or null when no row had that index.
		/// </summary>
		public StageInfoData GetStageInfoData(int index) 
		{
			StageInfoData stageInfoData;

			if (_dictionary.ContainsKey(index) && _dictionary.TryGetValue(index, out stageInfoData))	
				return stageInfoData;

			return null;
		}
		/// <summary>
		/// Scans linearly and skips null records. If several stages share a Stage_Resource, the
		/// first one in dictionary enumeration order wins. Returns 0 when no stage uses the scene
		/// name.
		/// </summary>
		public int GetStageIndex(string SceneName)
		{
			foreach(KeyValuePair<int, StageInfoData> pair in _dictionary)
			{
				if(pair.Value != null)
				{
					if(pair.Value.Stage_Resource == SceneName)
					{
						return pair.Key;
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Runs the same scan as GetStageIndex but returns the matching stage's Zone_Index, or 0
		/// when no stage uses the scene name.
		/// </summary>
		public int GetZoneIndex(string SceneName)
		{
			foreach(KeyValuePair<int, StageInfoData> pair in _dictionary)
			{
				if(pair.Value != null)
				{
					if(pair.Value.Stage_Resource == SceneName)
					{
						return  pair.Value.Zone_Index;
					}
				}
			}
			return 0;
		}
	}
}
