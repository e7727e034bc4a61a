/*
 * A guild chat login request carrying the player's nickname and guild name, converted to and from
 * JSON through JsonFx and tagged with its own packet id.
 */
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTGuildChatLogin : JSONWebPacketBase
    {
        #region Method

        public PKTGuildChatLogin() : base()
        {
            // Both strings start empty rather than null, so an unset field is sent as "".
            NickName = string.Empty;
            GuildName = string.Empty;
        }

        #endregion Method

        #region Property

        public string NickName { get; set; }

        public string GuildName { get; set; }

        #endregion Property

        #region Override Method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildChatLogin;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Builds and returns a new PKTGuildChatLogin from the JSON text.
            return JsonReader.Deserialize<PKTGuildChatLogin>(data);
        }

        #endregion Override Method
    }
}
