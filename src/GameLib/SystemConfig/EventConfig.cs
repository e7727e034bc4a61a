namespace GameLib.SystemConfig
{
    public static class EventConfig
    {
        /// <summary>
        /// 조건형 단일팝업창인 스킬뽑기이벤트의 특정 스킬 등급의 결과에 따라 트리거 작용.
        /// </summary>
        public static int ConditionGroupPopup_SkillGachaGrade_Triger { get; private set; }         

        /// <summary>
        /// Until this runs the trigger grade stays 0.
        /// </summary>
        public static void Initialize(ref GameLib.Data.EventConfigStruct rhs)
        {
            EventConfig.ConditionGroupPopup_SkillGachaGrade_Triger = rhs.ConditionGroupPopup_SkillGachaGrade_Triger;             
        }
    }
}
