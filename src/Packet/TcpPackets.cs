/*
 * Defines the JSON request and result packets for guild free join, guild history writing and
 * loading, guild introduction, and guild join requests and their cancellation. Each request type
 * extends JSONWebPacketBase and each result type extends JSONResultPacketBase. Every type reports
 * its own ePacketId, turns itself into text with JsonWriter.Serialize(this), and rebuilds a new
 * instance of its own type with JsonReader.Deserialize. Result types keep their status as the
 * integer PacketResultCode held by the base and expose it through a typed ResultCode enum, whose
 * MAX member is handed to the base constructor. The overridden IsRestart, IsForceClose,
 * IsInvalidAuthKey and IsExpiredAuthKeyUpdateTime read that code, and the SetResultCodeTo... and
 * SetSystemError overrides let code that only sees the base write a failure without knowing the
 * concrete enum.
 */
using VELDANIA;
using JsonFx.Json;
using Packet.Base;
using Packet.Data;

namespace Packet
{
    /// <summary>
    /// 길드 자유 가입 결과
    /// </summary>
    public class PKTGuildFreeJoinResult : JSONResultPacketBase
    {
        /// <summary>
        /// Codes are positional: SUCCEED is 0 and each later member is one more, so
        /// INVALID_APPEARANCE_CHARACTER_SN is 20, SYSTEM_ERROR is 26 and MAX is 27. Inserting a
        /// member before the end shifts every following number and changes the integer carried in
        /// PacketResultCode.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            GAME_DATABASE_ERROR,
            GUILD_DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            ACCOUNT_DATA_SAVE_FAILURE,
            CANNOT_FIND_GUILD_DATA_INFO,
            INVALID_GUILD_MEMBER_DATA,
            OHTER_GUILD_MEMBER,
            DISABLED_FREE_JOIN_MODE,
            GUILD_MEMBER_MAX_COUNT,
            CANNOT_DELETE_GUILD_JOIN,
            CANNOT_INSERT_GUILD_MEMEBER,
            CANNOT_DELETE_GUILD_REQUEST,
            CANNOT_UPDATE_ACCOUNT_GUILD_INFO,
            NOT_DEFINED_DB_RESULT_CODE,
            CANNOT_FOUND_GUILD_SET_INFO,
            GUILD_UNDER_DROP_OUT_DATETIME,
            INVALID_APPEARANCE_CHARACTER_SN,
            // 21
            UNKNOWN,
            // 22
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            // 23
            INVALID_RESEND_RESULT_PACKET_ID,
            // 24
            INVALID_PACKET_SEQUENCE_NO,
            // 25
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            // 26
            SYSTEM_ERROR,

            /// <summary>
            /// MAX is not a result; it equals the number of real codes before it (27 here). The
            /// constructor passes it to the base, and the ResultCode getter passes it to
            /// EnumUtility.ParseEnum as the second argument.
            /// </summary>
            MAX
        }

        public PKTGuildFreeJoinResult()
            : base((int)eResultCode.MAX)
        {
            // Allocates the nested object up front, so code building a reply can write into its
            // members without creating it first.
            AccountGuildInfoData = new AccountGuildInfoData();
        }

