/*
 * Holds a character's base definition: identity, weapon, level cap, starting equipment, skills,
 * base combat stats and costumes, all fixed by the constructor. Serialize fills a CharacterData
 * for a new character from it, but only the character index comes from this record; the other
 * fields it writes are fixed starting values.
 */
using Packet.Data;
using Packet.DataType;

namespace GameLib.Data
{
    public class CharacterSetInfo
    {
        /// <summary>
        /// Every argument is stored as given; the three arrays keep the caller's references rather
        /// than copies, so later changes to those arrays show through this record.
        /// </summary>
        public CharacterSetInfo(int characterIndex,
            string characterName,
            eMainWeapon mainWeapon,
            int maxLv,
            int[] equipmentItemIndexs,
            int normalAttackSkillIndex,
            int[] defaultActiveSkillIndex,
            int defaultPassiveSkillIndex,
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
            int propertiesResist,
            int benevolenceResist,
            int wisdomResist,
            int[] defaultCostumes)
        {
            Character_Index = characterIndex;
            Character_Name = characterName;
            Main_Weapon = mainWeapon;
            MaxLv = maxLv;
            EquipmentItemIndexs = equipmentItemIndexs;
            NormalAttack_Skill_Index = normalAttackSkillIndex;
            Default_ActiveSkill_Index = defaultActiveSkillIndex;
            Default_PassiveSkill_Index = defaultPassiveSkillIndex;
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
            Proprieties_Resist = propertiesResist;
            Benevolence_Resist = benevolenceResist;
            Wisdom_Resist = wisdomResist;
            Default_Costumes = defaultCostumes;
        }

        public int Character_Index { get; private set; }
        public string Character_Name { get; private set; }
        public eMainWeapon Main_Weapon { get; private set; }
        public int MaxLv { get; private set; }
        public int[] EquipmentItemIndexs { get; private set; }
        public int NormalAttack_Skill_Index { get; private set; }
        public int[] Default_ActiveSkill_Index { get; private set; }
        public int Default_PassiveSkill_Index { get; private set; }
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
        public int[] Default_Costumes { get; private set; }

        /// <summary>
        /// Writes into the passed object instead of returning one; characterData must not be null,
        /// or the first call on it throws.
        /// </summary>
        public void Serialize(CharacterData characterData)
        {
            // Runs before the assignments below; called after them, it could replace the starting
            // values set here.
            characterData.Initialize();

            // Serial number 0 and costume 0 are written as fixed values; only CharacterIndex comes
            // from this record. Level starts at 1, experience at 0, and both talent point counts
            // at 1.
            characterData.CharacterSN = 0;
            characterData.CharacterIndex = Character_Index;
            characterData.CostumeIndex = 0;
            characterData.CharacterLevel = 1;
            characterData.CharacterExp = 0;
            characterData.TalentPoint = 1;
            characterData.TalentPointGuildMatchUp = 1;
        }
    }
}
