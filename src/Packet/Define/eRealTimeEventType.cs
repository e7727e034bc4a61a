/*
 * Real-time event kinds, implicitly numbered 0 to 25 with Max 26; each name starts with an
 * eCommandCategory name, then the effect.
 */
namespace Packet.Define
{
    public enum eRealTimeEventType
    {
        /// <summary>
        /// No value is given explicitly, so inserting a member renumbers every member after it, Max
        /// included.
        /// </summary>
        CostChange_ExperienceBuff,
        CostChange_GoldBuff,
        CostChange_SkillDroupRateBuff,
        CostChange_ItemDroupRateBuff,
        CostChange_GuildPointBuff,
        CostChange_ContributePointBuff,
        CostChange_AdventurePowerDiscount,
        CostChange_ContinuousPlayDiscount,
        CostChange_SkillSynthesisDiscount, 
        CostChange_SkillReSynthesisDiscount,
        CostChange_SkillReinforeDiscount,
        CostChange_SkillEvolutionDiscount,
        CostChange_SkillTranscendDiscount,
        CostChange_GUildBuffDiscount,
        CostChange_GuildRaceCashDiscount,
        /// <summary>
        /// PayBack_Gold is 15, following the fifteen CostChange members at 0 to 14.
        /// </summary>
        PayBack_Gold,
        PayBack_Cash,
        PayBack_AdventurePower,
        PlayCount_Zone,
        FirstBuyBonus,
        CongratulationPackage_SkillGachaGrade,
        ConditionGroupPopup_SkillGachaGrade,
        ConditionGroupPopup_TargetStageClear,
        ConditionGroupPopup_SkillEvolutionSynthesis,
        PowerBonus,
        GuildBuffMax,
        Max
    }
}
