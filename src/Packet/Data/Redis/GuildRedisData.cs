/*
 * Wraps a GuildData object and checks whether it describes a guild with a serial, a name and
 * members.
 */
using System;
using System.Linq;

using Packet;
using Packet.DataType;
using Packet.Define;

namespace Packet.Data.Redis
{
    public class GuildRedisData
    {
        public GuildData GuildData { get; set; }

        public GuildRedisData()
        {
            GuildData = new GuildData();

            Initialize();
        }

        public void Initialize()
        {
            GuildData.Initialize();
        }

        /// <summary>
        /// Returns false for a zero guild serial, an empty guild name or an empty member map, and
        /// true otherwise. For example, serial 7 with a name set but zero members returns false.
        /// </summary>
        public bool ValidateGuildData()
        {
            if (0 == GuildData.Guild_SN)
            {
                return false;
            }

            if (string.Empty == GuildData.GuildInfoData.GuildName)
            {
                return false;
            }

            if (0 >= GuildData.GuildMemberDataMap.DataMap.Count)
            {
                return false;
            }

            return true;
        }
    }
}
