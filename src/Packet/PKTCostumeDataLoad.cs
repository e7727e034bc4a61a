/*
 * Request packet for loading costume data. It sends a single LastIndex value, which starts at 0,
 * and converts itself to and from JSON with JsonFx.
 */
using UnityEngine;
using JsonFx.Json;
using VELDANIA;

using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTCostumeDataLoad : JSONWebPacketBase
    {
        public PKTCostumeDataLoad()
        {
            LastIndex = 0;
        }

        //-------------------------------------------------------------------------------------------------------
        public int LastIndex { get; set; }

        //-------------------------------------------------------------------------------------------------------
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCostumeDataLoad;
        }
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Returns a new request parsed from the text instead of filling this one.
            return JsonReader.Deserialize<PKTCostumeDataLoad>(data);
        }
    }
}
