/*
 * Holds one skill action's ability parameters, covering use type, rate, targeting, area shape and
 * size, spell index, effect value, timing and counts. The constructor calls Initialize, which sets
 * every field to zero, or to 0.0f for floats, or to its enum's Max member.
 */
namespace Packet.Data
{
    public class SkillActionAbilityData
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public SkillActionAbilityData()
        {
            Initialize();
        }

        public DataType.eSpellUseType Use { get; set; }
        public int Rate { get; set; }
        public DataType.eSpellApplyTarget ApplyTarget { get; set; }
        public DataType.eSpellAreaTarget AreaTarget { get; set; }
        public float GroundDistance { get; set; }
        public DataType.eSpellAreaType AreaType { get; set; }
        /// <summary>
        /// The area sizes use floats, while Radius_Angle is an int, so angles hold whole numbers
        /// only.
        /// </summary>
        public float Radius_Max { get; set; }
        public int Radius_Angle { get; set; }
        public float Box_Width { get; set; }
        public float Box_Height { get; set; }
        public int Spell_Index { get; set; }
        public int Value { get; set; }
        public int Duration { get; set; }
        public int TickTime { get; set; }
        public int TargetCount { get; set; }
        public int UsingCount { get; set; }

        /// <summary>
        /// 초기화
        /// </summary>
        public void Initialize()
        {
            // The four enum fields reset to Max and every numeric field resets to zero, with none
            // left at a nonzero default.
            Use = DataType.eSpellUseType.Max;
            Rate = 0;
            ApplyTarget = DataType.eSpellApplyTarget.Max;
            AreaTarget = DataType.eSpellAreaTarget.Max;
            GroundDistance = 0.0f;
            AreaType = DataType.eSpellAreaType.Max;
            Radius_Max = 0.0f;
            Radius_Angle = 0;
            Box_Width = 0.0f;
            Box_Height = 0.0f;
            Spell_Index = 0;
            Value = 0;
            Duration = 0;
            TickTime = 0;
            TargetCount = 0;
            UsingCount = 0;
        }

        // 복사 생성자와 복사할당자 사용 안한다.
    }
}
