/*
 * Groups one player's authentication, packet validation, stage security, arena security and guild
 * match-up security data. The constructor creates all five parts, so none of them starts null.
 */
using Packet;
using Packet.Define;
using Packet.DataType;

namespace Packet.Data.Redis
{
    public class PlayerRedisData
    {
        public AuthenticationData AuthenticationData { get; set; }
        public PacketValidationRedisData PacketValidationData { get; set; }
        public StageSecurityData StageSecurityData { get; set; }
        public ArenaSecurityRedisData ArenaSecurityData { get; set; }

        public GuildMatchUpSecurityRedisData GuildMatchUpSecurityRedisData { get; set; }


        public PlayerRedisData()
        {
            AuthenticationData = new AuthenticationData();
            // PacketValidationRedisData and GuildMatchUpSecurityRedisData come back in their reset
            // state, because their constructors call Initialize.
            PacketValidationData = new PacketValidationRedisData();
            StageSecurityData = new StageSecurityData();
            ArenaSecurityData = new ArenaSecurityRedisData();
            GuildMatchUpSecurityRedisData = new GuildMatchUpSecurityRedisData();
        }
    }
}
