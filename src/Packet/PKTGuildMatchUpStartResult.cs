/*
 * Result of starting a match-up battle, returning the guild serial, stage power data, a mission
 * data list and a new-mail flag. ResultCode keeps the outcome as an integer. The Is... methods let
 * the caller decide on a restart or a forced close, and the SetResultCodeTo... methods record
 * generic failures using this class's numbering. JsonFx serializes and reads back the whole
 * object.
 */
namespace Packet
{
    /// <summary>
    /// 길드 대전 시작 결과를 돌려주는 패킷
    /// </summary>
    public class PKTGuildMatchUpStartResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Creates an empty StagePowerData and MissionDataList so neither is null on a new result;
        /// GuildSN is left at its default 0, and MAX (21) goes to the base as an integer.
        /// </summary>
        public PKTGuildMatchUpStartResult() : base((int)eResultCode.MAX)
        {
            StagePowerData = new Packet.Data.StagePowerData();
            MissionDataList = new Packet.Data.MissionDataList();
            NewMailReceived = false;
        }
        /// <summary>
        /// Codes are stored by number and numbered per class: NOT_ENOUGH_POWER and
        /// CANNOT_CHALLENGED appear only here, and INVALID_MATCH_UP_SEQUENCE_NO is 18 here but 17
        /// in the opponent list result.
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
            NOT_ENOUGH_POWER = 8,
            NOT_GUILD_MEMBER = 9,
            CLOSE_SEASON = 10,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 11,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 12,
            INVALID_RESEND_RESULT_PACKET_ID = 13,
            INVALID_PACKET_SEQUENCE_NO = 14,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 15,
            INACTIVE_SERVICE = 16,
            BREAK_TIME = 17,
            INVALID_MATCH_UP_SEQUENCE_NO = 18,
            CANNOT_CHALLENGED = 19,
            SYSTEM_ERROR = 20,
            MAX = 21,
        }
        /// <summary>
        /// Setting NOT_ENOUGH_POWER stores 8; reading passes PacketResultCode and MAX to
        /// EnumUtility.ParseEnum.
        /// </summary>
        public eResultCode ResultCode
        {
            get { return (eResultCode)VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        public long GuildSN { get; set; }
        public Packet.Data.StagePowerData StagePowerData { get; set; }
        public Packet.Data.MissionDataList MissionDataList { get; set; }
        public bool NewMailReceived { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpStartResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// The parsed result is a new object; nothing on this instance changes.
        /// </summary>
        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpStartResult>(data);
        }

        /// <summary>
        /// True only for the sequence, resend, validation-data and expired-key codes; battle
        /// failures such as NOT_ENOUGH_POWER or CANNOT_CHALLENGED give false.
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
        /// INVALID_AUTH_KEY (2) is the only code that returns true.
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
        /// Stores CANNOT_FIND_DB_DISTRIBUTION_DATA (1) rather than
        /// CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA (11).
        /// </summary>
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        /// <summary>
        /// EXPIRED_AUTH_KEY_UPDATE_TIME is 15 here; after this call IsRestart is true and
        /// IsForceClose is false.
        /// </summary>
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
        /// Stores 20, this class's SYSTEM_ERROR.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
