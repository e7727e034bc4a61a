/*
 * Carries the server's reply to a costume data load: a result code, a LastIndex, a TotalIndex and
 * a CostumeDataList. The constructor gives these starting values. ResultCode is a typed view over
 * the integer PacketResultCode in JSONResultPacketBase, shared by every Is... query and
 * SetResultCodeTo... setter. Unlike the other result packets here, IsForceClose also returns true
 * for an expired auth key update time, so that code answers true to both IsRestart and
 * IsForceClose.
 */
using UnityEngine;
using JsonFx.Json;
using VELDANIA;

using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTCostumeDataLoadResult : JSONResultPacketBase
    {
        //-------------------------------------------------------------------------------------------------------
        public PKTCostumeDataLoadResult() :
            base((int)eResultCode.MAX)
        {
            // The counters start at 0 and the list gets a new instance, so a packet built here
            // never starts with a null CostumeDataList.
            LastIndex = 0;
            TotalIndex = 0;
            CostumeDataList = new CostumeDataList();
        }

        //-------------------------------------------------------------------------------------------------------
        public eResultCode ResultCode
        {
            // Reads the stored integer as this packet's enum, with MAX passed as the second
            // argument to EnumUtility.ParseEnum. Writing stores the integer.
            get => EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX);
            set => PacketResultCode = (int)value;
        }
        public int LastIndex { get; set; }   // 인덱스가 -1일 경우 마지막을 의미.
        public int TotalIndex { get; set; }
        public CostumeDataList CostumeDataList { get; set; }

        //-------------------------------------------------------------------------------------------------------
        public enum eResultCode : int
        {
            // 기본적인 처리 결과 코드는 1번 부터 시작.
            SUCCEED = 0,
            /// <summary>
            /// The numbering here differs from the other packets. CANNOT_LOAD_GAME_DATA is 10 here
            /// but 4 elsewhere, and INVALID_LAST_INDEX is 11, so codes must be read with this enum
            /// only.
            /// </summary>
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,

            NOT_DEFINED_DB_RESULT_CODE = 4,

            UNKNOWN = 5,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 6,
            INVALID_RESEND_RESULT_PACKET_ID = 7,
            INVALID_PACKET_SEQUENCE_NO = 8,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 9,

            CANNOT_LOAD_GAME_DATA = 10,
            INVALID_LAST_INDEX = 11,

            SYSTEM_ERROR = 12,

            MAX = 13         // 패킷 처리 결과 코드 범위 체크를 위하여, 항상 제일 아래에 위치 ( 맨 아래에 ',' 쉼표 붙이지 말것 )
        }

        //-------------------------------------------------------------------------------------------------------
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCostumeDataLoadResult;
        }
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Returns a new reply object from the JSON text and leaves this instance as it was.
            return JsonReader.Deserialize<PKTCostumeDataLoadResult>(data);
        }

        /// <summary>
        /// True for codes 6, 7, 8 and 9 in this enum: the three packet-validation failures and the
        /// expired auth key update time.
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
            // EXPIRED_AUTH_KEY_UPDATE_TIME is included alongside INVALID_AUTH_KEY. As a result,
            // that code returns true from both this method and IsRestart, and a caller checking
            // both sees the two flags together.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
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
            // Each setter assigns one fixed member through ResultCode. For example, SetSystemError
            // stores 12 and SetResultCodeToUnknown stores 5 in this packet.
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
