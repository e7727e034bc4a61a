/*
 * Carries the server's answer when an ordeal tower stage stops: a clear time grade, reward data,
 * property data, mission, item and skill storage slot lists and a Guid, plus an integer result
 * code kept in the base class. ResultCode maps that integer to the nested enum, and every restart,
 * close and auth query and every result setter goes through it. Marshal and Unmarshal use JsonFx
 * to convert the whole packet to and from JSON.
 */
using System;

using Packet.Base;
using Packet.Define;
using Packet.Data;

namespace Packet
{
    public class PKTOrdealTowerStopResult : JSONResultPacketBase
    {
        /// <summary>
        /// Numbered by position from SUCCEED 0 to MAX 15; the first 14 members match the start
        /// result's enum value for value, but 14 here is PLAY_TIME_IS_TOO_SHORT where the start
        /// result has CLOSE_TIME, so codes from the two packets agree by number only up to 13.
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
            PLAY_TIME_IS_TOO_SHORT,
            MAX,
        }
        // 스테이지 클리어 등급
        public int StageClearTimeGrade { get; set; }
        // 떨어진 리워드 데이터
        public RewardData RewardData { get; set; }
        // 재화 관련
        public PropertyData PropertyData { get; set; }
        public MissionDataList MissionDataList { get; set; }
        public ItemStorageSlotDataList ItemStorageSlotDataList { get; set; }
        public SkillStorageSlotDataList SkillStorageSlotDataList { get; set; }
        public Guid ActiveConditionPopup { get; set; }

        /// <summary>
        /// Passes MAX, 15, to the base; the clear time grade starts at 3 rather than 0, and each
        /// data container starts as an empty instance.
        /// </summary>
        public PKTOrdealTowerStopResult() : base( (int)eResultCode.MAX )
        {
            StageClearTimeGrade = 3;
            RewardData = new RewardData();
            PropertyData = new PropertyData();
            MissionDataList = new MissionDataList();
            ItemStorageSlotDataList = new ItemStorageSlotDataList();
            SkillStorageSlotDataList = new SkillStorageSlotDataList();
            ActiveConditionPopup = Guid.Empty;
        }

        /// <summary>
        /// Reads and writes the base's integer through this enum, so PLAY_TIME_IS_TOO_SHORT is
        /// stored as 14.
        /// </summary>
        public eResultCode ResultCode { get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX ); } set { PacketResultCode = (int)value; } }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTOrdealTowerStopResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize( this );
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTOrdealTowerStopResult>( data );
        }

        public override bool IsRestart()
        {
            // Restart covers only the three packet-validation codes, values 7, 8 and 9 in this
            // enum.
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
            // Forces a close on INVALID_AUTH_KEY (3) or EXPIRED_AUTH_KEY_UPDATE_TIME (10), the
            // same split the start result uses.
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

        /// <summary>
        /// These setters share the one stored code with the queries above, so after
        /// SetResultCodeToExpiredAuthKeyUpdateTime both IsForceClose and IsExpiredAuthKeyUpdateTime
        /// return true.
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
