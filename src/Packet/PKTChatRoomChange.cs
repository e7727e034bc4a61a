/*
 * Asks to move into the chat room named by NewChatRoomName, sent as a JSON web packet and
 * converted to and from JSON through JsonFx.
 */
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTChatRoomChange : JSONWebPacketBase
    {
        #region Field

        /// <summary>
        /// Unlike most packets here this is a public field, not a property.
        /// </summary>
        public string NewChatRoomName;

        #endregion Field

        #region Method

        public PKTChatRoomChange() : base()
        {
            // Starts as an empty string, so an unset name is sent as "" rather than null.
            NewChatRoomName = string.Empty;
        }

        #endregion Method

        #region Override Method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTChatRoomChange;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new PKTChatRoomChange built from the JSON text.
            return JsonReader.Deserialize<PKTChatRoomChange>(data);
        }

        #endregion Override Method
    }
}
