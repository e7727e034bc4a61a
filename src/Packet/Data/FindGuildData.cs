/*
 * Bundles a guild serial with the guild's info, master member, member map, skill and buff maps,
 * and skill slot data. The constructor creates all six children and then calls Initialize.
 * Initialize resets the serial and the info, master, member, skill and buff objects in place.
 * FindGuildDataList is a plain list of these results.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class FindGuildData
    {
        public FindGuildData()
        {
            GuildInfoData = new GuildInfoData();
            MasterMemberData = new GuildMemberData();
            GuildMemberDataMap = new GuildMemberDataMap();
            GuildSkillDataMap = new GuildSkillDataMap();
            GuildBuffDataMap = new GuildBuffDataMap();
            GuildSkillSlotData = new GuildSkillSlotData();
            Initialize();
        }

        public long Guild_SN { get; set; }
        public GuildInfoData GuildInfoData { get; set; }
        public GuildMemberData MasterMemberData { get; set; }
        public GuildMemberDataMap GuildMemberDataMap { get; set; }
        public GuildSkillDataMap GuildSkillDataMap { get; set; }
        public GuildBuffDataMap GuildBuffDataMap { get; set; }
        public GuildSkillSlotData GuildSkillSlotData { get; set; }

        public void Initialize()
        {
            Guild_SN = 0;
            GuildInfoData.Initialize();
            MasterMemberData.Initialize();
            GuildMemberDataMap.Initialize();
            GuildSkillDataMap.Initialize();
            GuildBuffDataMap.Initialize();
        }
    }

    public class FindGuildDataList : List<FindGuildData>
    {
    }
}