        /// <summary>
        /// Typed view over the base's integer PacketResultCode. The setter stores the enum's
        /// number, and the getter converts the stored integer back through EnumUtility.ParseEnum on
        /// every read, including each comparison in the checks below.
        /// </summary>
        public eResultCode ResultCode
        {
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        /// <summary>
        /// Holds the AccountGuildInfoData sent with the result; it is non-null after construction
        /// unless a caller replaces it.
        /// </summary>
        public AccountGuildInfoData AccountGuildInfoData { get; set; }
        public override ePacketId GetPacketId()
        {
            // Returns the ePacketId entry with this class's name, which is how the packet layer
            // tells this result apart from the others in the file.
            return ePacketId.PKTGuildFreeJoinResult;
        }

        public override string Marshal()
        {
            // Serializes this object's public state with JsonFx's JsonWriter, producing the JSON
            // text that Unmarshal reads back.
            return JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Does not fill the instance it is called on; it deserializes data into a new
        /// PKTGuildFreeJoinResult and returns that, so callers must use the return value.
        /// </summary>
        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTGuildFreeJoinResult>(data);
        }

        /// <summary>
        /// Returns true only for INVALID_PACKET_SEQUENCE_NO, INVALID_RESEND_RESULT_PACKET_ID,
        /// CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA and EXPIRED_AUTH_KEY_UPDATE_TIME (24, 23, 22
        /// and 25 here). It returns false for every other code, including SUCCEED and all
        /// guild-specific failures.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// True only for INVALID_AUTH_KEY, which is not among the IsRestart codes, so IsRestart and
        /// IsForceClose never both return true for one packet.
        /// </summary>
        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Tests the same condition as IsForceClose, written as an early return: any code other
        /// than INVALID_AUTH_KEY yields false.
        /// </summary>
        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only for EXPIRED_AUTH_KEY_UPDATE_TIME, a code for which IsRestart also returns
        /// true.
        /// </summary>
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }

            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // This enum has no GAME-named distribution code, so the shared hook maps to
            // CANNOT_FIND_DB_DISTRIBUTION_DATA, value 1. The other result types map it to their
            // CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA, which is also 1.
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            // Stores 25, which makes both IsRestart and IsExpiredAuthKeyUpdateTime return true.
            ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        public override void SetResultCodeToInvalidAuthKey()
        {
            // Stores 3, the value INVALID_AUTH_KEY has in every result enum in this file;
            // IsForceClose and IsInvalidAuthKey then return true.
            ResultCode = eResultCode.INVALID_AUTH_KEY;
        }

        public override void SetResultCodeToUnknown()
        {
            // UNKNOWN is 21 here, but the same name is a different integer in each result type (11
            // to 21 across this file), so the raw number alone does not identify it.
            ResultCode = eResultCode.UNKNOWN;
        }

        public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
        {
            // Stores 22, one of the four codes IsRestart reports.
            ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
        }

        public override void SetResultCodeToInvalidResendResultPacketId()
        {
            // Stores 23; IsRestart returns true for it.
            ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
        }

