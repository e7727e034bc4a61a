/*
 * Holds one monster skill's settings as public fields, with no logic of its own. It covers general
 * targeting and movement values, three action blocks (Act01 to Act03) that share one layout, and
 * three passive spell-and-value pairs.
 */
using Packet;

namespace DORTATIA
{
    public class MonsterSkillInfoData
    {
        public int Skill_Index;
        public string Name;
        public string SkillAttribute;
        public string UseType;
        /// <summary>
        /// The weapon group exists both as text and as the eWeaponGroup enum, and nothing in this
        /// class keeps the two in step.
        /// </summary>
        public string WeaponGroup;
        public Packet.DataType.eWeaponGroup eWeaponGroup;
        public int SetTime;
        public int CoolDown;
        public string TargetType;
        public string TargetAttribute;
        public float MaxRange;
        public string Animation_Change;
        public string BulletType;
        public string ActionType;
        public float RushRange;
        public string Collider_Active;
        public string Rotate_Fix;
        public string Target_Fix;
        /// <summary>
        /// Each action block repeats the same sixteen fields in the same order. A field added to
        /// one block needs matching fields in Act02 and Act03 to keep the blocks parallel.
        /// </summary>
        public string Act01_Use;
        public int Act01_Rate;
        public string Act01_ApplyTarget;
        public string Act01_AreaTarget;
        public float Act01_GroundDistance;
        public string Act01_AreaType;
        /// <summary>
        /// Distances, radii and box sizes are floats, while Radius_Angle, rates, counts and times
        /// are integers.
        /// </summary>
        public float Act01_Radius_Max;
        public int Act01_Radius_Angle;
        public float Act01_Box_Width;
        public float Act01_Box_Height;
        public int Act01_Spell_Index;
        public int Act01_Value;
        public int Act01_Duration;
        public int Act01_TickTime;
        public int Act01_TargetCount;
        public int Act01_UsingCount;
        public string Act02_Use;
        public int Act02_Rate;
        public string Act02_ApplyTarget;
        public string Act02_AreaTarget;
        public float Act02_GroundDistance;
        public string Act02_AreaType;
        public float Act02_Radius_Max;
        public int Act02_Radius_Angle;
        public float Act02_Box_Width;
        public float Act02_Box_Height;
        public int Act02_Spell_Index;
        public int Act02_Value;
        public int Act02_Duration;
        public int Act02_TickTime;
        public int Act02_TargetCount;
        public int Act02_UsingCount;
        public string Act03_Use;
        public int Act03_Rate;
        public string Act03_ApplyTarget;
        public string Act03_AreaTarget;
        public float Act03_GroundDistance;
        public string Act03_AreaType;
        public float Act03_Radius_Max;
        public int Act03_Radius_Angle;
        public float Act03_Box_Width;
        public float Act03_Box_Height;
        public int Act03_Spell_Index;
        public int Act03_Value;
        public int Act03_Duration;
        public int Act03_TickTime;
        public int Act03_TargetCount;
        public int Act03_UsingCount;
        /// <summary>
        /// Passive slots come in spell-index-and-value pairs, numbered 01 to 03.
        /// </summary>
        public int Passive01_Spell_Index;
        public int Passive01_Value;
        public int Passive02_Spell_Index;
        public int Passive02_Value;
        public int Passive03_Spell_Index;
        public int Passive03_Value;
    }
}
