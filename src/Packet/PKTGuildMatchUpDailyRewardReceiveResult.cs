/*
 * Carries the reply to a guild match-up daily reward claim: the guild SN, the reward data, the
 * resulting stats value and the index of the mail that holds the reward. The result code is kept
 * as an integer in the base class and exposed through the typed ResultCode property, which every
 * classifier and setter override reads or writes. Marshal and Unmarshal do the JSON round trip
 * with JsonFx.
 */
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using Packet.Data;

namespace Packet
{
    public class PKTGuildMatchUpDailyRewardReceiveResult : JSONResultPacketBase
    {
        #region constructor

        public PKTGuildMatchUpDailyRewardReceiveResult() : base((int)eResultCode.MAX)
        {
            this.GuildSN = 0;
            this.RewardInfo = new RewardData();
            // Until they are set, ResultStats holds eGuildMatchUpStats.Max and RewardMailIndex
            // holds 0.
            this.ResultStats = eGuildMatchUpStats.Max;
            this.RewardMailIndex = 0;
        }
        #endregion //constructor
        /// <summary>
        /// ALREADY_RECEIVED_REWARD and MAIL_BOX_FULL take 13 and 14 here, so INACTIVE_SERVICE and
        /// BREAK_TIME sit at 17 and 18, not at the 13 and 14 they have in the opponent-select
        /// reply. Compare codes by name, not by number.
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
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 8,
            INVALID_RESEND_RESULT_PACKET_ID = 9,
            INVALID_PACKET_SEQUENCE_NO = 10,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 11,
            NOT_GUILD_MEMBER = 12,
            ALREADY_RECEIVED_REWARD = 13,
            MAIL_BOX_FULL = 14,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 15,
            CLOSE_SEASON = 16,
            INACTIVE_SERVICE = 17,
            BREAK_TIME = 18,
            CANNOT_FIND_PREV_PLAY_DATA = 19,
            INVALID_MATCH_UP_SEQUENCE_NO = 20,
            SYSTEM_ERROR = 21,
            INVALID_REQUEST = 22,
            MAX = 23,
        }

        public eResultCode ResultCode
        {
            get
            {
                // Converts the base integer through EnumUtility.ParseEnum with MAX (23) as the
                // second argument; a stored 13 reads as ALREADY_RECEIVED_REWARD.
                return EnumUtility.ParseEnum<eResultCode>(this.PacketResultCode, eResultCode.MAX);
            }
            set
            {
                // Writes the enum's integer, so MAIL_BOX_FULL, for example, is stored as 14.
                this.PacketResultCode = (int)value;
            }
        }


        /// <summary>
        /// 요청자 길드 SN.
        /// </summary>
        public long GuildSN { get; set; }
        /// <summary>
        /// 보상 정보.
        /// </summary>
        public RewardData RewardInfo { get; set; }
        /// <summary>
        /// 우편함에 발송된 결과.(작은쪽 등급이 반영됨.)
        /// </summary>
        public eGuildMatchUpStats ResultStats { get; set; }
        /// <summary>
        /// 보상 정보를 담은 우편함번호.(최근 우편함 내용을 조회시 사용 됨.)
        /// </summary>
        public int RewardMailIndex { get; set; }


        #region override


        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpDailyRewardReceiveResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Returns a new instance from the JSON and leaves this object as it was.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpDailyRewardReceiveResult>(data);
        }



        public override bool IsRestart()
        {
            // Exactly four codes return true. Reward-specific results such as
            // ALREADY_RECEIVED_REWARD or MAIL_BOX_FULL return false here.
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override bool IsForceClose()
        {
            // Returns true only for INVALID_AUTH_KEY, value 2, which matches IsInvalidAuthKey.
            if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;

            return false;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            // Code 11 is also in the IsRestart set, so an expired key answers true to both
            // methods.
            if (this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Writes the general code 1, not CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA (15).
            this.ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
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
            // SYSTEM_ERROR is stored as 21 in this packet.
            this.ResultCode = eResultCode.SYSTEM_ERROR;
        }

        #endregion //override
    }
}
