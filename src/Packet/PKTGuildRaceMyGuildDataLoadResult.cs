/*
 * Carries one guild's race standing back to the client as JSON: reward and previous grades, guild
 * and personal scores, ranking, emblem, stage power and guild serial number. The outcome is an
 * integer kept by the base class and read through the nested eResultCode. The Is* overrides sort
 * that code into restart or forced-close cases. The Set* overrides write this packet's own numbers
 * when the base reports a generic failure.
 */
using VELDANIA;

namespace Packet
{
    public class PKTGuildRaceMyGuildDataLoadResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// Passes the base MAX (13), one past every real outcome. Both grades start at
        /// eGuildRaceGrade.Max and the numbers at zero. StagePowerData is not assigned, so it stays
        /// null until a caller sets it.
        /// </summary>
        public PKTGuildRaceMyGuildDataLoadResult()
        : base((int)eResultCode.MAX)
        {
            RewardRank = DataType.eGuildRaceGrade.Max;
            YesterdayGuildRaceGrade = DataType.eGuildRaceGrade.Max;
            GuildRaceScore = 0;
            UserGuildRaceScore = 0;
            Ranking = 0;
            Emblem = 0;
            Guild_SN = 0;
        }



        /// <summary>
        /// The setter stores the cast int, so INVALID_PACKET_SEQUENCE_NO is kept as 7. The getter
        /// parses it back through EnumUtility.ParseEnum, with MAX passed as the second argument.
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

        public DataType.eGuildRaceGrade RewardRank
        {
            get;
            set;
        }

        public long GuildRaceScore
        {
            get;
            set;
        }

        public long UserGuildRaceScore
        {
            get;
            set;
        }

        public Packet.Data.StagePowerData StagePowerData
        {
            get;
            set;
        }

        public long Ranking
        {
            get;
            set;
        }

        public int Emblem
        {
            get;
            set;
        }

        public DataType.eGuildRaceGrade YesterdayGuildRaceGrade
        {
            get;
            set;
        }

        public long Guild_SN
        {
            get;
            set;
        }



        /// <summary>
        /// Values run from 0 to 12 without gaps, with MAX at 13. The same names carry other numbers
        /// in the sibling result packets, so a raw code has meaning only together with this
        /// packet's id.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,

            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,

            INVALID_AUTH_KEY = 2,

            CANNOT_LOAD_GAME_DATA = 3,

            UNKNOWN = 4,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 5,

            INVALID_RESEND_RESULT_PACKET_ID = 6,

            INVALID_PACKET_SEQUENCE_NO = 7,

            NOT_GUILD_MEMBER = 8,

            CANNOT_FIND_GUILD_DISTRIBUTION_DATA = 9,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 10,

            SYSTEM_ERROR = 11,

            DATABASE_ERROR = 12,

            MAX = 13
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRaceMyGuildDataLoadResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Builds and returns a new instance from the JSON text and leaves the object it is called
        /// on unchanged.
        /// </summary>
        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildRaceMyGuildDataLoadResult>(data);
        }

        /// <summary>
        /// Four codes ask for a restart: 7, 6, 5 and 10. The leading false only lets every
        /// condition start with ||.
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
        /// Returns true only for INVALID_AUTH_KEY (2), the code IsInvalidAuthKey also reports, so
        /// an invalid key is a forced close and never a restart.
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
        /// Maps the base's generic game-DB distribution failure onto
        /// CANNOT_FIND_DB_DISTRIBUTION_DATA, which is 1 here.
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
        /// SYSTEM_ERROR (11) is in neither the restart set nor the forced-close check, so all the
        /// Is* overrides return false for it.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
