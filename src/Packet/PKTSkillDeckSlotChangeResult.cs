using VELDANIA;
using UnityEngine;
using Packet;
using Packet.DataType;
using Packet.Base;

namespace Packet
{
	/// <summary>
	/// Result of a slot swap; it reports failures for the source and target sides separately.
	/// </summary>
	public class PKTSkillDeckSlotChangeResult : JSONResultPacketBase
	{



		/// <summary>
		/// Starts as MAX (34) until a real code is set.
		/// </summary>
		public PKTSkillDeckSlotChangeResult () : base((int)(eResultCode.MAX))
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
			INVALID_SOURCE_SKILL_STORAGE_SLOT_ID = 6,		// 스킬슬롯을 이동시킬때 변경하고자하는 스킬창고 슬롯아이디가 유효하지 않음
			INVALID_TARGET_SKILL_STORAGE_SLOT_ID = 7,		// 스킬슬롯을 이동시킬때 변경하고자하는 스킬창고 슬롯아이디가 유효하지 않음
			INVALID_SKILL_DECK_ID = 8,		// 건네받은 스킬덱ID가 유효하지 않음
			INVALID_SOURCE_SKILL_TYPE = 9,		// 건네받은 스킬종류가 유효하지 않음 
			INVALID_TARGET_SKILL_TYPE = 10,		// 건네받은 스킬종류가 유효하지 않음 
			INVALID_SOURCE_SKILL_FIND_KEY = 11,		// 건네받은 source스킬 고유키가 유효하지 않음.
			INVALID_TARGET_SKILL_FIND_KEY = 12,		// 건네받은 target스킬 고유키가 유효하지 않음.
			NOT_SKILL_DECK_SLOT_CHNAGE_MATERIAL_TYPE = 13,		// 스킬 덱슬롯 변경 재료의 타입이 아님 
			SOURCE_SKILL_DECK_SLOT_IS_EMPTY = 14,		// 교환 대상의 원본 스킬 슬롯이 비어 있음.
			TARGET_SKILL_DECK_SLOT_IS_EMPTY = 15,		// 교환 대상의 타겟 스킬 슬롯이 비어 있음.
			CANNOT_FIND_SOURCE_SKILL_DECK_SLOT = 16,		// 원본 스킬덱 슬롯을 찾지 못함.
			CANNOT_FIND_TARGET_SKILL_DECK_SLOT = 17,		// 타겟 스킬덱 슬롯을 찾지 못함. 
			ALREADY_SOURCE_SKILL_CHANGE_DECK_SLOT = 18,		// 이미 원본 스킬을 교환함. 
			ALREADY_TARGET_SKILL_CHANGE_DECK_SLOT = 19,		// 이미 타겟 스킬을 교환함. 
			NOT_ENABLE_SOURCE_SKILL_DECK_SLOT = 20,		// 원본 스킬덱 슬롯이 비활성 상태 
			NOT_ENABLE_TARGET_SKILL_DECK_SLOT = 21,		// 타겟 스킬덱 슬롯이 비활성 상태 
			EQUAL_SKILL_DECK_SLOT_ID = 22,		// 스왑하는 슬롯ID가 같음 
			EQUAL_SKILL_STORAGE_SLOT_ID = 23,		// 교환하는 스킬ID가 동일합니다.
			NO_NEED_EDIT_SOURCE_VALUE = 24,		// 스킬교체로 출발의 value(id)가 변동되지 않습니다. 
			NO_NEED_EDIT_TARGET_VALUE = 25,		// 스킬교체로 종료의 value(id)가 변동되지 않습니다. 
			NOT_DEFINED_DB_RESULT_CODE = 26,		// 저장프로시저에서 정의되지 않은 DB result code. 

			UNKNOWN = 27,		// 알수 없는 결과 코드
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 28,		//패킷 검증 Redis 데이터를 갱신할 수 없음.[리스타트 가능]
			INVALID_RESEND_RESULT_PACKET_ID = 29,		//재전송 결과 패킷ID가 유효하지 않음.[리스타트 가능]
			INVALID_PACKET_SEQUENCE_NO = 30,		// 패킷 시퀀스 넘버가 유효하지 않음. [리스타트 가능]

			EXPIRED_AUTH_KEY_UPDATE_TIME = 31,		// 인증키 갱신 시간만료.[리스타트 가능]

			SYSTEM_ERROR = 32,		// 시스템 오류 
			/// <summary>
			/// Added after SYSTEM_ERROR, so it sits at 33 and MAX moves to 34; new codes should be
			/// added in the same way, before MAX.
			/// </summary>
			NOT_SETTING_TIME_GUILD_MATCHUP_DECK = 33, //  길드매치업 시간제한 덱 세팅이 되지않음
			MAX = 34,
		}


		public eResultCode ResultCode {
			// Out-of-range integers read back as MAX.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode> ( this.PacketResultCode, eResultCode.MAX ); }
			set { this.PacketResultCode = (int)value; }
		}



		public override ePacketId GetPacketId ()
		{
			return ePacketId.PKTSkillDeckSlotChangeResult;
		}



		// 직렬화.
		public override string Marshal ()
		{
			return JsonFx.Json.JsonWriter.Serialize ( this );
		}



		// 역직렬화.
		public override IPacket Unmarshal ( string data )
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTSkillDeckSlotChangeResult> ( data );
		}



		// 리스타트 여부.
		public override bool IsRestart ()
		{
			// The same four restartable codes by name; their numbers here are 28 to 31.
			if ( this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
			     || this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME ) {
				return true;
			}

			return false;
		}



		// 강제종료 여부.
		public override bool IsForceClose ()
		{
			// INVALID_AUTH_KEY (2) is the only code that forces a disconnect.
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
