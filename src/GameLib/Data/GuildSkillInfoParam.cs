using Packet.DataType;
using System;

namespace GameLib.Data
{
    /// <summary>
    /// One level of a guild skill, gated by guild level and contribution points.
    /// </summary>
    public class GuildSkillInfoParam
    {
        public GuildSkillInfoParam()
        {
            Initialize();
        }

        
        public int GuildSkillIndex { get; set; }                   // 길드 스킬 인덱스          

        /// <summary>
        /// eGuildSkill.Max marks an unset type.
        /// </summary>
        public eGuildSkill Type { get; set; }                   // 길드 스킬 값 타입

        public int Value { get; set; }                     // 특성 실제 값

        public int TypeLevel { get; set; }                     // 특성 레벨

        public int ActiveGuildLevel { get; set; }                           // 길드 특성 활성화 필요 레벨

        public int ActivePoint { get; set; }                             // 길드 특성 활성화 기여도 포인트
        
        public int NextTalentIndex { get; set; }               // 선행 인덱스

        public string IconResource { get; set; }               // 아이콘 리소스

        public string Des { get; set; }                        // 설명

       
        /// <summary>
        /// Resets to the unloaded defaults, with Max for the enum.
        /// </summary>
        public void Initialize()
        {
            GuildSkillIndex = 0;

            Type = eGuildSkill.Max;

            Value = 0;

            TypeLevel = 0;

            ActiveGuildLevel = 0;

            ActivePoint = 0;

            NextTalentIndex = 0;

            IconResource = string.Empty;

            Des = string.Empty;
        }
    }
}
