/*
 * Defines the request for ultimately reinforcing a skill. It carries a source and a material skill
 * storage slot ID, both defaulting to 0, and is serialized to and from JSON through JsonFx under
 * the ID returned by GetPacketId.
 */
using JsonFx.Json;
using Packet.Base;
using Packet.Data;
// #CURRENCY-TYPE
namespace Packet
{
	public class PKTSkillUltimateReinforce : JSONWebPacketBase
    {
        public int SourceSkillStorageSlotId { get; set; }
        public int MaterialSkillStorageSlotId { get; set; }
                
        public PKTSkillUltimateReinforce()
        {
            SourceSkillStorageSlotId = 0;
            MaterialSkillStorageSlotId = 0;
        }

        #region Overrtide Method
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillUltimateReinforce;
        }

        public override string Marshal()
        {
            string sPacket = JsonWriter.Serialize( this );
            return sPacket;
        }

        public override IPacket Unmarshal( string data )
        {
            // Returns a newly deserialized instance rather than filling this one.
            PKTSkillUltimateReinforce cPacket = JsonReader.Deserialize< PKTSkillUltimateReinforce >( data );
            return cPacket;
        }
        #endregion
	}
}
