//=================================================================================================
//! @file		: PKTPlatformLinkedCheck.cs
//! @date		: 2013/07/20
//! @brief		: 클라이언트에서 플랫폼 연동 정보를 요청하는 패킷.
//!				  -> C2S_PLATFORM_LINKED_CHECK
//=================================================================================================


using Packet.Base;

using Packet.DataType;
using Packet.Define;


namespace Packet
{
	//=================================================================================================
	//! @brief	: 클라이언트에서 플랫폼 연동 정보를 요청하는 패킷
	//=================================================================================================
	public class PKTPlatformLinkedCheck : JSONWebPacketBase
	{
		/// <summary>
		/// The class has no properties of its own, so Marshal writes only what the base class
		/// exposes, and the request carries no platform or account fields.
		/// </summary>
		public PKTPlatformLinkedCheck()
		{
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTPlatformLinkedCheck;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		/// <summary>
		/// Returns a new instance built from data rather than filling this one.
		/// </summary>
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTPlatformLinkedCheck>(data);
		}
	}
}
