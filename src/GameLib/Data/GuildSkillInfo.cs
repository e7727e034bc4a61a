/*
 * Holds one guild skill row copied from a GuildSkillInfoParam: index, skill type with value and
 * type level, required guild level, activation point cost, the next row's index, an icon and a
 * description, all read-only after construction.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class GuildSkillInfo
    {
        public GuildSkillInfo(GuildSkillInfoParam guildSkillInfoParam)
        {
            GuildSkill_Index = guildSkillInfoParam.GuildSkillIndex;
            Type = guildSkillInfoParam.Type;
            Value = guildSkillInfoParam.Value;
            Type_Level = guildSkillInfoParam.TypeLevel;
            Active_GuildLevel = guildSkillInfoParam.ActiveGuildLevel;
            Active_Point = guildSkillInfoParam.ActivePoint;
            // The param's NextTalentIndex feeds Next_Talent_Index, the same link field name
            // CharacterTalentInfo uses.
            Next_Talent_Index = guildSkillInfoParam.NextTalentIndex;
            Icon_Resource = guildSkillInfoParam.IconResource;
            Des = guildSkillInfoParam.Des;
        }

        public int GuildSkill_Index { get; private set; }
        public eGuildSkill Type { get; private set; }
        public int Value { get; private set; }
        public int Type_Level { get; private set; }
        public int Active_GuildLevel { get; private set; }
        public int Active_Point { get; private set; }
        public int Next_Talent_Index { get; private set; }
        public string Icon_Resource { get; private set; }
        public string Des { get; private set; }
    }
}
