/*
 * Request packet that carries a single storage slot id, reports its fixed packet id, and converts
 * itself to and from JSON text through JsonFx.
 */
using VELDANIA;
using UnityEngine;
using Packet;
using Packet.DataType;
using Packet.Base;

namespace Packet
{
	public class PKTSkillCraft : JSONWebPacketBase
	{



		public PKTSkillCraft ()
		{
			this.SkillCraftStorageSlotId = 0;
		}



		// 재료스킬보관소슬롯ID
		public int SkillCraftStorageSlotId { get; set; }



		public override ePacketId GetPacketId ()
		{
			return ePacketId.PKTSkillCraft;
		}



		// 직렬화.
		public override string Marshal ()
		{
			return JsonFx.Json.JsonWriter.Serialize ( this );
		}



		// 역직렬화.
		public override IPacket Unmarshal ( string data )
		{
			// Builds and returns a new packet from the JSON; this instance's fields are not
			// changed.
			return JsonFx.Json.JsonReader.Deserialize<PKTSkillCraft> ( data );
		}
	}
}
