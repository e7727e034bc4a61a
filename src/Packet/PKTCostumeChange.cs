/*
 * Request packet asking for a character's costume to change. It carries the character serial
 * number, the costume index and the character index, all starting at 0, and converts itself to and
 * from JSON with JsonFx.
 */
using UnityEngine;
using JsonFx.Json;
using VELDANIA;

using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTCostumeChange : JSONWebPacketBase
    {
        //-------------------------------------------------------------------------------------------------------
        public PKTCostumeChange()
        {
            CharacterSN = 0;
            CostumeIndex = 0;
            CharacterIndex = 0;
        }

        //-------------------------------------------------------------------------------------------------------
        public long CharacterSN { get; set; }
        public int CostumeIndex { get; set; }
        public int CharacterIndex { get; set; }


        //-------------------------------------------------------------------------------------------------------
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCostumeChange;
        }
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Parses the text into a new request object instead of filling this one, so the caller
            // must use the return value.
            return JsonReader.Deserialize<PKTCostumeChange>(data);
        }
    }
}
