/*
 * Request packet that sends a nickname for checking. It holds just the NickName string and
 * converts itself to and from JSON with JsonFx.
 */
using UnityEngine;
using JsonFx.Json;
using VELDANIA;

using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTNickNameCheck : JSONWebPacketBase
    {
        //-------------------------------------------------------------------------------------------------------
        public PKTNickNameCheck()
        {
            // Starting from an empty string means serializing a request with no name set writes an
            // empty string rather than null.
            NickName = string.Empty;
        }

        //-------------------------------------------------------------------------------------------------------
        public string NickName { get; set; }

        //-------------------------------------------------------------------------------------------------------
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTNickNameCheck;
        }
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Returns a new request parsed from the text rather than filling this one.
            return JsonReader.Deserialize<PKTNickNameCheck>(data);
        }
    }
}
