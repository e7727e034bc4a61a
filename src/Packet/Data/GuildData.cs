/*
 * Aggregates a guild's key, profile, members, skills, buffs, history and join requests into one
 * object. The constructor builds every child first and only then calls Initialize, which resets
 * the key and calls Initialize on the info, member, skill, history and join children.
 */
using System;

namespace Packet.Data
{
    public class GuildData
    {
        public GuildData()
        {
            GuildInfoData = new GuildInfoData();
            GuildMemberDataMap = new GuildMemberDataMap();
            GuildSkillDataMap = new GuildSkillDataMap();
            GuildHistoryDataList = new GuildHistoryDataList();
            GuildJoinDataMap = new GuildJoinDataMap();
            GuildBuffDataMap = new GuildBuffDataMap();
            // Has to stay after the child assignments above, because Initialize dereferences them.
            Initialize();
        }

        public Int64 Guild_SN { get; set; } //<- PK
        public GuildInfoData GuildInfoData { get; set; }
        public GuildMemberDataMap GuildMemberDataMap { get; set; }
        public GuildSkillDataMap GuildSkillDataMap { get; set; }
        public GuildBuffDataMap GuildBuffDataMap { get; set; }
        public GuildHistoryDataList GuildHistoryDataList { get; set; }
        public GuildJoinDataMap GuildJoinDataMap { get; set; }

        public void Initialize()
        {
            Guild_SN = (Int64)0;
            GuildInfoData.Initialize();
            GuildMemberDataMap.Initialize();
            GuildSkillDataMap.Initialize();
            GuildHistoryDataList.Initialize();
            GuildJoinDataMap.Initialize();
        }
    }
}
