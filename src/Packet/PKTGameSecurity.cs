/*
 * Carries a deck id, two character security records (one held in the field named for the peer) and
 * string-keyed skill and item security maps as plain public fields. JsonWriter serializes these
 * fields, and JsonReader reads them back into a new packet.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Packet;
using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTGameSecurity : JSONWebPacketBase
    {
        public int DeckId;
        public CharacterSecurityData CharacterSecurityData;
        public CharacterSecurityData PeerCharacterSecurityData;
        public Dictionary<string, SkillSecurityData> SkillSecurityDataMap;
        public Dictionary<string, ItemSecurityData> ItemSecurityDataMap;

        public PKTGameSecurity()
        {
            // Every member starts non-null, so a fresh packet serializes with empty objects and
            // maps rather than nulls.
            DeckId = 0;
            CharacterSecurityData = new CharacterSecurityData();
            PeerCharacterSecurityData = new CharacterSecurityData();
            SkillSecurityDataMap = new Dictionary<string, SkillSecurityData>();
            ItemSecurityDataMap = new Dictionary<string, ItemSecurityData>();
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGameSecurity;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTGameSecurity>(data);
        }
    }
}
