/*
 * A chat message request holding the message kind and its text, converted to and from JSON through
 * JsonFx and tagged with its packet id.
 */
using System;
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTSay : JSONWebPacketBase
    {
        #region Method

        public PKTSay() : base()
        {
            // The message kind starts at its Max member and the text at an empty string, so an
            // unset PKTSay is sent with those values.
            ChatMessageType = eChatMessageType.Max;
            Message = string.Empty;
        }

        #endregion Method

        #region Property

        public eChatMessageType ChatMessageType { get; set; }

        public String Message { get; set; }

        #endregion Property

        #region Override Method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSay;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new PKTSay read from the JSON string.
            return JsonReader.Deserialize<PKTSay>(data);
        }

        #endregion Override Method
    }
}
