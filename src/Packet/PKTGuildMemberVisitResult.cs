/*
 * Returns the visited guild member's character setup as a JSON result packet: target kind, grade,
 * level, costume index, skill and item decks, talent map and the skill and item storages, plus an
 * integer result code kept by the base class. ResultCode converts that integer to and from this
 * packet's enum, and the predicates and setters all go through it. Marshal writes the whole object
 * with JsonFx and Unmarshal builds a new one from text.
 */
using Packet.Base;
using VELDANIA;
using Packet.Data;
using Packet.DataType;

namespace Packet
{
    public class PKTGuildMemberVisitResult : JSONResultPacketBase
    {
        /// <summary>
        /// Passes MAX (18) to the base class; the two enums start at their Max members and the
        /// numbers at zero, while each of the five nested containers gets a fresh instance so none
        /// is null on a new packet.
        /// </summary>
        public PKTGuildMemberVisitResult() : base((int)eResultCode.MAX)
        {
            CharacterTarget = Packet.DataType.eCharacterTarget.Max;
            ChracterGrade = eCharacterGrade.Max;
            CharacterLevel = 0;
            CostumeIndex = 0;
            SkillDeckData = new SkillDeckData();
            ItemDeckData = new ItemDeckData();
            CharacterTalentDataMap = new CharacterTalentDataMap();
            SkillStorageData = new SkillStorageData();
            ItemStorageData = new ItemStorageData();
        }

        public eResultCode ResultCode
        {
            get
            {
                // MAX is the fallback for ParseEnum; e.g. a stored 10 reads as NOT_GUILD_MEMBER.
                return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                PacketResultCode = (int)value;
            }
        }
        public eCharacterTarget CharacterTarget { get; set; }                           //! 캐릭터 구분
        /// <summary>
        /// ChracterGrade is spelled this way in the property name, which JsonFx uses as the JSON
        /// key, so renaming it changes the serialized field.
        /// </summary>
        public eCharacterGrade ChracterGrade { get; set; }                              //! 캐릭터 등급
        public int CharacterLevel { get; set; }                                         //! 캐릭터 레벨
        public int CostumeIndex { get; set; }                                           //! 코스튬 인덱스
        public SkillDeckData SkillDeckData { get; set; }    //! 스킬 덱
        public ItemDeckData ItemDeckData { get; set; }      //! 아이템 덱
        public CharacterTalentDataMap CharacterTalentDataMap { get; set; }              //! 캐릭터 특성 데이터
        public SkillStorageData SkillStorageData { get; set; }                          //! 계정 스킬 저장소
        public ItemStorageData ItemStorageData { get; set; }                            //! 아이템 저장소

        /// <summary>
        /// Shares its numbering with the item and skill list results, except that code 1 is named
        /// CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA here.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA = 1,
            CANNOT_FIND_MEMBER_GAME_DB_DISTRIBUTION_DATA = 2,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 3,
            INVALID_AUTH_KEY = 4,
            GAME_DATABASE_ERROR = 5,
            GUILD_DATABASE_ERROR = 6,
            CANNOT_LOAD_GAME_DATA = 7,
            CANNOT_FIND_ACCOUNT_INFO = 8,
            CANNOT_FIND_GUILD_DATA_INFO = 9,
            NOT_GUILD_MEMBER = 10,
            NOT_DEFINED_DB_RESULT_CODE = 11,
            
            UNKNOWN = 12,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 13,
            INVALID_RESEND_RESULT_PACKET_ID = 14,
            INVALID_PACKET_SEQUENCE_NO = 15,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 16,

            SYSTEM_ERROR = 17,
            MAX = 18,
        }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildMemberVisitResult;
		}

		public override string Marshal()
		{
            return JsonFx.Json.JsonWriter.Serialize(this);
		}

        public override IPacket Unmarshal(string data)
        {
            // Yields a separate deserialized packet, leaving this instance as it was.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMemberVisitResult>(data);
        }

        public override bool IsRestart()
        {
            // Restart is reported for codes 15, 14, 13 and 16; e.g. a 13 maps to
            // CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA and returns true.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            return false;
        }
        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            return false;
        }
        public override bool IsInvalidAuthKey()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            return false;
        }
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            return false;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Sets code 1; code 2 is produced by no setter in this class.
            ResultCode = eResultCode.CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA;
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
            // Sets 17, which is none of the restart or auth codes, so all four predicates return
            // false for it.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
	}
}
