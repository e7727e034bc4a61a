using System;
using UnityEngine;

namespace DORTATIA
{
    /// @ 스테이지 정보
    [Serializable]
    public class StageInfoData
    {
        /// @ 스테이지 정보
        public int Stage_Index; /// @ 스테이지 인덱스
        public int Zone_Index; /// @ 존 인덱스
        public string Stage_Name; /// @ 스테이지 명칭
        public STAGE_TYPE Stage_Type; /// @ 스테이지 구분
        public STAGE_DIFFICULTY Stage_Difficult; /// @ 스테이지 난이도
        public int Play_Count; /// @ 플레이 가능 횟수
        /// <summary>
        /// Stages in the same group share one play count.
        /// </summary>
        public int Play_CountGroup; /// @ 플레이 가능 횟수 공유 그룹
        public int RePlay_Price; /// @ 재도전 가격
        public int RePlay_Count; /// @ 재도전 횟수
        public int Revival_Price; /// @ 부활 가격
        public int Need_AdventurePower; /// @ 모험 전투력
        public int Need_DungeonPower; /// @ 던젼 전투력
        public int Need_ArenaPower; /// @ 투기장 전투력
        public int Need_GuildRacePower; /// @ 길드 레이드 전투력
        public int Need_GuildMatchUpPower; /// @ 길드 맞대결 전투력
        public int Need_Gold; /// @ 필요 골드
        public int Play_Time; /// @ 제한 시간
        public int ClearTime_Good; /// @ 클리어 제한 시간(우수)
        public int ClearTime_Normal; /// @ 클리어 제한 시간(보통)
        public string Clear_Type; /// @ 클리어 타입
        public int Clear_Target_Index; /// @ 클리어 목표 인덱스
        public int Clear_Time; /// @ 클리어 시간
        public string Repeat_Type; /// @ 반복 간격
        
        public int Clear_Open_AdventureZone_Index; /// @ 개방 모험Zone 인덱스
        public int Clear_Open_AdventureStage_Index; /// @ 개방 모험Stage 인덱스
        public int Clear_Open_StoryDungeonZone_Index; /// @ 개방 스토리던전 Zone 인덱스
        public int Clear_Open_StoryDungeonStage_Index; /// @ 개방 스토리던전 Stage 인덱스
        public int Clear_Open_TabooTowerZone_Index; /// @ 개방 금지탑 Zone 인덱스
        public int Clear_Open_TabooTowerStage_Index; /// @ 개방 금지탑 Stage 인덱스
        public int Clear_Open_ExamTowerZone_Index; /// @ 개방 시련탑 Zone 인덱스
        public int Clear_Open_ExamTowerStage_Index; /// @ 개방 시련탑 Stage 인덱스
        public int Clear_Open_OrdealTowerZone_Index; /// @ 개방 고행탑 Zone 인덱스
        public int Clear_Open_OrdealTowerStage_Index; /// @ 개방 고행탑 Stage 인덱스
        public int Clear_Open_HonorTowerZone_Index; /// @ 개방 영광탑 Zone 인덱스
        public int Clear_Open_HonorTowerStage_Index; /// @ 개방 영광탑 Stage 인덱스

        public int Friend_Cooldown; /// @ 친구 영웅 쿨타임
        public int ClearReward_EXP; /// @ 클리어보상 경험치
        public int ClearReward_Index; /// @ 클리어보상 인덱스
        public string Stage_Resource; /// @ 스테이지 리소스
        public string Env_Resource; /// @ 환경 리소스
        public string BGM_SoundResource; /// @ BGM 리소스

        /// <summary>
        /// The three table name fields name other tables to load for this stage.
        /// </summary>
        public string MonsterInfo_TableName; /// @ 몬스터 정보 Table Name
        public string BattleField_TableName; /// @ 전투장 정보 Table Name
        public string Placement_TableName; /// @ 배치 정보 Table Name

        /// <summary>
        /// The start position is given on the X and Z axes only. Height comes from somewhere else.
        /// </summary>
        public float StartPoint_X; /// @ 시작 위치 X
        public float StartPoint_Z; /// @ 시작 위치 Z
        public float Rotation_Y; /// @ 회전 Y
        /// <summary>
        /// Stage conditions are stored as five plain integers, with no layout defined here.
        /// </summary>
        public int ClearSpec; /// @ 조건
        public int ClearSpec_1; /// @ 조건1
        public int ClearSpec_2; /// @ 조건2
        public int ClearSpec_3; /// @ 조건3
        public int ClearSpec_4; /// @ 조건4

        /// <summary>
        /// Not filled from the sheet. Starts as null and must be assigned before use.
        /// </summary>
        public PlacementInfo _PlacmentInfo = null;
        /// <summary>
        /// Also starts as null. It is linked separately from the battlefield table named above.
        /// </summary>
        public BattleFieldInfo _BattleFieldInfo = null;
    }
}
