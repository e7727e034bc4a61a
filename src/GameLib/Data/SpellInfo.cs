/*
 * Holds one spell's table row as an object filled once by its constructor and read-only afterward,
 * since every setter is private. Values fall into identity text, enum types that classify the
 * spell, a value with an overlap count, and three groups of presentation strings for create, keep
 * and apply. Each of those groups has a resource position, an FX and a sound.
 */
using Packet.Data;
using Packet.DataType;

namespace GameLib.Data
{
    public class SpellInfo
    {
        /// <summary>
        /// Takes all 23 values by position and assigns them in the same order. Many neighbouring
        /// parameters are strings, so the compiler can't catch two of them passed in swapped order,
        /// and callers must follow this exact sequence.
        /// </summary>
        public SpellInfo(int sepllIndex, string name, string des, string icon, eSpellCategoryType categoryType, eSpellEffect effectType, eSpellDamage damageType, eSpellApply applyType, eCalculateType calculateType, eWeaponGroup weaponGroup, int value, int overlapCount, eReleaseType releaseType, string reactionAni, string createFXResourcePosition, string createFX, string createSound, string keepFXResourcePosition, string keepFX, string keepSound, string applyResourcePosition, string applyFX, string applySound)
        {
            this.Spell_Index = sepllIndex;
            this.Name = name;
            this.Des = des;
            this.Icon = icon;

            this.Category_Type = categoryType;

            this.Effect_Type = effectType;
            this.Damage_Type = damageType;
            this.Apply_Type = applyType;
            this.Calculate_Type = calculateType;

            this.WeaponGroup = weaponGroup;

            // Value and Overlap_Count are stored as given; nothing here limits their range.
            this.Value = value;
            this.Overlap_Count = overlapCount;

            this.ReleaseType = releaseType;

            this.Reaction_Ani = reactionAni;

            this.Create_FX_Resource_Position = createFXResourcePosition;
            this.Create_FX = createFX;
            this.Create_Sound = createSound;

            this.Keep_FX_Resource_Position = keepFXResourcePosition;
            this.Keep_FX = keepFX;
            this.Keep_Sound = keepSound;

            // The parameter named applyResourcePosition fills Apply_FX_Resource_Position, which
            // matches the naming of the create and keep groups.
            this.Apply_FX_Resource_Position = applyResourcePosition;
            this.Apply_FX = applyFX;
            this.Apply_Sound = applySound;
        }

        public int Spell_Index { get; private set; }

        public string Name { get; private set; }
        public string Des { get; private set; }
        public string Icon { get; private set; }

        public eSpellCategoryType Category_Type { get; private set; }

        public eSpellEffect Effect_Type { get; private set; }
        public eSpellDamage Damage_Type { get; private set; }
        public eSpellApply Apply_Type { get; private set; }
        public eCalculateType Calculate_Type { get; private set; }

        public eWeaponGroup WeaponGroup { get; private set; }

        public int Value { get; private set; }
        public int Overlap_Count { get; private set; }

        public eReleaseType ReleaseType { get; private set; }

        public string Reaction_Ani { get; private set; }

        public string Create_FX_Resource_Position { get; private set; }
        public string Create_FX { get; private set; }
        public string Create_Sound { get; private set; }

        public string Keep_FX_Resource_Position { get; private set; }
        public string Keep_FX { get; private set; }
        public string Keep_Sound { get; private set; }

        public string Apply_FX_Resource_Position { get; private set; }
        public string Apply_FX { get; private set; }
        public string Apply_Sound { get; private set; }
    }
}
