using VELDANIA;
using UnityEngine;
using Packet;
using Packet.DataType;
using Packet.Data;
using Packet.Base;

namespace Packet
{
	/// <summary>
	/// Result of a craft request. Its codes differ in number from the other skill results, so
	/// values cannot be shared across packet types.
	/// </summary>
	public class PKTSkillCraftResult : JSONResultPacketBase
	{



		public PKTSkillCraftResult () : base((int)(eResultCode.MAX))
		{
			// Starts with an empty SkillData rather than null, so reading newSkillData never meets
			// null before deserialization.
			this.newSkillData = new SkillData();
			this.newSkillStorageSlotId = 0;
			this.Gold = 0;

		}


		// 결과 코드 
		public enum eResultCode : int
		{
			SUCCEED = 0,		// 성공 
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			INVALID_AUTH_KEY = 2,		// 인증키 오류 
			DATABASE_ERROR = 3,		// 시스템 오류. DB서버에서 일어버림. 
			CANNOT_LOAD_GAME_DATA = 4,		// 게임 데이터 로드 실패.
			CANNOT_DELETE_SKILL = 5,		// 스킬 삭제 실패.
			CANNOT_UPDATE_SKILL = 6,		// 스킬 업데이트 실패.
			CANNOT_INSERT_SKILL = 7,		// 스킬 삽입 실패.
			CANNOT_UPDATE_PROPERTY = 8,		// 재화 변경 실패.
			INVALID_MATERIAL_SKILL_INDEX = 9,		// 재료 스킬 인덱스 유효하지 않음 
			INVALID_MATERIAL_SKILL_FIND_KEY = 10,		// 재료 스킬 고유 키 유효하지 않음
			INVALID_SKILL_CRAFT_INFO = 11,		// 스킬 코스트 유효하지 않음.
			NOT_ENOUGH_GOLD = 12,		// 골드가 충분하지 않음. 
			NOT_ENOUGH_CRAFT_COUNT = 13,		// 코스트가 충분하지 않음. 
			NOT_MATERIAL_SKILL_TYPE = 14,		// 재료 스킬 종류가 아님 
			NOT_MAKING_MATERIAL_SKILL_TYPE = 15,		// 만들수 있는 스킬 종류가 아님 
			CANNOT_DECREASE_GOLD = 16,		// 골드 차감 실패 
			CANNOT_CREATE_SKILL = 17,		// 스킬 생성에 실패 
			NOT_DEFINED_DB_RESULT_CODE = 18,		// 저장프로시저에서 정의되지 않은 DB result code. 

			UNKNOWN = 19,		// 알수 없는 결과 코드
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 20,		// 패킷 검증 Redis 데이터를 갱신할 수 없음.[리스타트 가능]
			INVALID_RESEND_RESULT_PACKET_ID = 21,		// 재전송 결과 패킷ID가 유효하지 않음.[리스타트 가능]
			INVALID_PACKET_SEQUENCE_NO = 22,		// 패킷 시퀀스 넘버가 유효하지 않음. [리스타트 가능]
			CANNOT_UPDATE_SKILL_RECORD = 23,		// 스킬 강화기록 갱신에 실패.
			NOT_ENOUGH_SKILL_STORAGE = 24,		// 현재캐릭터의 스킬 보유량이 부족하여 스킬 조합을 해줄 수 없음

			EXPIRED_AUTH_KEY_UPDATE_TIME = 25,		// 인증키 갱신 시간만료.[리스타트 가능]

			SYSTEM_ERROR = 26,		// 시스템 오류 
			/// <summary>
			/// Here MAX is 27; it must stay one above SYSTEM_ERROR (26).
			/// </summary>
			MAX = 27,
		}


		public eResultCode ResultCode {
			// Unknown integers fall back to MAX, same as the other results.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode> ( this.PacketResultCode, eResultCode.MAX ); }
			set { this.PacketResultCode = (int)value; }
		}

		// 만들어낸새로운스킬정보
		public SkillData newSkillData { get; set; }

		// 생성된스킬이들어가는인벤
		public int newSkillStorageSlotId { get; set; }

		// 현재 캐릭터 골드
		public int Gold { get; set; }



		public override ePacketId GetPacketId ()
		{
			return ePacketId.PKTSkillCraftResult;
		}



		// 직렬화.
		public override string Marshal ()
		{
			return JsonFx.Json.JsonWriter.Serialize ( this );
		}



		// 역직렬화.
		public override IPacket Unmarshal ( string data )
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTSkillCraftResult> ( data );
		}



		// 리스타트 여부.
		public override bool IsRestart ()
		{
			// EXPIRED_AUTH_KEY_UPDATE_TIME is 25 here but is still matched by name, so the
			// differing numbers per enum do not matter in this check.
			if ( this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
			     || this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME ) {
				return true;
			}

			return false;
		}



		// 강제종료 여부.
		public override bool IsForceClose ()
		{
			// Only an invalid auth key forces a disconnect.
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
