/*
 * Reply to the account data load request. It bundles account, stage, mission, event, guild,
 * tutorial, mail, reward, VIP and tower values with a result code, and is written to and read from
 * JSON with JsonFx. ResultCode is a typed view over the base class's integer PacketResultCode,
 * which the classifiers and SetResultCodeTo... overrides all read or write. The constructor fills
 * every reference property, so a fresh instance has no null members before the server populates
 * it.
 */
using System;
using System.Xml.Serialization;

using Packet.Base;
using Packet.DataType;
using Packet.Data;

using VELDANIA;
using JsonFx.Json;

namespace Packet
{
	public class PKTAccountDataLoadResult : JSONResultPacketBase 
	{
		/// <summary>
		/// Sequential from SUCCEED = 0, so INVALID_AUTH_KEY is 3, EXPIRED_AUTH_KEY_UPDATE_TIME is
		/// 13 and MAX is 15. These values differ from the same names in other result packets, so a
		/// raw code only means something together with this packet type.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			CANNOT_LOAD_GAME_DATA,
			INVALID_AUTH_KEY,
			CANNOT_UPDATE_STAGE_CONSTRAINT_DATA,
			PLAYER_DATA_LOAD_FAILURE,
			GAME_DATABASE_ERROR,
			UNKNOWN,
			NOT_DEFINED_DB_RESULT_CODE,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			MISSION_REDIS_DATA_LOAD_FAILURE,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MAX,
		}
		
		public eResultCode ResultCode { 
			// Reads the shared int back through EnumUtility.ParseEnum with MAX as the second
			// argument; the setter stores the cast int, so SYSTEM_ERROR is written as 14.
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}
		
		public AccountData AccountData {
			get;
			set;
		}
		
		public StageOpenData StageOpenData {
			get;
			set;
		}

		public MissionDataList MissionDataList {
			get;
			set;
		}
		
		public RealTimeEventSystemDataList RealTimeEventSystemDataList
		{
			get;
			set;
		}

		public DateTime RealTimeEventLastSyncDateTime
		{
			get;
			set;
		}
		
		public string GuildName {
			get;
			set;
		}
		
		public int GuildContributePoint {
			get;
			set;
		}
		
		public string GuildNotice {
			get;
			set;
		}
		
		public TutorialDataList TutorialDataList {
			get;
			set;
		}
		
		public int TotalMailCount {
			get;
			set;
		}
		
		public DateTime MissionFirstWeekDateTime {
			get;
			set;
		}
		
		public RewardGainedData RewardGainedData {
			get;
			set;
		}
		
		public bool IsRewardGuildAttendance {
			get;
			set;
		}
		
		public byte MyVIPGrade {
			get;
			set;
		}
		
		public GuildMatchUpConfigData GuildMatchUpConfigData {
			get;
			set;
		}
		
		public int OrdealTowerResetGroup {
			get;
			set;
		}

		/// <summary>
		/// Passes (int)MAX, 15, to the base constructor. It then gives each object-typed property a
		/// new empty instance and each string an empty string, so code reading an unfilled result
		/// does not meet null.
		/// </summary>
		public PKTAccountDataLoadResult()  : base( (int)eResultCode.MAX )
        {
			AccountData = new AccountData();
			
			StageOpenData = new StageOpenData();
			
			MissionDataList = new MissionDataList();
			
			RealTimeEventSystemDataList = new RealTimeEventSystemDataList();
			
			// DateTime.MinValue and the new DateTime() used below hold the same value, zero ticks,
			// so both dates start at the earliest representable time.
			RealTimeEventLastSyncDateTime = DateTime.MinValue;
			
			GuildName = string.Empty;
			GuildContributePoint = 0;
			GuildNotice = string.Empty;
			
			TutorialDataList = new TutorialDataList();
			
			TotalMailCount = 0;
			
			MissionFirstWeekDateTime = new DateTime();

			RewardGainedData = new RewardGainedData();
			
			MyVIPGrade = 0;
			
			GuildMatchUpConfigData = new GuildMatchUpConfigData();
			
			OrdealTowerResetGroup = 0;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTAccountDataLoadResult;
		}
		
		public override string Marshal()
		{
			return JsonWriter.Serialize( this );
		}
		
		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize<PKTAccountDataLoadResult> ( data );
		}
		
		public override bool IsRestart()
		{
			// Restart covers the sequence, resend, validation-data and expired-key codes; an
			// invalid auth key is instead reported by IsForceClose.
			if( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || 
			    ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
			    ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
			    ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return true;
			return false;
		}
		
		public override bool IsForceClose()
		{
			if( ResultCode == eResultCode.INVALID_AUTH_KEY )
				return true;
			return false;
		}
		
		public override bool IsInvalidAuthKey()
		{
			// Mirrors IsForceClose in this class, since INVALID_AUTH_KEY is its only force-close
			// code.
			if( ResultCode != eResultCode.INVALID_AUTH_KEY )
				return false;
			return true;
		}
		
		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return false;
			return true;
		}
		
		/// <summary>
		/// Overrides of the base hooks; each replaces the stored code, so only the last call
		/// survives.
		/// </summary>
		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}
		
		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}
		
		public override void SetResultCodeToInvalidAuthKey()
		{
			ResultCode = eResultCode.INVALID_AUTH_KEY;
		}
		
		public override void SetResultCodeToUnknown()
		{
			ResultCode = eResultCode.UNKNOWN;
		}
		
		
		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}
		
		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}
		
		public override void SetSystemError()
		{
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
}
