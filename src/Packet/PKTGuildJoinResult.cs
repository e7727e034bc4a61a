/*
 * Result of a guild join request, carrying Guild_SN and a GuildRequestData alongside the result
 * code, which the base class keeps as an integer. ResultCode converts that integer with ParseEnum
 * and writes back the cast enum. The overridden predicates and setters all go through ResultCode,
 * so they read and write that one stored value. Marshal writes the object with JsonFx, and
 * Unmarshal builds a separate instance from a JSON string.
 */
namespace Packet {

    public class PKTGuildJoinResult
        : Base.JSONResultPacketBase {

        /// <summary>
        /// MAX goes to the base as 24. Guild_SN starts at 0 and GuildRequestData as a new object,
        /// so reading a fresh result never meets null.
        /// </summary>
        public PKTGuildJoinResult()
            : base((int)eResultCode.MAX) {

            this.Guild_SN = 0;
            this.GuildRequestData = new Data.GuildRequestData();
        }

        public eResultCode ResultCode {
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode> (this.PacketResultCode, eResultCode.MAX); }
            set { this.PacketResultCode = (int)value; }
        }

        public long Guild_SN { get; set; }
        public Data.GuildRequestData GuildRequestData { get; set; }

        /// <summary>
        /// Values count up from 0: INVALID_AUTH_KEY is 3, GUILD_DATABASE_ERROR is 4 and
        /// GAME_DATABASE_ERROR is 5. These two database errors are in the opposite order from
        /// PKTGuildJoinPermitResult. GUILD_REQUEST_JOIN_MAX_COUNT is 17.
        /// </summary>
        public enum eResultCode {
            SUCCEED = 0,

            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,

            INVALID_AUTH_KEY,

            GUILD_DATABASE_ERROR,
            GAME_DATABASE_ERROR,

            CANNOT_LOAD_GAME_DATA,
            CANNOT_FIND_GUILD_DATA_INFO,
            OHTER_GUILD_MEMBER,
            ENABLED_FREE_JOIN_MODE,
            INVALID_GUILD_MEMBER_INFO,
            GUILD_MEMBER_MAX_COUNT_OVER,
            GUILD_JOIN_MAX_COUNT_OVER,
            CANNOT_INSERT_GUILD_JOIN,
            CANNOT_INSERT_GUILD_REQUEST,
            NOT_DEFINED_DB_RESULT_CODE,

            GUILD_UNDER_DROP_OUT_DATETIME,
            GUILD_REQUEST_JOIN_MAX_COUNT,

            UNKNOWN,

            /// <summary>
            /// These protocol codes take the implicit values 19 to 22, followed by SYSTEM_ERROR at
            /// 23 and MAX at 24.
            /// </summary>
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,

            SYSTEM_ERROR,

            MAX,
        };

        public override ePacketId GetPacketId() {
            return ePacketId.PKTGuildJoinResult;
        }

        public override string Marshal() {
            return JsonFx.Json.JsonWriter.Serialize (this);
        }

        public override Base.IPacket Unmarshal(string data) {
            return JsonFx.Json.JsonReader.Deserialize <PKTGuildJoinResult> (data);
        }

        public override bool IsRestart()
        {
            // Only these four protocol codes request a restart. Join-specific failures such as
            // GUILD_JOIN_MAX_COUNT_OVER return false.
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override bool IsForceClose()
        {
            // INVALID_AUTH_KEY is the single code that forces a close, which is the same condition
            // IsInvalidAuthKey tests.
            if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (this.ResultCode != eResultCode.INVALID_AUTH_KEY)
                return false;

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (this.ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return false;

            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            this.ResultCode = eResultCode.CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA;
        }

        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            this.ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        public override void SetResultCodeToInvalidAuthKey()
        {
            this.ResultCode = eResultCode.INVALID_AUTH_KEY;
        }

        public override void SetResultCodeToUnknown()
        {
            this.ResultCode = eResultCode.UNKNOWN;
        }

        public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
        {
            this.ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
        }

        public override void SetResultCodeToInvalidResendResultPacketId()
        {
            this.ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
        }

        public override void SetResultCodeToInvalidPacketSequenceNo()
        {
            this.ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        public override void SetSystemError()
        {
            this.ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
