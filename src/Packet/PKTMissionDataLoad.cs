/*
 * Pairs a mission data load request, carrying an int LastIndex, with a result holding the outcome
 * code, TotalIndex, a returned LastIndex and a mission data list. Both directions are JsonFx
 * round-trips of the whole object into a fresh instance. The result stores its code as an int in
 * the inherited PacketResultCode and maps it to its own enum. The overridden restart, close and
 * auth-key predicates and the code setters all use that enum.
 */
using JsonFx.Json;
using VELDANIA;
using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTMissionDataLoad : JSONWebPacketBase
    {
        public int LastIndex { get; set; }

        public PKTMissionDataLoad()
        {
            LastIndex = 0;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTMissionDataLoad;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTMissionDataLoad>(data);
        }
    }

    public class PKTMissionDataLoadResult : JSONResultPacketBase
    {
        /// <summary>
        /// Values count from SUCCEED = 0 to MAX = 15. INVALID_LAST_INDEX sits at 7, ahead of
        /// UNKNOWN at 8, whereas UNKNOWN is 7 in the other result enums shown here, so raw numbers
        /// mean something only against this enum.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,       
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            ACCOUNT_DATA_SAVE_FAILURE,				        
            NOT_DEFINED_DB_RESULT_CODE,
            INVALID_LAST_INDEX,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,	
            INVALID_RESEND_RESULT_PACKET_ID,	
            INVALID_PACKET_SEQUENCE_NO,
            MISSION_REDIS_DATA_LOAD_FAILURE,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,

            MAX,             
        }

        public eResultCode ResultCode
        {
            // The stored int goes to EnumUtility.ParseEnum together with MAX; setting
            // MISSION_REDIS_DATA_LOAD_FAILURE stores 12.
            get { return EnumUtility.ParseEnum(this.PacketResultCode, eResultCode.MAX); }
            set { this.PacketResultCode = (int)value; }
        }

        public int TotalIndex { get; set; }

        public int LastIndex { get; set; }

        public MissionDataList MissionDataList { get; set; }

        /// <summary>
        /// Passes 15 to the base constructor; both indexes start at 0 and the mission list starts
        /// empty.
        /// </summary>
        public PKTMissionDataLoadResult()
            : base((int)eResultCode.MAX)
        {
            TotalIndex = 0;
            LastIndex = 0;
            MissionDataList = new MissionDataList();
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTMissionDataLoadResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Returns a separate deserialized object; this instance keeps its own values.
        /// </summary>
        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTMissionDataLoadResult>(data);
        }

        /// <summary>
        /// Codes 9, 10, 11 and 13 request a restart; MISSION_REDIS_DATA_LOAD_FAILURE, at 12, does
        /// not.
        /// </summary>
        public override bool IsRestart()
        {
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY, value 2, forces a close.
        /// </summary>
        public override bool IsForceClose()
        {
            if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (this.ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// EXPIRED_AUTH_KEY_UPDATE_TIME (13) is reported both here and by IsRestart.
        /// </summary>
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (this.ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }

            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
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

        /// <summary>
        /// Writes SYSTEM_ERROR, value 14, through ResultCode into PacketResultCode.
        /// </summary>
        public override void SetSystemError()
        {
            this.ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
