/*
 * Reply to a guild race reward claim, holding the resulting mail list, the time of receipt and a
 * reward index, sent as JSON. The outcome is an integer kept by the base class, read and written
 * through eResultCode. The Is* overrides classify it, and the Set* overrides fill it in when the
 * base reports a generic failure.
 */
using System;
using VELDANIA;

namespace Packet
{
    public class PKTGuildRaceRewardReceiveResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// Sets ResultCode to MAX after the base call, so PacketResultCode holds 20 on a new
        /// packet. MailDataList starts empty rather than null, and RecieveDateTime starts at the
        /// default DateTime, which is DateTime.MinValue.
        /// </summary>
        public PKTGuildRaceRewardReceiveResult()
        : base((int)eResultCode.MAX)
        {
            ResultCode = eResultCode.MAX;
            MailDataList = new Packet.Data.MailDataList();
            RecieveDateTime = new DateTime();
            TxtGuildRaceRewardIndex = 0;
        }



        /// <summary>
        /// The setter stores the cast int, so MAILBOX_FULL becomes 17. The getter parses it back
        /// through EnumUtility.ParseEnum, with MAX passed as the second argument.
        /// </summary>
        public eResultCode ResultCode
        {
            get
            {
                return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                PacketResultCode = (int)value;
            }
        }

        public Packet.Data.MailDataList MailDataList
        {
            get;
            set;
        }

        public DateTime RecieveDateTime
        {
            get;
            set;
        }

        public int TxtGuildRaceRewardIndex
        {
            get;
            set;
        }



        /// <summary>
        /// Codes run from 0 to 19, with MAX at 20. The mail outcomes take 15 to 17, and
        /// EXPIRED_AUTH_KEY_UPDATE_TIME sits at 18, not at 10 as in the guild race data reply.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,

            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,

            INVALID_AUTH_KEY = 2,

            DATABASE_ERROR = 3,

            CANNOT_LOAD_GAME_DATA = 4,

            CANNOT_UPDATE_ACCOUNT_GUILD_INFO = 5,

            NOT_DEFINED_DB_RESULT_CODE = 6,

            UNKNOWN = 7,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 8,

            INVALID_RESEND_RESULT_PACKET_ID = 9,

            INVALID_PACKET_SEQUENCE_NO = 10,

            NOT_GUILD_MEMBER = 11,

            CANNOT_REWARD_RECEIVE_GUILD_RACE = 12,

            CANNOT_FIND_GUILD_RACE_RANK_DATA = 13,

            CANNOT_FIND_GUILD_RACE_INFO = 14,

            CANNOT_CREATE_MAIL_DATA = 15,

            CANNOT_SAVE_MAIL_DATA_TO_DATABASE = 16,

            MAILBOX_FULL = 17,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 18,

            SYSTEM_ERROR = 19,

            MAX = 20
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRaceRewardReceiveResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Returns a freshly deserialized instance and leaves this one untouched.
        /// </summary>
        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildRaceRewardReceiveResult>(data);
        }

        /// <summary>
        /// The restart codes here are 10, 9, 8 and 18. Reward and mail failures such as
        /// MAILBOX_FULL are in neither this set nor IsForceClose.
        /// </summary>
        public override bool IsRestart()
        {
            if (false
                || (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO)
                || (ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID)
                || (ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA)
                || (ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            )
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Returns true only for INVALID_AUTH_KEY, which is 2 in this enum.
        /// </summary>
        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }

            return (false);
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

        /// <summary>
        /// No override in this class sets DATABASE_ERROR or the mail codes; the Set* overrides
        /// cover only the base's generic failures.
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
