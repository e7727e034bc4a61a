/*
 * Three default active skill ids, 0 to 2; Max is 3.
 */
namespace Packet.Define
{
    public enum eDefaultActiveSkillId
    {
		SkillId_1 = 0,
		SkillId_2 = 1,
		SkillId_3 = 2,
        Max
    }
}
