/*
 * Result of the season reward claim, returning the guild serial and a result code. Its
 * reward-specific failures include ALREADY_RECEIVED_REWARD, MAIL_BOX_FULL and INVALID_REQUEST. The
 * code is held as an integer behind ResultCode, and the Is... methods sort it into restart,
 * force-close and auth-key cases. The SetResultCodeTo... methods let shared code write a generic
 * failure in this class's numbering.
 */
namespace Packet
{
    /// <summary>
    /// 보상 수령처리를 위한 패킷 결과(with Web)
    /// </summary>
    public class PKTGuildMatchUpSeasonRewardReceiveResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Only GuildSN is set; MAX, 21 here, is passed to the base as an integer.
        /// </summary>
        public PKTGuildMatchUpSeasonRewardReceiveResult() : base((int)eResultCode.MAX)
        {
            GuildSN = 0;
        }
        /// <summary>
        /// Numbered independently of the other result classes: EXPIRED_AUTH_KEY_UPDATE_TIME is 14
        /// here, 11 in the opponent list result and 15 in the start result, so a stored number has
        /// meaning only with this enum.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            ACCOUNT_DATA_SAVE_FAILURE = 5,
            NOT_DEFINED_DB_RESULT_CODE = 6,
            UNKNOWN = 7,
            NOT_GUILD_MEMBER = 8,
            ALREADY_RECEIVED_REWARD = 9,
            MAIL_BOX_FULL = 10,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 11,
            INVALID_RESEND_RESULT_PACKET_ID = 12,
            INVALID_PACKET_SEQUENCE_NO = 13,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 14,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 15,
            CLOSE_SEASON = 16,
            INACTIVE_SERVICE = 17,
            BREAK_TIME = 18,
            SYSTEM_ERROR = 19,
            INVALID_REQUEST = 20,
            MAX = 21,
        }
        /// <summary>
        /// Setting MAIL_BOX_FULL stores 10 in PacketResultCode; reading converts that integer back
        /// through EnumUtility.ParseEnum with MAX passed alongside.
        /// </summary>
        public eResultCode ResultCode
        {
            get { return (eResultCode)VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        public long GuildSN { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpSeasonRewardReceiveResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Returns a fresh instance parsed from the JSON; this object stays as it was.
        /// </summary>
        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpSeasonRewardReceiveResult>(data);
        }

        /// <summary>
        /// Returns true for the four session codes only; ALREADY_RECEIVED_REWARD, MAIL_BOX_FULL and
        /// INVALID_REQUEST give false, as do SUCCEED and MAX.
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
        /// True for INVALID_AUTH_KEY alone.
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
            return (ResultCode == eResultCode.INVALID_AUTH_KEY);
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            return (ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME);
        }

        /// <summary>
        /// Writes CANNOT_FIND_DB_DISTRIBUTION_DATA (1), not the guild variant (15).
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

        /// <summary>
        /// Writes 19, this class's SYSTEM_ERROR.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
