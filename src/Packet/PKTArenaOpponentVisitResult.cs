/*
 * Result packet answering PKTArenaOpponentVisit with the opponent's character target, grade, level
 * and costume index, plus skill and item decks, storage and a talent map. It also holds a result
 * code as an int in the base class, which ResultCode converts to this packet's eResultCode. The
 * restart, close and auth checks and the SetResultCodeTo... overrides all work through ResultCode,
 * so shared code can set and test outcomes in this packet's numbering.
 */
using Packet.DataType;

namespace Packet
{
    public class PKTArenaOpponentVisitResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Codes 0 to 7 are shared with the sibling result packets; this enum is the shortest, so
        /// MAX is 14 and 13 means SYSTEM_ERROR here.
        /// </summary>
        public enum eResultCode : int
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            ACCOUNT_DATA_SAVE_FAILURE = 5,
            NOT_DEFINED_DB_RESULT_CODE = 6,
            UNKNOWN = 7,
            CANNOT_FIND_OPPONENT_DATA_TO_REDIS = 8,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 9,
            INVALID_RESEND_RESULT_PACKET_ID = 10,
            INVALID_PACKET_SEQUENCE_NO = 11,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 12,
            SYSTEM_ERROR = 13,
            MAX = 14,
        }

        public eResultCode ResultCode
        {
            // Reads pass MAX as ParseEnum's second argument; writes store the enum's int, e.g.
            // EXPIRED_AUTH_KEY_UPDATE_TIME stores 12.
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        /// <summary>
        /// eCharacterTarget and eCharacterGrade come from Packet.DataType, which the using
        /// directive at the top brings in.
        /// </summary>
        public eCharacterTarget CharacterTarget { get; set; }
        public eCharacterGrade CharacterGrade { get; set; }
        public int CharacterLevel { get; set; }
        public int CostumeIndex { get; set; }

        public Data.SkillDeckData SkillDeckData { get; set; }
        public Data.SkillStorageData SkillStorageData { get; set; }
        public Data.ItemDeckData ItemDeckData { get; set; }
        public Data.ItemStorageData ItemStorageData { get; set; }
        public Data.CharacterTalentDataMap CharacterTalentDataMap { get; set; }

        /// <summary>
        /// The two enums start at their Max members and level and costume at 0. Every container is
        /// created up front, so a new result holds no null containers even if a failure path fills
        /// nothing.
        /// </summary>
        public PKTArenaOpponentVisitResult()
            : base((int)eResultCode.MAX)
        {
            CharacterTarget = eCharacterTarget.Max;
            CharacterGrade = eCharacterGrade.Max;
            CharacterLevel = 0;
            CostumeIndex = 0;
            SkillDeckData = new Data.SkillDeckData();
            SkillStorageData = new Data.SkillStorageData();
            ItemDeckData = new Data.ItemDeckData();
            ItemStorageData = new Data.ItemStorageData();
            CharacterTalentDataMap = new Data.CharacterTalentDataMap();
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaOpponentVisitResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            // Returns a new object built from the JSON rather than filling this one.
            return JsonFx.Json.JsonReader.Deserialize<PKTArenaOpponentVisitResult>(data);
        }

        /// <summary>
        /// True for codes 11, 10, 9 and 12; any other value, SUCCEED or SYSTEM_ERROR included,
        /// returns false.
        /// </summary>
        public override bool IsRestart()
        {
            switch (ResultCode)
            {
                case eResultCode.INVALID_PACKET_SEQUENCE_NO:
                case eResultCode.INVALID_RESEND_RESULT_PACKET_ID:
                case eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA:
                case eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY, code 2, forces a close; IsInvalidAuthKey tests the same code.
        /// </summary>
        public override bool IsForceClose()
        {
            switch (ResultCode)
            {
                case eResultCode.INVALID_AUTH_KEY:
                    return true;
                default:
                    return false;
            }
        }

        public override bool IsInvalidAuthKey()
        {
            switch (ResultCode)
            {
                case eResultCode.INVALID_AUTH_KEY:
                    return true;
                default:
                    return false;
            }
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            switch (ResultCode)
            {
                case eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Each setter stores one fixed code for a generic condition raised elsewhere;
        /// SetSystemError below stores 13 here.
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
