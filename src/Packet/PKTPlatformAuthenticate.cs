//=================================================================================================
//! @file	: PKTPlatformAuthenticate.cs
//! @date	: 2013/07/20
//! @brief	: 클라이언트에서 플랫폼 인증에 사용하는 패킷
//=================================================================================================


using Packet.Base;

using Packet.DataType;
using Packet.Define;


namespace Packet
{
	//=================================================================================================
	//! @brief	: 클라이언트에서 플랫폼 인증에 사용하는 패킷
	//=================================================================================================
	public class PKTPlatformAuthenticate : JSONWebPacketBase
	{
		/// <summary>
		/// The fields default to empty and Max so the JSON always carries every key.
		/// </summary>
		public PKTPlatformAuthenticate()
		{
			DeviceType		= eDeviceType.MAX;
			AccessToken		= string.Empty;
			PlatformType	= ePlatformType.Max;
			AccountId		= string.Empty;
		}

		public eDeviceType	DeviceType		{ get; set; }
		/// <summary>
		/// Left empty for a guest account.
		/// </summary>
		public string		AccessToken		{ get; set; }			// 퍼블리셔에서 받은 엑세스 토큰 . 임시 계정일 경우에는 비워둔다.
		public ePlatformType	PlatformType	{ get; set; }
		public string		AccountId		{ get; set; }			// 플랫폼의 계정 ID (페이스북 Id)
		
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTPlatformAuthenticate;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTPlatformAuthenticate>(data);
		}
	}
}
