/*
 * Immutable pair of a skill level and its Need_XP value.
 */
using Packet.Define;

namespace GameLib.Data
{
	public class SkillExpInfo
	{
		public SkillExpInfo(int level, int needXP)
		{
			Level = level;
			Need_XP = needXP;
		}
		
		public int Level{ get; private set; }
		public int Need_XP{ get; private set; }
	}
}
