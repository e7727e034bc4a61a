/*
 * Mutable bag of stage settings, filled through public setters and reset by Initialize. The
 * constructor must allocate NeedStagePower with five slots and ClearOpenInfo with six
 * ClearOpenDungeonInfoParam objects before calling Initialize, because Initialize writes into both
 * arrays by enum value instead of creating them.
 */
using System;
using Packet.Define;

namespace GameLib.Data
{
	public class StageInfoParam
	{
		public StageInfoParam()
		{
			NeedStagePower = new int[5];
			ClearOpenInfo = new ClearOpenDungeonInfoParam[6];
			for(int FirstInex = 0; FirstInex < ClearOpenInfo.Length; ++FirstInex)
			{
				ClearOpenInfo[FirstInex] = new ClearOpenDungeonInfoParam();
			}

			Initialize();
		}
		public int Stage_Index{ get; set; }
		public int Zone_Index{ get; set; }
		public string Stage_Name{ get; set; }
		public eStageType Stage_Type{ get; set; }
		public eStageDifficulty Stage_Difficult{ get; set; }
		public int Play_Count{ get; set; }
		public int Play_CountGroup{ get; set; }
		public int RePlay_Price{ get; set; }
		public int RePlay_Count{ get; set; }
		public int Revival_Price{ get; set; }
		public int[] NeedStagePower{ get; set; }
		public int Play_Time{ get; set; }
		public int ClearTime_Good{ get; set; }
		public int ClearTime_Normal{ get; set; }
		public eStageClearType Clear_Type{ get; set; }
		public int Clear_Target_Index{ get; set; }
		public int Clear_Time { get; set; }
		public eRepeatType Repeat_Type{ get; set; }
		public ClearOpenDungeonInfoParam[] ClearOpenInfo{ get; set; }
		public int Friend_Cooldown{ get; set; }
		public int ClearReward_EXP{ get; set; }
		public int ClearReward_Index{ get; set; }
		public string Stage_Resource{ get; set; }
		public string BGM_SoundResource{ get; set; }
		public string BattleField_TableName{ get; set; }
		public string Placement_TableName{ get; set; }
		public float StartPoint_X{ get; set; }
		public float StartPoint_Z{ get; set; }
		public int Clear_Spec_1{ get; set; }
		public int Clear_Spec_2{ get; set; }
		public int Clear_Spec_3 { get; set; }
		public int Clear_Spec_4{ get; set; }
		public int Need_Gold{ get; set; }
		
		public void Initialize()
		{
			Stage_Index = 0;
			Zone_Index = 0;
			Stage_Name = string.Empty;
			// Enum properties are reset to each enum's Max member rather than to its zero value.
			Stage_Type = eStageType.Max;
			Stage_Difficult = eStageDifficulty.Max;
			Play_Count = 0;
			Play_CountGroup = 0;
			RePlay_Price = 0;
			RePlay_Count = 0;
			Revival_Price = 0;
			Play_Time = 0;
			ClearTime_Good = 0;
			ClearTime_Normal = 0;
			Clear_Type = eStageClearType.Max;
			Clear_Target_Index = 0;
			Clear_Time = 0;
			Repeat_Type = eRepeatType.Max;
			Friend_Cooldown = 0;
			ClearReward_EXP = 0;
			ClearReward_Index = 0;
			Stage_Resource = string.Empty;
			BGM_SoundResource = string.Empty;
			BattleField_TableName = string.Empty;
			Placement_TableName = string.Empty;
			StartPoint_X = 0.0f;
			StartPoint_Z = 0.0f;
			Clear_Spec_1 = 0;
			Clear_Spec_2 = 0;
			Clear_Spec_3 = 0;
			Clear_Spec_4 = 0;
			Need_Gold = 0;
			
			// Enum.GetValues yields values sorted by value and the loop stops at Max, so only
			// values before Max are reset; each must be a valid index into the five-slot array,
			// and a shorter or null array assigned through the setter makes this throw.
			foreach(eStagePowerType EachType in Enum.GetValues(typeof(eStagePowerType)))
			{
				if(eStagePowerType.Max == EachType) break;
				
				NeedStagePower[(int)EachType] = 0;
			}
			
			foreach(eClearOpenStageType EachType in Enum.GetValues(typeof(eClearOpenStageType)))
			{
				if(eClearOpenStageType.Max == EachType) break;
				
				// Calls Initialize on the existing objects rather than replacing them, so every
				// slot reached here must be non-null and below six.
				ClearOpenInfo[(int)EachType].Initialize();
			}
		}
	}
}
