/*
 * Asks the server to sell the items in the listed storage slots; it carries only those slot ids
 * and converts itself to and from JSON with JsonFx.
 */
using System.Collections.Generic;

using Packet.Base;

namespace Packet
{
	//------------------------------------------------
	public class PKTItemSell : JSONWebPacketBase
	{
		// message PKTItemSell : IPacket
		//{
	    //     repeated int itemStorageSlotIds = 1;
		//}

		//----------------------------------------------
		public PKTItemSell()
		{
			// The list starts empty rather than null, so a caller can add slot ids right away and
			// an empty request still serializes as a list.
			ItemStorageSlotIdList = new List<int>();
		}

		//----------------------------------------------
		public List<int> ItemStorageSlotIdList
		{
			get; set;
		}

		//----------------------------------------------
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemSell;
		}

		//----------------------------------------------
		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		//----------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTItemSell>(data);
		}
	}
}
