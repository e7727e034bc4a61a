//=================================================================================================
//! @file		: PKTWithdrawSecession.cs
//! @date		: 2013/07/20
//! @brief		: 클라이언트가 회원 탈퇴를 요청하는 패킷
//!				  -> C2S_WITHDRAW_SECESSION
//=================================================================================================


using Packet.Base;


namespace Packet
{
	//=================================================================================================
	//! @brief	: 클라이언트가 회원 탈퇴를 요청하는 패킷
	//=================================================================================================
	public class PKTWithdrawSecession : JSONWebPacketBase
	{
		/// <summary>
		/// With no properties of its own, this request is distinguished only by the id from
		/// GetPacketId and by whatever the base class serializes.
		/// </summary>
		public PKTWithdrawSecession()
		{

		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTWithdrawSecession;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		/// <summary>
		/// Returns a new instance built from data and leaves this one unchanged.
		/// </summary>
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTWithdrawSecession>(data);
		}
	}
}
