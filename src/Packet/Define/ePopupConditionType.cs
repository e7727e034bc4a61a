/*
 * Two popup condition kinds, with Max after them equal to their count.
 */
namespace Packet.Define
{
    public enum ePopupConditionType
    {
        TargetStageClear,
        GetSkillGrade,
        Max
    }

}
