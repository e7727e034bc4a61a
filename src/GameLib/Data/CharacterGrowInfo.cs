/*
 * Two read-only per-level records: CharExpInfo pairs a level with the experience it needs, and
 * CharacterGrowInfo pairs a level with a full set of combat stats. Each takes every value through
 * its constructor and exposes it through a property with a private setter, so instances never
 * change after creation.
 */
namespace GameLib.Data
{
    public class CharExpInfo
    {
        /// <summary>
        /// Values are stored as given; a zero or negative experience amount is not rejected.
        /// </summary>
        public CharExpInfo(int level, int neexXP)
        {
            Level = level;
            Need_XP = neexXP;
        }

        public int Level { get; private set; }
        public int Need_XP { get; private set; }
    }

    public class CharacterGrowInfo
    {
        /// <summary>
        /// Arguments map one to one onto properties in the same order; because every parameter is
        /// an int, a swapped pair of arguments still compiles and silently lands in the wrong
        /// stats.
        /// </summary>
        public CharacterGrowInfo(int level,
            int healthPoint,
            int attackPoint,
            int defencePoint,
            int accuracy,
            int critical,
            int criticalDamage,
            int effectAccuracy,
            int evasion,
            int block,
            int effectResist,
            int justiceResist,
            int proprietiesResist,
            int benevolenceResist,
            int wisdomResist)
        {
            Level = level;
            HealthPoint = healthPoint;
            AttackPoint = attackPoint;
            DefencePoint = defencePoint;
            Accuracy = accuracy;
            Critical = critical;
            Critical_Damage = criticalDamage;
            Effect_Accuracy = effectAccuracy;
            Evasion = evasion;
            Block = block;
            Effect_Resist = effectResist;
            Justice_Resist = justiceResist;
            Proprieties_Resist = proprietiesResist;
            Benevolence_Resist = benevolenceResist;
            Wisdom_Resist = wisdomResist;
        }

        public int Level { get; private set; }
        public int HealthPoint { get; private set; }
        public int AttackPoint { get; private set; }
        public int DefencePoint { get; private set; }
        public int Accuracy { get; private set; }
        public int Critical { get; private set; }
        public int Critical_Damage { get; private set; }
        public int Effect_Accuracy { get; private set; }
        public int Evasion { get; private set; }
        public int Block { get; private set; }
        public int Effect_Resist { get; private set; }
        public int Justice_Resist { get; private set; }
        public int Proprieties_Resist { get; private set; }
        public int Benevolence_Resist { get; private set; }
        public int Wisdom_Resist { get; private set; }
    }
}
