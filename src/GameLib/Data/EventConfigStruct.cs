/*
 * Holds one int setting; a default instance holds zero.
 */
namespace GameLib.Data
{
    public struct EventConfigStruct
    {
        public int ConditionGroupPopup_SkillGachaGrade_Triger;
    }
}
