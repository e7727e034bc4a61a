/*
 * A guild as seen by someone who asked to join it: name, level, master name, emblem, request time,
 * buff level, member count and its skill slots. The slot data is created in the constructor before
 * Initialize, which resets the scalar fields and clears the slots.
 */
using System;

namespace Packet.Data
{
    public class GuildRequestData
    {
        public GuildRequestData()
        {
            GuildSkillSlotData = new GuildSkillSlotData();
            Initialize();
        }
        public String GuildName { get; set; }
        public Int32 Level { get; set; }
        public String GuildMasterName { get; set; }
        public Int32 GuildEmblem { get; set; }
        public DateTime RequestDateTime { get; set; }
        public Int32 GuildBuffLevel { get; set; }
        public GuildSkillSlotData GuildSkillSlotData { get; set; }
        public int GuildMemberCount { get; set; }

        public void Initialize()
        {
            GuildName = string.Empty;
            Level = 0;
            GuildMasterName = string.Empty;
            GuildEmblem = 0;
            RequestDateTime = DateTime.MinValue;
            GuildBuffLevel = 0;
            GuildMemberCount = 0;
            GuildSkillSlotData.Initialize();
        }
    }
}
