using VELDANIA;
using UnityEngine;
using Packet;
using Packet.DataType;
using Packet.Base;

namespace Packet
{
	/// <summary>
	/// Result of a slot move; the result codes for the destination are named MOVE rather than
	/// TARGET.
	/// </summary>
	public class PKTSkillDeckSlotMoveResult : JSONResultPacketBase
	{



		/// <summary>
		/// Starts as MAX (29) until a real code is set.
		/// </summary>
		public PKTSkillDeckSlotMoveResult () : base((int)(eResultCode.MAX))
		{

		}


		// 결과코드.
		public enum eResultCode : int
		{
			SUCCEED = 0,		// 성공.
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			INVALID_AUTH_KEY = 2,		// 클라이언트의 인증키가 유효하지 않음 
			DATABASE_ERROR = 3,		// 저장 프로시저에서 리턴한 에러코드. 
			CANNOT_LOAD_GAME_DATA = 4,		// 클라이언트가 보낸 ID 기준으로 서버에서 로드한 GameData Index가 없음 
			INVALID_CHARACTER_SN = 5,		// 캐릭터 SN 검증 실패.
			INVALID_SKILL_DECK_ID = 6,		// 건네받은 스킬덱ID가 유효하지 않음
			INVALID_MOVE_SKILL_TYPE = 7,		// 건네받은 스킬종류가 유효하지 않음 
			INVALID_MOVE_SKILL_FIND_KEY = 8,		// 건네받은 target스킬 고유키가 유효하지 않음.
			EQUAL_SKILL_DECK_SLOT_ID = 9,		// 스왑하는 슬롯ID가 같음 
			NOT_SKILL_DECK_SLOT_MOVE_MATERIAL_TYPE = 10,		// 스킬 덱슬롯 이동 재료의 타입이 아님 
			SOURCE_SKILL_DECK_SLOT_IS_EMPTY = 11,		// 이동 출발 대상의 스킬 슬롯이 비어있음.
			MOVE_SKILL_DECK_SLOT_IS_NOT_EMPTY = 12,		// 이동하고자하는 대상에 이미 스킬이 있음 
			CANNOT_FIND_SOURCE_SKILL_DECK_SLOT = 13,		// 출발 스킬덱 슬롯을 찾지 못함.
			CANNOT_FIND_MOVE_SKILL_DECK_SLOT = 14,		// 이동 스킬덱 슬롯을 찾지 못함. 
			ALREADY_MOVE_SKILL_MOVE_DECK_SLOT = 15,		// 이미 스킬을 이동 슬롯1 함. 
			NOT_ENABLE_SOURCE_SKILL_DECK_SLOT = 16,		// 출발 스킬덱 슬롯이 비활성 상태 
			NOT_ENABLE_MOVE_SKILL_DECK_SLOT = 17,		// 이동 스킬덱 슬롯이 비활성 상태 
			NO_NEED_EDIT_SOURCE_VALUE = 18,		// 스킬이동으로 출발의 value(id)가 변동되지 않습니다 
			NO_NEED_EDIT_MOVE_VALUE = 19,		// 스킬이동으로 이동의value(id)가 변동되지 않습니다. 
			INVLID_MOVE_SKILL_STORAGE_SLOT_ID = 20,		// 이동 하고자 하는 스킬창고의 id가 유효하지 않음을 알림 
			NOT_DEFINED_DB_RESULT_CODE = 21,		// 저장프로시저에서 정의되지 않은 DB result code. 

			UNKNOWN = 22,		// 알수 없는 결과 코드
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 23,		//패킷 검증 Redis 데이터를 갱신할 수 없음.[리스타트 가능]
			INVALID_RESEND_RESULT_PACKET_ID = 24,		//재전송 결과 패킷ID가 유효하지 않음.[리스타트 가능]
			INVALID_PACKET_SEQUENCE_NO = 25,		// 패킷 시퀀스 넘버가 유효하지 않음. [리스타트 가능]

			EXPIRED_AUTH_KEY_UPDATE_TIME = 26,		// 인증키 갱신 시간만료.[리스타트 가능]

			SYSTEM_ERROR = 27,		// 시스템 오류 
			/// <summary>
			/// Placed after SYSTEM_ERROR, with MAX one above it at 29.
			/// </summary>
			NOT_SETTING_TIME_GUILD_MATCHUP_DECK = 28, //  길드매치업 시간제한 덱 세팅이 되지않음
			MAX = 29,
		}


		public eResultCode ResultCode {
			// Values with no matching member read back as MAX.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode> ( this.PacketResultCode, eResultCode.MAX ); }
			set { this.PacketResultCode = (int)value; }
		}



		public override ePacketId GetPacketId ()
		{
			return ePacketId.PKTSkillDeckSlotMoveResult;
		}



		// 직렬화.
		public override string Marshal ()
		{
			return JsonFx.Json.JsonWriter.Serialize ( this );
		}



		// 역직렬화.
		public override IPacket Unmarshal ( string data )
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTSkillDeckSlotMoveResult> ( data );
		}



		// 리스타트 여부.
		public override bool IsRestart ()
		{
			// The restartable set here is 23 to 26, matched by name.
			if ( this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
			     || this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME ) {
				return true;
			}

			return false;
		}



		// 강제종료 여부.
		public override bool IsForceClose ()
		{
			// INVALID_AUTH_KEY is the only code that forces a disconnect.
			if ( this.ResultCode == eResultCode.INVALID_AUTH_KEY ) {
				return true;
			}

			return false;
		}



		// 인증키 유효 여부.
		public override bool IsInvalidAuthKey ()
		{
			if ( this.ResultCode != eResultCode.INVALID_AUTH_KEY ) {
				return false;
			}

			return true;
		}



		// 인증키 갱신 시간 만료 여부.
		public override bool IsExpiredAuthKeyUpdateTime ()
		{
			if ( this.ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME ) {
				return false;
			}

			return true;
		}



		// DB분산서버 정보 입력 오류
		public override void SetResultCodeToCannotFindGameDBDistributionData ()
		{
			this.ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}



		// 인증키 갱신 시간 만료 코드로 결과 코드 세팅.
		public override void SetResultCodeToExpiredAuthKeyUpdateTime ()
		{
			this.ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}



		// 인증키 유효하지 않음 코드로 결과 코드 세팅.
		public override void SetResultCodeToInvalidAuthKey ()
		{
			this.ResultCode = eResultCode.INVALID_AUTH_KEY;
		}



		// 알수 없음 코드로 결과 코드 세팅.
		public override void SetResultCodeToUnknown ()
		{
			this.ResultCode = eResultCode.UNKNOWN;
		}



		// 패킷 검증 Redis 데이터 갱신 불가 코드로 결과 코드 세팅.
		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData ()
		{
			this.ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}



		// 재전송 결과 패킷 ID 유효하지 않음 코드로 결과 코드 세팅.
		public override void SetResultCodeToInvalidResendResultPacketId ()
		{
			this.ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}



		// 패킷 시퀀스 번호 유효하지 않음 코드로 결과 코드 세팅.
		public override void SetResultCodeToInvalidPacketSequenceNo ()
		{
			this.ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}



		// 시스템 오류로 결과 코드 세팅.
		public override void SetSystemError ()
		{
			this.ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
}
