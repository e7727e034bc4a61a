/*
 * Skill record categories 0 to 4; Max is 5, the count.
 */
namespace Packet.Define
{
    public enum eSkillRecordCategory
    {
        Special1 = 0,
        Special2 = 1,
        Normal1 = 2,
        Normal2 = 3,
        Normal3 = 4,
        Max = 5,
    }
}
