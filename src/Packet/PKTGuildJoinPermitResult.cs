/*
 * Result of a guild join permit request, holding a GuildMemberDataMap and a result code. The base
 * class stores the code as an integer, and the ResultCode property converts it. The shared
 * predicates and setters map protocol outcomes, such as restart, forced close or an expired key,
 * onto this packet's own enum. Marshal and Unmarshal move the whole object to and from JSON with
 * JsonFx.
 */
namespace Packet {

    public class PKTGuildJoinPermitResult
        : Base.JSONResultPacketBase {

        /// <summary>
        /// The base constructor receives MAX as an int, which is 30 in this enum. The member map
        /// starts empty rather than null.
        /// </summary>
        public PKTGuildJoinPermitResult()
            : base((int)eResultCode.MAX) {

            this.GuildMemberDataMap = new Data.GuildMemberDataMap ();
        }

        public eResultCode ResultCode {
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode> (this.PacketResultCode, eResultCode.MAX); }
            set { this.PacketResultCode = (int)value; }
        }

        public Data.GuildMemberDataMap GuildMemberDataMap { get; set; }

        /// <summary>
        /// This numbering differs from the other result packets: here INVALID_AUTH_KEY is 4,
        /// GAME_DATABASE_ERROR is 5 and UNKNOWN is 23. A code must therefore be read against the
        /// enum of the packet that carried it.
        /// </summary>
        public enum eResultCode {
            SUCCEED = 0,

            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,
            CANNOT_FIND_PEER_GAME_DB_DISTRIBUTION_DATA,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,

            INVALID_AUTH_KEY,

            GAME_DATABASE_ERROR,
            PEER_GAME_DATABASE_ERROR,
            GUILD_DATABASE_ERROR,

            CANNOT_LOAD_GAME_DATA,
            CANNOT_FIND_GUILD_DATA_INFO,
            INVALID_GUILD_MEMBER_DATA,

            NOT_GUILD_MASTER_GRADE,
            OHTER_JOINED_GUILD,
            GUILD_MEMBER_MAX_COUNT,
            CANNOT_INSERT_GUILD_MEMBER,
            CANNOT_DELETE_GUILD_JOIN,
            CANNOT_DELETE_GUILD_REQUEST,
            CANNOT_UPDATE_ACCOUNT_GUILD_INFO,
            CANNOT_FIND_PEER_ACCOUNT_INFO,
            NOT_DEFINED_DB_RESULT_CODE,
            
            CANNOT_FOUND_GUILD_SET_INFO,
            GUILD_UNDER_DROP_OUT_DATETIME,

            CANNOT_PERMIT_MYSELF,
            UNKNOWN,

            /// <summary>
            /// These protocol codes have no explicit values here, so they take 24 to 27. They shift
            /// if any earlier member is added or removed.
            /// </summary>
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            /// <summary>
            /// USER_DROP_OUT sits between EXPIRED_AUTH_KEY_UPDATE_TIME (27) and SYSTEM_ERROR, which
            /// makes SYSTEM_ERROR 29 and MAX 30.
            /// </summary>
            USER_DROP_OUT,

            SYSTEM_ERROR,

            MAX,
        };

        public override ePacketId GetPacketId() {
            return ePacketId.PKTGuildJoinPermitResult;
        }

        public override string Marshal() {
            return JsonFx.Json.JsonWriter.Serialize (this);
        }

        public override Base.IPacket Unmarshal(string data) {
            // Builds and returns a separate packet from data; this instance keeps its current map
            // and code.
            return JsonFx.Json.JsonReader.Deserialize <PKTGuildJoinPermitResult> (data);
        }

        public override bool IsRestart()
        {
            // Lists the same four protocol codes as the other result packets. USER_DROP_OUT,
            // GUILD_UNDER_DROP_OUT_DATETIME and every code not listed here give false.
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override bool IsForceClose()
        {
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
