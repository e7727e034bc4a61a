/*
 * A plain data holder for one spell's parameters: index and value, timing (duration, tick time,
 * rate), ground distance, targeting and area shape, act values, overlap count, resource positions
 * and lock, several classification enums, a weapon group, an attribute and three effect names. It
 * has no behavior; every member is an auto-property that other code fills and reads.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionSpell : IGameAction
    {
        public GameActionSpell()
        {
            
        }

        public int SpellIndex
        {
            get;
            set;
        }

        public int Spell_Value
        {
            get;
            set;
        }

        public int duration
        {
            get;
            set;
        }

        public int TickTime
        {
            get;
            set;
        }

        public int Rate
        {
            get;
            set;
        }
        
        public float GroundDistance
        {
            get;
            set;
        }
        
        

        /// <summary>
        /// Nothing here ties the size properties below to AreaType, so any combination can be
        /// stored.
        /// </summary>
        public TARGET_APPLY_TYPE ApplyType
        {
            get;
            set;
        } 
        
        public TARGET_AREA_TYPE AreaType
        {
            get;
            set;
        }

        public TARGET_TYPE TargetType
        {
            get;
            set;
        }

        /// <summary>
        /// Unset numeric properties read as 0, so a spell whose radius or box values were never
        /// assigned has all of them at zero.
        /// </summary>
        public float RadiusMax
        {
            get;
            set;
        }
        public float RadiusAngle
        {
            get;
            set;
        }

        public float BoxWidth
        {
            get;
            set;
        }

        public float BoxHeight
        {
            get;
            set;
        }
        
        
        
        public float Act_Value
        {
            get;
            set;
        }

        public float Act_MainValue
        {
            get;
            set;
        }
        
        public int Overlap_Count
        {
            get;
            set;
        }

        /// <summary>
        /// The three RESOURCE_POSITION properties are independent; each holds the enum's zero
        /// member until assigned.
        /// </summary>
        public RESOURCE_POSITION CreateResourcePosition
        {
            get;set;
        }

        public RESOURCE_POSITION KeepResourcePosition
        {
            get;
            set;
        }

        public RESOURCE_POSITION ApplyResourcePosition
        {
            get;
            set;
        }

        public RESOURCE_LOCK ResourceLock
        {
            get;
            set;
        }

        public SPELL_CATEGORY_TYPE SpellCategoryType
        {
            get;
            set;
        }

        public SPELL_EFFECT_TYPE SpellEffectType
        {
            get;
            set;
        }

        public SPELL_APPLY_TYPE SpellApplyType
        {
            get;
            set;
        }

        public SPELL_CALCULATE_TYPE SpellCalculateType
        {
            get;
            set;
        }

        public Packet.DataType.eWeaponGroup SpellWeaponGroup
        {
            get;
            set;
        }

        public SPELL_RELEASE_TYPE SpellReleaseType
        {
            get;
            set;
        }

        public SPELL_DAMAGE_TYPE SpellDamageType
        {
            get;
            set;
        }

        public SKILL_ATTRIBUTE SkillAttribute
        {
            get;
            set;
        }

        /// <summary>
        /// The three effect names are null, not empty strings, when never set.
        /// </summary>
        public string StartFX
        {
            get;
            set;
        }

        public string KeepFX
        {
            get;
            set;
        }

        public string EndFX
        {
            get;
            set;
        }
    }
}
