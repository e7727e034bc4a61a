/*
 * One row of a guild listing: key, name, emblem, level, open-join flag, master account and name,
 * buff level and member count. Initialize returns every one of these to 0, empty or false.
 */
using System;

namespace Packet.Data
{
    public class GuildListData
    {
        public GuildListData() { Initialize(); }

        public Int64 Guild_SN { get; set; }
        public String GuildName { get; set; }
        public Int32 Emblem { get; set; }
        public Int32 Level { get; set; }
        public Boolean FreeJoin { get; set; }
        public Int64 GuildMasterAccountSN { get; set; }
        public String GuildMasterName { get; set; }
        public Int32 GuildBuffLevel { get; set; }
        public int GuildMemberCount { get; set; }

        public void Initialize()
        {
            Guild_SN = 0;
            GuildName = String.Empty;
            Emblem = 0;
            Level = 0;
            FreeJoin = false;
            GuildMasterAccountSN = 0;
            GuildMasterName = String.Empty;
            GuildBuffLevel = 0;
            GuildMemberCount = 0;
        }
    }
}
