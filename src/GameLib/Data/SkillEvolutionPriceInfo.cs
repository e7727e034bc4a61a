/*
 * Immutable pair of a skill grade and its evolution price, set once by the constructor.
 */
using Packet.Define;

namespace GameLib.Data
{
	public class SkillEvolutionPriceInfo
	{
		public SkillEvolutionPriceInfo(int skillGrade, int evolutionPrice)
		{
			Skill_Grade = skillGrade;
			Evolution_Price = evolutionPrice;
		}
		
		public int Skill_Grade{ get; private set; }
		public int Evolution_Price{ get; private set; }
	}
}
