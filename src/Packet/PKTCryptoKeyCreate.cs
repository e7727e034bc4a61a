/*
 * Request packet sent to create a crypto key: it names a platform type and an account id and
 * round-trips itself through JsonFx JSON.
 */
using System.Xml.Serialization;

using Packet.Base;
using Packet.DataType;

using JsonFx.Json;

namespace Packet
{
    public class PKTCryptoKeyCreate : JSONWebPacketBase
    {
        public PKTCryptoKeyCreate()
        {
			// Both fields start as placeholders, the enum's Max member and an empty string, until
			// the sender fills them.
			PlatformType = ePlatformType.Max;
			
			AccountId = string.Empty;
		}
        
	 	public ePlatformType PlatformType { 
	 		get;
	 		set;
		}
		
		public string AccountId {
			get;
			set;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTCryptoKeyCreate;
		}
		
		public override string Marshal()
		{
			return JsonWriter.Serialize( this );
		}
		
		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize<PKTCryptoKeyCreate>( data );
		}
	}
}
