//=================================================================================================
//! @file		: PKTGameLogin.cs
//! @date		: 2013/07/20
//! @brief		: 클라이언트가 로그인 하는 패킷
//=================================================================================================


using Packet.Base;

using Packet.DataType;
using Packet.Define;


namespace Packet
{
	//=================================================================================================
	//! @brief	: 클라이언트가 로그인 하는 패킷
	//=================================================================================================
	public class PKTGameLogin : JSONWebPacketBase
	{
		/// <summary>
		/// Every string starts as string.Empty and every enum as its MAX or Max member, so none of
		/// them is null when the packet is serialized before the caller fills it in.
		/// </summary>
		public PKTGameLogin()
		{
			DeviceType		= eDeviceType.MAX;
			PushToken		= string.Empty;
			AccessToken		= string.Empty;
			PushAlarm		= ePushAlarm.Max;
			PlatformType	= ePlatformType.Max;
			PhoneNumber		= string.Empty;
			AccountId		= string.Empty;
			MarketType		= eMarketType.Max;
			AdvertisingId	= string.Empty;
			CountryType		= string.Empty;
			DeviceInfo		= string.Empty;
			OSInfo			= string.Empty;
		}

		public eDeviceType	DeviceType		{ get; set; }
		public string		PushToken		{ get; set; }
		public string		AccessToken		{ get; set; }			// 퍼블리셔에서 받은 엑세스 토큰 . 임시 계정일 경우에는 비워둔다.
		public ePushAlarm	PushAlarm		{ get; set; }
		public ePlatformType	PlatformType	{ get; set; }
		public string		PhoneNumber		{ get; set; }
		public string		AccountId		{ get; set; }			// 플랫폼의 계정 ID (페이스북 Id)
		public eMarketType	MarketType		{ get; set; }			//Market Info
		public string		AdvertisingId	{ get; set; }			//iOS 
		public string		CountryType		{ get; set; }
		public string		DeviceInfo		{ get; set; }
		public string		OSInfo			{ get; set; }	
		
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGameLogin;
		}

		/// <summary>
		/// Serializes the public properties of this object, so renaming any of them changes the
		/// JSON keys that are sent.
		/// </summary>
		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		/// <summary>
		/// JsonReader builds a fresh PKTGameLogin from data and leaves the instance this is called
		/// on unchanged, so callers must use the returned IPacket.
		/// </summary>
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGameLogin>(data);
		}
	}
}
