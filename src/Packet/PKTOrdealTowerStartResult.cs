/*
 * Carries the server's answer to an ordeal tower start request: stage power data, a mission data
 * list, money data and a new-mail flag, plus a result code stored as an integer in the base class.
 * ResultCode maps that integer to the nested enum, and the classification queries and the
 * SetResultCodeTo setters all read or write it through that property. Marshal and Unmarshal
 * convert the whole packet to and from JSON with JsonFx.
 */
using Packet.Base;
using Packet.Define;
using Packet.Data;

namespace Packet
{
    public class PKTOrdealTowerStartResult : JSONResultPacketBase
    {
        /// <summary>
        /// Values are implicit by position, from SUCCEED 0 to MAX 16, with the tower-specific
        /// failures CANNOT_PROCEED_STAGE through INVALID_RESET_GROUP numbered 12 to 15; adding a
        /// member anywhere but just before MAX renumbers every later code.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,
            CANNOT_PROCEED_STAGE,
            NOT_ENOUGH_MONEY,
            CLOSE_TIME,
            INVALID_RESET_GROUP,
            MAX,
        }
        // 스테이지 파워 데이터
        public StagePowerData StagePowerData { get; set; }
        public MissionDataList MissionDataList { get; set; }
        // 재화 관련
        public MoneyData MoneyData { get; set; }
        // 우편.
        public bool NewMailReceived { get; set; }

        /// <summary>
        /// Hands MAX, 16 here, to the base, fills each data property with an empty object and
        /// starts the mail flag at false.
        /// </summary>
        public PKTOrdealTowerStartResult() : base( (int)eResultCode.MAX )
        {
            StagePowerData = new StagePowerData();
            MissionDataList = new MissionDataList();
            MoneyData = new MoneyData();
            NewMailReceived = false;
        }

        /// <summary>
        /// Converts between the base's integer and this enum, so setting NOT_ENOUGH_MONEY stores 13
        /// and a stored 14 reads back as CLOSE_TIME.
        /// </summary>
        public eResultCode ResultCode { get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX ); } set { PacketResultCode = (int)value; } }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTOrdealTowerStartResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize( this );
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTOrdealTowerStartResult>( data );
        }

        public override bool IsRestart()
        {
            // Only the three packet-validation codes ask for a restart; unlike the raid and record
            // results, EXPIRED_AUTH_KEY_UPDATE_TIME is handled under IsForceClose instead.
            if ( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA )
            {
                return true;
            }

            return false;
        }

        public override bool IsForceClose()
        {
            // An invalid auth key and an expired auth key update time both force a close, so a
            // stored code of 3 or 10 returns true.
            if ( ResultCode == eResultCode.INVALID_AUTH_KEY ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
            {
                return true;
            }

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if ( ResultCode != eResultCode.INVALID_AUTH_KEY )
            {
                return false;
            }

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if ( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
            {
                return false;
            }

            return true;
        }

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
