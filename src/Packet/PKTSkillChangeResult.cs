using VELDANIA;
using UnityEngine;
using Packet;
using Packet.DataType;
using Packet.Data;
using Packet.Base;

namespace Packet
{
	/// <summary>
	/// Response to a skill change request. The numeric values of eResultCode travel as
	/// PacketResultCode, so reordering or renumbering members breaks agreement with the server.
	/// </summary>
	public class PKTSkillChangeResult : JSONResultPacketBase
	{



		/// <summary>
		/// MAX is passed to the base as the initial result code, so a freshly built packet reads as
		/// MAX until a real code is set.
		/// </summary>
		public PKTSkillChangeResult () : base((int)(eResultCode.MAX))
		{
			// Grade starts at Max, so a packet whose JSON omits the grade can be told apart from
			// one carrying a real grade.
			this.CharacterGrade = eCharacterGrade.Max;

		}


		// 결과 코드 
		public enum eResultCode : int
		{
			SUCCEED = 0,		// 성공.
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			INVALID_AUTH_KEY = 2,		// 클라이언트의 인증키가 유효하지 않음 
			DATABASE_ERROR = 3,		// 시스템 오류. DB서버에서 일어버림. 
			CANNOT_LOAD_GAME_DATA = 4,		// 클라이언트가 보낸 ID 기준으로 서버에서 로드한 GameData Index가 없음 
			CANNOT_EQUIP_SKILL = 5,		// 스킬을 장착할 수 없음. 
			INVALID_CHARACTER_SN = 6,		// 캐릭터 SN 검증 실패.
			INVALID_SKILL_DECK_ID = 7,		// 건네받은 스킬덱ID가 유효하지 않음
			INVALID_SKILL_TYPE = 8,		// 건네받은 스킬종류가 유효하지 않음 
			INVALID_TARGET_SKILL_SLOT_ID = 9,		// 건네받은 TargetSkillSlotID가 유효하지 않음
			INVALID_SOURCE_SKILL_FIND_KEY = 10,		// 건네받은 source스킬 고유키가 유효하지 않음.
			INVALID_TARGET_SKILL_FIND_KEY = 11,		// 건네받은 target스킬 고유키가 유효하지 않음.
			CANNOT_FIND_SKILL_DECK_SLOT = 12,		// 여러개의 덱슬롯을 찾으려고 하나 하나도 찾지 못함.
			NOT_ENABLED_SKILL_DECK_SLOT = 13,		// 스킬 슬롯이 비활성되어 있음 
			NOT_CHANGE_MATERIAL_TYPE = 14,		// 스킬 변경자료 타입이 아님 
			EQUAL_SKILL_SLOT_ID = 15,		// 같은 슬롯 아이디로 변경할 수 없음 
			CANNOT_CHANGE_SKILL_SAME_SKILL_GROUP = 16,		// 같은 계열 스킬은 서로 장착할 수 없음 
			OHTER_CHARACTER_EQUIPPED_SKILL_DECK_SLOT = 17,		// 다른캐릭터가 착용하고 있는 슬롯
			EQUIPPED_SKILL_DECK_SLOT = 18,
			NOT_DEFINED_DB_RESULT_CODE = 19,		// 저장프로시저에서 정의되지 않은 DB result code. 

			UNKNOWN = 20,		// 알수 없는 결과 코드
			CANNOT_UPDATE_CHARACTER_GRADE = 21,		// 캐릭터 진급을 업데이트할 수 없음. 

			// 리스타트
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 22,		// 패킷 검증 Redis 데이터를 갱신할 수 없음.[리스타트 가능]
			INVALID_RESEND_RESULT_PACKET_ID = 23,		// 재전송 결과 패킷ID가 유효하지 않음.[리스타트 가능]
			INVALID_PACKET_SEQUENCE_NO = 24,		// 패킷 시퀀스 넘버가 유효하지 않음. [리스타트 가능]
			EXPIRED_AUTH_KEY_UPDATE_TIME = 25,		// 인증키 갱신 시간만료.[리스타트 가능]

			SYSTEM_ERROR = 26,		// 시스템 오류 
			NOT_SETTING_TIME_GUILD_MATCHUP_DECK = 27, //  길드매치업 시간제한 덱 세팅이 되지않음
			/// <summary>
			/// MAX must stay last and one above the highest real code, because it is both the
			/// constructor's initial value and the fallback when parsing.
			/// </summary>
			MAX = 28,
		}


		public eResultCode ResultCode {
			// An integer with no matching member reads back as MAX rather than throwing, so
			// callers should treat MAX as "unrecognised code".
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode> ( this.PacketResultCode, eResultCode.MAX ); }
			set { this.PacketResultCode = (int)value; }
		}



		// 캐릭터 진급 값
		public eCharacterGrade CharacterGrade { get; set; }



		public override ePacketId GetPacketId ()
		{
			return ePacketId.PKTSkillChangeResult;
		}



		// 직렬화.
		public override string Marshal ()
		{
			// Serializes the public properties, so renaming a property changes the JSON key the
			// server expects.
			return JsonFx.Json.JsonWriter.Serialize ( this );
		}



		// 역직렬화.
		public override IPacket Unmarshal ( string data )
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTSkillChangeResult> ( data );
		}



		// 리스타트 여부.
		public override bool IsRestart ()
		{
			// Exactly the four codes tagged restartable in the enum; adding a restartable code
			// means listing it here too.
			if ( this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
			     || this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME ) {
				return true;
			}

			return false;
		}



		// 강제종료 여부.
		public override bool IsForceClose ()
		{
			// Only INVALID_AUTH_KEY forces a disconnect; EXPIRED_AUTH_KEY_UPDATE_TIME restarts
			// instead.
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
