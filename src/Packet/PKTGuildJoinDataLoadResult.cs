/*
 * Carries the result of loading guild join data as JSON: a result code that the base class stores
 * as an integer, a GuildJoinDataMap and LimitGuildJoinCount. Marshal writes the whole object with
 * JsonFx, and Unmarshal reads a string into a fresh instance. The Is... predicates and
 * SetResultCodeTo... setters let shared code classify or record outcomes without knowing this
 * packet's own enum. All of them go through the ResultCode property, so they read and write the
 * same stored integer.
 */
namespace Packet {

    public class PKTGuildJoinDataLoadResult
        : Base.JSONResultPacketBase {

        /// <summary>
        /// Passes MAX, cast to int (17 in this enum), to the base constructor. The packet starts
        /// with an empty map and a limit of 0, so a fresh result never has a null GuildJoinDataMap.
        /// </summary>
        public PKTGuildJoinDataLoadResult()
            : base((int)eResultCode.MAX) {

            this.GuildJoinDataMap = new Data.GuildJoinDataMap ();
            this.LimitGuildJoinCount = 0;
        }

        public eResultCode ResultCode {
            // The getter turns the stored integer back into eResultCode with ParseEnum, passing
            // MAX as its second argument. The setter keeps only the cast integer, so the enum's
            // numeric order is what is actually stored.
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode> (this.PacketResultCode, eResultCode.MAX); }
            set { this.PacketResultCode = (int)value; }
        }

        public Data.GuildJoinDataMap GuildJoinDataMap { get; set; }
        public int LimitGuildJoinCount { get; set; }

        /// <summary>
        /// Values count up from SUCCEED = 0, so CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA is 1,
        /// INVALID_AUTH_KEY is 3 and UNKNOWN is 11. Inserting or reordering a member shifts the
        /// number of every later member.
        /// </summary>
        public enum eResultCode {
            SUCCEED = 0,

            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            GUILD_DATABASE_ERROR,
            JOIN_GAME_DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            CANNOT_FIND_GUILD_DATA_INFO,
            NOT_GUILD_MASTER_GRADE,
            CANNOT_FIND_MEMBER_ACCOUNT_INFO,
            NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,

            /// <summary>
            /// The explicit 12 to 15 equal what counting on from UNKNOWN = 11 would give, and they
            /// keep those numbers fixed. SYSTEM_ERROR then follows as 16 and MAX as 17.
            /// </summary>
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 12,
            INVALID_RESEND_RESULT_PACKET_ID = 13,
            INVALID_PACKET_SEQUENCE_NO = 14,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 15,

            SYSTEM_ERROR,

            MAX,
        };

        public override ePacketId GetPacketId() {
            return ePacketId.PKTGuildJoinDataLoadResult;
        }

        public override string Marshal() {
            return JsonFx.Json.JsonWriter.Serialize (this);
        }

        public override Base.IPacket Unmarshal(string data) {
            // Returns a newly deserialized packet and leaves this instance unchanged, so callers
            // must use the returned object.
            return JsonFx.Json.JsonReader.Deserialize <PKTGuildJoinDataLoadResult> (data);
        }

        public override bool IsRestart()
        {
            // Only the sequence, resend, validation-data and expired-key codes ask for a restart.
            // An expired key therefore reports true both here and in IsExpiredAuthKeyUpdateTime.
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override bool IsForceClose()
        {
            // INVALID_AUTH_KEY is the only code that forces a close, which is the same test
            // IsInvalidAuthKey makes.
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
