/*
 * Holds a character's level, grade and combat stats as one set: health, attack, defence, hit and
 * critical values, evasion, block, resistances and four float resilience values. The constructor
 * calls Initialize, which sets every number to zero and the grade to its Max member. Unlike
 * CharacterData, the level here starts at 0, so a fresh instance reports level 0.
 */
using Packet.DataType;

namespace Packet.Data
{
    public class CharacterSecurityData
    {
        public CharacterSecurityData()
        {
            Initialize();
        }

        public long CharacterSN { get; set; }
        public int CharacterLevel { get; set; }
        public eCharacterGrade CharacterGrade { get; set; }
        public int HealthPoint { get; set; }
        public int AttackPoint { get; set; }
        public int DefencePoint { get; set; }
        public int Accuracy { get; set; }
        public int Critical { get; set; }
        public int CriticalDamage { get; set; }
        public int EffectAccuracy { get; set; }
        public int Evasion { get; set; }
        public int Block { get; set; }
        public int EffectResist { get; set; }
        public int BenevolenceResist { get; set; }
        public int JusticeResist { get; set; }
        public int ProprietiesResist { get; set; }
        public int WisdomResist { get; set; }
        /// <summary>
        /// The resilience values are floats while every other stat is an int, so resetting them to
        /// 0 uses an implicit int-to-float conversion.
        /// </summary>
        public float DamageResilience { get; set; }
        public float HealResilience { get; set; }
        public float HP_Resilience { get; set; }
        public float DEF_Resilience { get; set; }

        public void Initialize()
        {
            CharacterSN = 0;
            CharacterLevel = 0;
            CharacterGrade = eCharacterGrade.Max;
            HealthPoint = 0;
            AttackPoint = 0;
            DefencePoint = 0;
            Accuracy = 0;
            Critical = 0;
            CriticalDamage = 0;
            EffectAccuracy = 0;
            Evasion = 0;
            Block = 0;
            EffectResist = 0;
            BenevolenceResist = 0;
            JusticeResist = 0;
            ProprietiesResist = 0;
            WisdomResist = 0;
            DamageResilience = 0;
            HealResilience = 0;
            HP_Resilience = 0;
            DEF_Resilience = 0;
        }
    }
}
