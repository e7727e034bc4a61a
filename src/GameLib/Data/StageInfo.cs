/*
 * Builds StageInfo objects from a StageInfoParam, each holding one stage's table settings:
 * identity, play and replay limits, prices, timing, clear conditions, rewards, resource names and
 * a start point. Two arrays are rebuilt rather than taken over. NeedStagePower is copied slot by
 * slot, and ClearOpenInfo is filled with new ClearOpenDungeonInfo objects, so neither array is
 * shared with the param. ClearOpenDungeonInfo is a small read-only pair of a zone index and a
 * stage index.
 */
using Packet.DataType;
using Packet.Define;
using System;
using System.Linq;

namespace GameLib.Data
{
    public class ClearOpenDungeonInfo
    {
        public ClearOpenDungeonInfo(int zoneIndex, int stageIndex)
        {
            this.ZoneIndex = zoneIndex;
            this.StageIndex = stageIndex;
        }

        public int ZoneIndex { get; private set; }
        public int StageIndex { get; private set; }
    }

    public class StageInfo
    {
        public StageInfo(StageInfoParam stageInfoParam)
        {
            // Array sizes are fixed here and do not follow the enums: NeedStagePower has 5 slots
            // and ClearOpenInfo has 6, and both loops below index into them directly.
            this.NeedStagePower = new int[5];
            this.ClearOpenInfo = new ClearOpenDungeonInfo[6];
            
            this.Stage_Index = stageInfoParam.Stage_Index;
            this.Zone_Index = stageInfoParam.Zone_Index;
            this.Stage_Name = stageInfoParam.Stage_Name;
            this.Stage_Type = stageInfoParam.Stage_Type;
            this.Stage_Difficult = stageInfoParam.Stage_Difficult;
            this.Play_Count = stageInfoParam.Play_Count;
            this.Play_CountGroup = stageInfoParam.Play_CountGroup;
            this.RePlay_Price = stageInfoParam.RePlay_Price;
            this.RePlay_Count = stageInfoParam.RePlay_Count;
            this.Revival_Price = stageInfoParam.Revival_Price;
            this.Play_Time = stageInfoParam.Play_Time;
            this.ClearTime_Good = stageInfoParam.ClearTime_Good;
            this.ClearTime_Normal = stageInfoParam.ClearTime_Normal;
            this.Clear_Type = stageInfoParam.Clear_Type;
            this.Clear_Target_Index = stageInfoParam.Clear_Target_Index;
            this.Clear_Time = stageInfoParam.Clear_Time;
            this.Repeat_Type = stageInfoParam.Repeat_Type;
            this.Friend_Cooldown = stageInfoParam.Friend_Cooldown;
            this.ClearReward_EXP = stageInfoParam.ClearReward_EXP;
            this.ClearReward_Index = stageInfoParam.ClearReward_Index;
            this.Stage_Resource = stageInfoParam.Stage_Resource;
            this.BGM_SoundResource = stageInfoParam.BGM_SoundResource;
            this.BattleField_TableName = stageInfoParam.BattleField_TableName;
            this.Placement_TableName = stageInfoParam.Placement_TableName;
            this.StartPoint_X = stageInfoParam.StartPoint_X;
            this.StartPoint_Z = stageInfoParam.StartPoint_Z;
            this.Clear_Spec_1 = stageInfoParam.Clear_Spec_1;
            this.Clear_Spec_2 = stageInfoParam.Clear_Spec_2;
            this.Clear_Spec_3 = stageInfoParam.Clear_Spec_3;
            this.Clear_Spec_4 = stageInfoParam.Clear_Spec_4;
            this.Need_Gold = stageInfoParam.Need_Gold;

            // Enum.GetValues returns values in ascending order of their unsigned value, and the
            // loop stops at the first Max, so only values sorted before Max are copied. For
            // example, values 0 to 4 followed by Max fill slots 0 through 4. Any slot not reached
            // keeps 0. Each value used must be below 5 and within the param's array, or the
            // indexing throws IndexOutOfRangeException.
            foreach (eStagePowerType element in Enum.GetValues(typeof(eStagePowerType)))
            {
                if (element == eStagePowerType.Max)
                {
                    break;
                }

                this.NeedStagePower[(int)element] = stageInfoParam.NeedStagePower[(int)element];
            }

            // Same walk as above for eClearOpenStageType, with a limit of 6 slots. Each slot gets
            // a new ClearOpenDungeonInfo built from the param entry's zone and stage indices, and
            // a slot not reached stays null.
            foreach (eClearOpenStageType element in Enum.GetValues(typeof(eClearOpenStageType)))
            {
                if (element == eClearOpenStageType.Max)
                {
                    break;
                }

                this.ClearOpenInfo[(int)element] = new ClearOpenDungeonInfo(stageInfoParam.ClearOpenInfo[(int)element].ZoneIndex, stageInfoParam.ClearOpenInfo[(int)element].StageIndex);
            }
        }

        public int Stage_Index { get; private set; }
        public int Zone_Index { get; private set; }
        public string Stage_Name { get; private set; }
        public eStageType Stage_Type { get; private set; }
        public eStageDifficulty Stage_Difficult { get; private set; }
        public int Play_Count { get; private set; }

        /// <summary>
        /// 스테이지가 서로 공유하여 클리어. ex) 암흑속성 initial, easy, normal, hard, very hard
        /// </summary>
        public int Play_CountGroup { get; private set; }

        public int RePlay_Price { get; private set; }
        public int RePlay_Count { get; private set; }
        public int Revival_Price { get; private set; }
        /// <summary>
        /// Indexed by (int)eStagePowerType; always length 5, whatever the length of the param's
        /// array.
        /// </summary>
        public int[] NeedStagePower { get; private set; }
        public int Play_Time { get; private set; }
        public int ClearTime_Good { get; private set; }
        public int ClearTime_Normal { get; private set; }
        public eStageClearType Clear_Type { get; private set; }
        public int Clear_Target_Index { get; private set; }
        public int Clear_Time { get; private set; }
        public eRepeatType Repeat_Type { get; private set; }
        /// <summary>
        /// Indexed by (int)eClearOpenStageType; length 6, holding objects that this constructor
        /// created.
        /// </summary>
        public ClearOpenDungeonInfo[] ClearOpenInfo { get; private set; }
        public int Friend_Cooldown { get; private set; }
        public int ClearReward_EXP { get; private set; }
        public int ClearReward_Index { get; private set; }
        public string Stage_Resource { get; private set; }
        public string BGM_SoundResource { get; private set; }
        public string BattleField_TableName { get; private set; }
        public string Placement_TableName { get; private set; }
        public float StartPoint_X { get; private set; }
        public float StartPoint_Z { get; private set; }
        public int Clear_Spec_1 { get; private set; }
        public int Clear_Spec_2 { get; private set; }
        public int Clear_Spec_3 { get; private set; }
        public int Clear_Spec_4 { get; private set; }
        public int Need_Gold { get; private set; }
    }
}
