/*
 * Result of a guild join reject request, carrying only the result code. The base class stores that
 * code as an integer, and the ResultCode property converts it to and from this file's enum. Shared
 * code calls the Is... predicates to decide on a restart or a forced close, and the
 * SetResultCodeTo... methods to record protocol failures. Marshal and Unmarshal move the packet
 * through JSON with JsonFx.
 */
namespace Packet {

    public class PKTGuildJoinRejectResult
        : Base.JSONResultPacketBase {

        /// <summary>
        /// The body is empty because there is no payload to initialize. The base still receives MAX
        /// as an int, which is 23 for this enum.
        /// </summary>
        public PKTGuildJoinRejectResult()
            : base((int)eResultCode.MAX) {
        }

        public eResultCode ResultCode {
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode> (this.PacketResultCode, eResultCode.MAX); }
            set { this.PacketResultCode = (int)value; }
        }

        /// <summary>
        /// With implicit numbering, INVALID_AUTH_KEY is 4, CANNOT_REJECT_MYSELF is 16 and UNKNOWN
        /// is 17. Any insertion changes the integer stored for every member after it.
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

            NOT_GUILD_MASTER_GRADE,
            CANNOT_DELETE_GUILD_JOIN,
            CANNOT_DELETE_GUILD_REQUEST,
            CANNOT_FIND_PEER_ACCOUNT_INFO,
            NOT_DEFINED_DB_RESULT_CODE,

            CANNOT_FOUND_GUILD_INFO,

            CANNOT_REJECT_MYSELF,
            UNKNOWN,

            /// <summary>
            /// The protocol codes run 18 to 21 here and SYSTEM_ERROR is 22. The same names carry
            /// different numbers in PKTGuildJoinDataLoadResult, where they are pinned at 12 to 15.
            /// </summary>
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,

            SYSTEM_ERROR,

            MAX,
        };

        public override ePacketId GetPacketId() {
            return ePacketId.PKTGuildJoinRejectResult;
        }

        public override string Marshal() {
            return JsonFx.Json.JsonWriter.Serialize (this);
        }

        public override Base.IPacket Unmarshal(string data) {
            return JsonFx.Json.JsonReader.Deserialize <PKTGuildJoinRejectResult> (data);
        }

        public override bool IsRestart()
        {
            // A restart is requested only for the four packet-validation and key-time codes.
            // Guild-specific failures such as CANNOT_REJECT_MYSELF return false.
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY forces a close. EXPIRED_AUTH_KEY_UPDATE_TIME is handled
            // through IsRestart instead.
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
