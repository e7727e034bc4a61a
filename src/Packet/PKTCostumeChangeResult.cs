/*
 * Carries the server's reply to a costume change. It declares no data fields of its own beyond the
 * typed ResultCode view over the integer PacketResultCode from JSONResultPacketBase. The Is...
 * queries classify that code for shared packet handling, and the SetResultCodeTo... methods let
 * that handling store failures in this packet's own numbering. Marshal and Unmarshal use JsonFx
 * for the JSON text.
 */
using UnityEngine;
using JsonFx.Json;
using VELDANIA;

using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTCostumeChangeResult : JSONResultPacketBase
    {
        //-------------------------------------------------------------------------------------------------------
        public PKTCostumeChangeResult() :
            base((int)eResultCode.MAX)
        {
        }

        //-------------------------------------------------------------------------------------------------------
        public eResultCode ResultCode
        {
            // Converts the stored integer to this enum through EnumUtility.ParseEnum, with MAX as
            // the second argument. The setter stores the integer back into PacketResultCode.
            get => EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX);
            set => PacketResultCode = (int)value;
        }

        //-------------------------------------------------------------------------------------------------------
        public enum eResultCode : int
        {
            // 기본적인 처리 결과 코드는 1번 부터 시작.
            SUCCEED = 0,
            /// <summary>
            /// This enum is shorter than the talent ones, so its numbers differ. UNKNOWN is 7 and
            /// MAX is 17 here, and a code must be read with this enum only.
            /// </summary>
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            ACCOUNT_DATA_SAVE_FAILURE = 5,

            NOT_DEFINED_DB_RESULT_CODE = 6,

            UNKNOWN = 7,

            /// <summary>
            /// The costume-specific failures occupy 8 to 11, between UNKNOWN and the
            /// packet-validation codes, which start at 12.
            /// </summary>
            CANNOT_FIND_COSTUME = 8,
            CANNOT_FIND_CHARACTER_DATA = 9,

            ALREADY_EQUIP = 10,
            INVALID_COSTUME = 11,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 12,
            INVALID_RESEND_RESULT_PACKET_ID = 13,
            INVALID_PACKET_SEQUENCE_NO = 14,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 15,

            SYSTEM_ERROR = 16,

            MAX = 17         // 패킷 처리 결과 코드 범위 체크를 위하여, 항상 제일 아래에 위치 ( 맨 아래에 ',' 쉼표 붙이지 말것 )
        }

        //-------------------------------------------------------------------------------------------------------
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCostumeChangeResult;
        }
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Returns a new reply object built from the JSON text; this instance keeps its current
            // code.
            return JsonReader.Deserialize<PKTCostumeChangeResult>(data);
        }

        /// <summary>
        /// True only for the codes 12, 13, 14 and 15 in this enum, the packet-validation failures
        /// and the expired auth key update time.
        /// </summary>
        public override bool IsRestart()
        {
            // 무조건 초기 로그인 정보 요청으로 가도록 한다.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME
                )
            {
                return true;
            }
            return false;
        }
        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY, value 2, forces a close here.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            return false;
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

        //---------------------------------------------------------------------------------------------------
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Each setter assigns one fixed member. For example, SetSystemError stores 16 in this
            // packet.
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
