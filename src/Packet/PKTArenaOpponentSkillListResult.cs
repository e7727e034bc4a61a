/*
 * Result packet answering PKTArenaOpponentSkillList with the opponent's skill storage and a result
 * code held as an int in the base class. ResultCode converts between that int and this packet's
 * eResultCode. The Is... checks read through ResultCode and the SetResultCodeTo... overrides write
 * through it, so shared handling code can report generic failures in this packet's own numbering.
 */
namespace Packet
{
    public class PKTArenaOpponentSkillListResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Sixteen real codes make MAX 16. Past 7 the numbering diverges from the siblings, e.g. 12
        /// is INVALID_PACKET_SEQUENCE_NO here but EXPIRED_AUTH_KEY_UPDATE_TIME in
        /// PKTArenaOpponentVisitResult.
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
            INVALID_OPPONENT_ACCOUNT_DATA_TO_REDIS = 8,
            CANNOT_FIND_FRIEND_DB_DISTRIBUTION_DATA = 9,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 10,
            INVALID_RESEND_RESULT_PACKET_ID = 11,
            INVALID_PACKET_SEQUENCE_NO = 12,
            CANNOT_FIND_OPPONENT_PLAYER_DATA = 13,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 14,
            SYSTEM_ERROR = 15,
            MAX = 16,
        }

        public eResultCode ResultCode
        {
            // Reads pass MAX as ParseEnum's second argument; writes cast the enum to int.
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public Data.SkillStorageData SkillStorageData { get; set; }

        /// <summary>
        /// SkillStorageData is created here, so a new result starts with a non-null container
        /// whatever the outcome.
        /// </summary>
        public PKTArenaOpponentSkillListResult()
            : base((int)eResultCode.MAX)
        {
            SkillStorageData = new Data.SkillStorageData();
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaOpponentSkillListResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            // Returns a new object built from the JSON; this instance is not modified.
            return JsonFx.Json.JsonReader.Deserialize<PKTArenaOpponentSkillListResult>(data);
        }

        /// <summary>
        /// Restart is asked for on codes 12, 11, 10 and 14. For example,
        /// EXPIRED_AUTH_KEY_UPDATE_TIME (14) returns true here and also from
        /// IsExpiredAuthKeyUpdateTime.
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
        /// Only INVALID_AUTH_KEY forces a close; IsInvalidAuthKey tests the same single code.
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
        /// The setters each store one fixed code; SetSystemError below stores 15 in this packet.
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
