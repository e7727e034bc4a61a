/*
 * Result of a guild level request, returning GuildPoint alongside the result code that the base
 * class stores as an integer. ResultCode reads that integer through ParseEnum and writes back the
 * cast enum. The restart, forced-close and auth-key predicates, and the SetResultCodeTo...
 * setters, all go through ResultCode. Marshal and Unmarshal serialize the whole object with
 * JsonFx.
 */
namespace Packet {

    public class PKTGuildLevelResult
        : Base.JSONResultPacketBase {

        /// <summary>
        /// The base receives MAX as 19, and GuildPoint starts at 0.
        /// </summary>
        public PKTGuildLevelResult()
            : base((int)eResultCode.MAX) {

            this.GuildPoint = 0;
        }

        public eResultCode ResultCode {
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode> (this.PacketResultCode, eResultCode.MAX); }
            set { this.PacketResultCode = (int)value; }
        }

        public int GuildPoint { get; set; }

        /// <summary>
        /// Unlike the join results, this enum has a single DATABASE_ERROR with value 4.
        /// NOT_GUILD_MASTER is 7, INVALID_GUILD_LEVEL is 9 and INVALID_GUILD_LEVEL_INFO is 12; the
        /// blank lines before NOT_GUILD_MASTER add no values.
        /// </summary>
        public enum eResultCode {
            SUCCEED = 0,

            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
            
            INVALID_AUTH_KEY,

            DATABASE_ERROR,

            CANNOT_LOAD_GAME_DATA,
            CANNOT_FIND_GUILD_DATA_INFO,
            

            NOT_GUILD_MASTER,
            NOT_ENOUGH_GUILD_POINT,
            INVALID_GUILD_LEVEL,
            CANNOT_UPDATE_GUILD_LEVEL,
            NOT_DEFINED_DB_RESULT_CODE,
            INVALID_GUILD_LEVEL_INFO,
            UNKNOWN,

            /// <summary>
            /// The protocol codes are 14 to 17 here, and SYSTEM_ERROR is 18.
            /// </summary>
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,

            SYSTEM_ERROR,

            MAX,
        };

        public override ePacketId GetPacketId() {
            return ePacketId.PKTGuildLevelResult;
        }

        public override string Marshal() {
            return JsonFx.Json.JsonWriter.Serialize (this);
        }

        public override Base.IPacket Unmarshal(string data) {
            return JsonFx.Json.JsonReader.Deserialize <PKTGuildLevelResult> (data);
        }

        public override bool IsRestart()
        {
            // Only these four codes request a restart. Level failures such as
            // NOT_ENOUGH_GUILD_POINT return false.
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY forces a close.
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