        public override void SetResultCodeToInvalidPacketSequenceNo()
        {
            // Stores 24; IsRestart returns true for it.
            ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        public override void SetSystemError()
        {
            // SYSTEM_ERROR is 26 here, the last code before MAX, and none of the checks above
            // return true for it.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }

    /// <summary>
    /// 길드 히스토리 등록
    /// </summary>
    public class PKTGuildHistory : JSONWebPacketBase
    {
        public PKTGuildHistory()
        {
            // Allocates GuildHistoryData so a sender can fill its members before calling Marshal.
            GuildHistoryData = new GuildHistoryData();
        }

        public GuildHistoryData GuildHistoryData { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildHistory;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new PKTGuildHistory built from data; the receiver is left unchanged.
            return JsonReader.Deserialize<PKTGuildHistory>(data);
        }
    }

    /// <summary>
    /// Request whose only own member is LastIndex; everything else it carries comes from
    /// JSONWebPacketBase.
    /// </summary>
    public class PKTGuildHistoryDataLoad : JSONWebPacketBase
    {
        public PKTGuildHistoryDataLoad()
        {
            // LastIndex stays 0 unless the caller sets it.
            LastIndex = 0;
        }

        public int LastIndex { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildHistoryDataLoad;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new instance parsed from data rather than filling this one.
            return JsonReader.Deserialize<PKTGuildHistoryDataLoad>(data);
        }
    }

    /// <summary>
    /// Result of the history load; Guild_SN, GuildHistoryDataList and TotalIndex travel together
    /// with the status code.
    /// </summary>
    public class PKTGuildHistoryDataLoadResult : JSONResultPacketBase
    {
        /// <summary>
        /// Numbering differs from the free-join result: GUILD_DATABASE_ERROR is 4 here but 5 there,
        /// UNKNOWN is 11 and MAX is 17. This means codes are only meaningful together with the
        /// packet id.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            GUILD_DATABASE_ERROR,
            MEMBER_GAME_DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            CANNOT_FIND_GUILD_DATA_INFO,
            NOT_DEFINED_DB_RESULT_CODE,
            NOT_GUILD_MEMBER,
            CANNOT_FIND_MEMBER_ACCOUNT_INFO,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,

            MAX
        }

        public PKTGuildHistoryDataLoadResult() : base((int)eResultCode.MAX)
        {
            // Guild_SN and TotalIndex start at 0 and the list starts empty but non-null, so an
            // error reply that never fills them still carries defined values.
            Guild_SN = 0L;
            GuildHistoryDataList = new GuildHistoryDataList();
            TotalIndex = 0;
        }

        public eResultCode ResultCode
        {
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public long Guild_SN { get; set; }

        public GuildHistoryDataList GuildHistoryDataList { get; set; }

        public int TotalIndex { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildHistoryDataLoadResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTGuildHistoryDataLoadResult>(data);
        }

        public override bool IsRestart()
        {
            // True for the four shared sequencing and validation codes, here 14, 13, 12 and 15;
            // every other code, including the guild-specific ones, returns false.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY (3) asks for a forced close.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }

            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Maps the shared hook to this enum's value 1.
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
            // UNKNOWN is 11 in this enum.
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
            // SYSTEM_ERROR is 16 here.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }

    /// <summary>
    ///  길드 히스토리 등록
    /// </summary>
    public class PKTGuildHistoryResult : JSONResultPacketBase
    {
        /// <summary>
        /// A guild-specific code, HISTORY_CONTENTS_BLANK, sits between INVALID_PACKET_SEQUENCE_NO
        /// (16) and EXPIRED_AUTH_KEY_UPDATE_TIME (18), so the shared tail codes are not contiguous
        /// here. MAX is 20.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            GAME_DATABASE_ERROR,
            GUILD_DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            CANNOT_FIND_GUILD_DATA_INFO,
            NOT_GUILD_MEMBER,
            CANNOT_INSERT_GUILD_HISTORY,
            CANNOT_UPDATE_ACCOUNT_GUILD_INFO,
            NOT_DEFINED_DB_RESULT_CODE,
            HISTORY_LENGTH_OVER,
            // 13
            UNKNOWN,
            // 14
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            // 15
            INVALID_RESEND_RESULT_PACKET_ID,
            // 16
            INVALID_PACKET_SEQUENCE_NO,
            /// <summary>
            /// Value 17; IsRestart, IsForceClose and the auth-key checks all return false for it.
            /// </summary>
            HISTORY_CONTENTS_BLANK,

            // 18 : 지난 날짜시간
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            // 19 : 서버 에러
            SYSTEM_ERROR,

            MAX
        }

        public PKTGuildHistoryResult() : base((int)eResultCode.MAX)
        {
            // Guild_SN starts at 0 and Content as an empty string rather than null.
            Guild_SN = 0L;
            Content = string.Empty;
        }

        public eResultCode ResultCode
        {
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public long Guild_SN { get; set; }

        public string Content { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildHistoryResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new PKTGuildHistoryResult parsed from data.
            return JsonReader.Deserialize<PKTGuildHistoryResult>(data);
        }

        public override bool IsRestart()
        {
            // Restart codes in this enum are 16, 15, 14 and 18; HISTORY_CONTENTS_BLANK (17) is not
            // among them despite sitting between them.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }

            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Maps the shared hook to value 1 of this enum.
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
            // UNKNOWN is 13 in this enum.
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
            // SYSTEM_ERROR is 19 here, just before MAX at 20.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }

    /// <summary>
    /// 길드 인트로 등록
    /// </summary>
    public class PKTGuildIntroduction : JSONWebPacketBase
    {
        public PKTGuildIntroduction()
        {
            // Introduction starts as an empty string, so a request sent without setting it carries
            // empty text rather than null.
            Introduction = string.Empty;
        }

        public string Introduction { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildIntroduction;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new PKTGuildIntroduction parsed from data.
            return JsonReader.Deserialize<PKTGuildIntroduction>(data);
        }
    }

    /// <summary>
    /// Result of the introduction update; it returns Introduction alongside the status code.
    /// </summary>
    public class PKTGuildIntroductionResult : JSONResultPacketBase
    {
        /// <summary>
        /// This enum has a single DATABASE_ERROR (4) where the others split game and guild database
        /// errors. UNKNOWN is 11 and MAX is 17.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            CANNOT_FIND_GUILD_DATA_INFO,
            NOT_GUILD_MASTER,
            CANNOT_UPDATE_GUILD_INTRODUCTION,
            NOT_DEFINED_DB_RESULT_CODE,
            MAX_LENGTH_OVER,
            // 11
            UNKNOWN,
            // 12
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            // 13
            INVALID_RESEND_RESULT_PACKET_ID,
            // 14
            INVALID_PACKET_SEQUENCE_NO,
            // 15
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            // 16
            SYSTEM_ERROR,

            MAX
        }

        public PKTGuildIntroductionResult() : base((int)eResultCode.MAX)
        {
            // Introduction starts empty so a failure reply has non-null text.
            Introduction = string.Empty;
        }

        public eResultCode ResultCode
        {
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public string Introduction { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildIntroductionResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTGuildIntroductionResult>(data);
        }

        public override bool IsRestart()
        {
            // Restart codes here are 14, 13, 12 and 15.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }

            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Maps the shared hook to value 1 of this enum.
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
            // UNKNOWN is 11 here.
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
            // SYSTEM_ERROR is 16 here.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }

    /// <summary>
    /// 길드 가입 요청
    /// </summary>
    public class PKTGuildJoin : JSONWebPacketBase
    {
        public PKTGuildJoin()
        {
            // Allocates GuildListData so the sender can fill its members before calling Marshal.
            GuildListData = new GuildListData();
        }

        public GuildListData GuildListData { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildJoin;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new PKTGuildJoin parsed from data.
            return JsonReader.Deserialize<PKTGuildJoin>(data);
        }
    }

    /// <summary>
    /// 길드 가입 요청 취소
    /// </summary>
    public class PKTGuildJoinCancel : JSONWebPacketBase
    {
        public PKTGuildJoinCancel()
        {
            // GulildSN defaults to 0 when the sender does not set it.
            GulildSN = 0L;
        }

        /// <summary>
        /// Serialization uses this property as it is named, GulildSN, so renaming it changes the
        /// JSON field both sides exchange.
        /// </summary>
        public long GulildSN { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildJoinCancel;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTGuildJoinCancel>(data);
        }
    }

    /// <summary>
    /// Status-only result: it has no payload properties of its own, so the constructor only hands
    /// MAX to the base.
    /// </summary>
    public class PKTGuildJoinCancelResult : JSONResultPacketBase
    {
        /// <summary>
        /// NOT_DEFINED_DB_RESULT_CODE comes early here (7), and ALREADY_GUILD_JOIN (16) sits
        /// between INVALID_PACKET_SEQUENCE_NO (15) and EXPIRED_AUTH_KEY_UPDATE_TIME (17). MAX is
        /// 19.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            GAME_DATABASE_ERROR,
            GUILD_DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            NOT_DEFINED_DB_RESULT_CODE,
            CANNOT_FIND_GUILD_DATA_INFO,
            CANNOT_DELETE_GUILD_JOIN,
            CANNOT_DELETE_GUILD_REQUEST,
            CANNOT_FOUND_GUILD_SET_INFO,
            // 12
            UNKNOWN,
            // 13 : 패킷 검증용 데이터 갱신 실패
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            // 14
            INVALID_RESEND_RESULT_PACKET_ID,
            // 15
            INVALID_PACKET_SEQUENCE_NO,
            // 16 : 이미 길드에 가입하였음
            ALREADY_GUILD_JOIN,

            // 17 : 지난 날짜시간
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            // 18 : 서버 에러
            SYSTEM_ERROR,

            MAX
        }

        public PKTGuildJoinCancelResult() : base((int)eResultCode.MAX)
        {
        }

        public eResultCode ResultCode
        {
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildJoinCancelResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new instance parsed from data; this one is not modified.
            return JsonReader.Deserialize<PKTGuildJoinCancelResult>(data);
        }

        public override bool IsRestart()
        {
            // Restart codes here are 15, 14, 13 and 17; ALREADY_GUILD_JOIN (16) returns false.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }

            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Maps the shared hook to value 1 of this enum.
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
            // UNKNOWN is 12 here.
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
            // SYSTEM_ERROR is 18 here.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }

    /// <summary>
    /// 길드 가입 요청 데이터 로드
    /// </summary>
    public class PKTGuildJoinDataLoad : JSONWebPacketBase
    {
        /// <summary>
        /// No members of its own, so Marshal writes only what the base exposes, and GetPacketId is
        /// what distinguishes this request.
        /// </summary>
        public PKTGuildJoinDataLoad()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildJoinDataLoad;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new PKTGuildJoinDataLoad parsed from data.
            return JsonReader.Deserialize<PKTGuildJoinDataLoad>(data);
        }
    }
}
