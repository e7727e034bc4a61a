/*
 * Request packet that sends the nickname to create. It holds only the NickName string and converts
 * itself to and from JSON with JsonFx.
 */
using UnityEngine;
using JsonFx.Json;
using VELDANIA;

using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTNickNameCreate : JSONWebPacketBase
    {
        //-------------------------------------------------------------------------------------------------------
        public PKTNickNameCreate()
        {
            // An empty string keeps a fresh request's NickName non-null, so serializing it before
            // a name is set writes an empty value.
            NickName = string.Empty;
        }

        //-------------------------------------------------------------------------------------------------------
        public string NickName { get; set; }

        //-------------------------------------------------------------------------------------------------------
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTNickNameCreate;
        }
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Parses the text into a new request instead of filling this one.
            return JsonReader.Deserialize<PKTNickNameCreate>(data);
        }
    }
}
