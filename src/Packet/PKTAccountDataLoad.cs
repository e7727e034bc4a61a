/*
 * Request packet for loading account data: it adds a market type to the base fields and
 * round-trips itself through JsonFx JSON.
 */
using System.Xml.Serialization;

using UnityEngine;

using Packet.Base;
using Packet.DataType;
using Packet.Data;

using JsonFx.Json;

namespace Packet
{
    public class PKTAccountDataLoad : JSONWebPacketBase
    {
        public PKTAccountDataLoad()
        {
		 	// Starts at the enum's Max member until the sender assigns a market.
		 	MarketType = eMarketType.Max;
		}
        
	 	public eMarketType MarketType { 
	 		get;
	 		set;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTAccountDataLoad;
		}
		
		public override string Marshal()
		{
			return JsonWriter.Serialize( this );
		}
		
		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize<PKTAccountDataLoad>( data );
		}
	}
}
