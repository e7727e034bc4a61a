//=================================================================================================
//! @file		: PKTPlatformLinking.cs
//! @date		: 2013/07/20
//! @brief		: 클라이언트가 플랫폼 연동을 요청하는 패킷
//!				  <- C2S_LINKING
//!				  <- S2C_LINKING_RESULT
//=================================================================================================


using Packet.Base;

using Packet.DataType;
using Packet.Define;


namespace Packet
{
	//=================================================================================================
	//! @brief	: 클라이언트가 플랫폼 연동을 요청하는 패킷
	//=================================================================================================
	public class PKTPlatformLinking : JSONWebPacketBase
	{
		/// <summary>
		/// PlatformType starts at Max, so the caller must set a real platform before sending.
		/// </summary>
		public PKTPlatformLinking()
		{
			AccessToken		= string.Empty;
			PlatformType	= ePlatformType.Max;
			AccountId		= string.Empty;
		}

		/// <summary>
		/// Left empty when there is no publisher token.
		/// </summary>
		public string		AccessToken		{ get; set; }			// 퍼블리셔에서 받은 엑세스 토큰 . 임시 계정일 경우에는 비워둔다.
		public ePlatformType	PlatformType	{ get; set; }
		public string		AccountId		{ get; set; }			// 플랫폼의 계정 ID (페이스북 Id)
		
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTPlatformLinking;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTPlatformLinking>(data);
		}
	}
}
