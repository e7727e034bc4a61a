/*
 * Returns the custom shop contents after an open request: lists of goods, goods groups and group
 * sale targets, a targeted-sale flag, a MyVIPGrade byte and a last-sync time, alongside a result
 * code. The code is stored as an int in the inherited PacketResultCode and read as eResultCode.
 * IsRestart, IsForceClose and the auth-key predicates examine that code, and the SetResultCodeTo
 * methods overwrite it. Marshal and Unmarshal round-trip the object through JsonFx.
 */
using System;

namespace Packet
{
    public class PKTCustomShopOpenResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// MAX, which is 13 here, goes to the base as the starting code, keeping a new reply from
        /// reading as SUCCEED.
        /// </summary>
        public PKTCustomShopOpenResult() : base((int)eResultCode.MAX)
        {
            // All three lists start empty rather than null, so a reply listing nothing still holds
            // lists that can be iterated.
            GoodsList = new System.Collections.Generic.List<Data.CustomGoods>();

            GroupList = new System.Collections.Generic.List<Data.CustomGoodsGroup>();

            SaleTargetList = new System.Collections.Generic.List<Data.CustomGoodsGroupSaleTarget>();

            IsTargetSale = false;

            // A reply that never sets LastSyncDateTime carries DateTime.MinValue, the earliest
            // representable time.
            LastSyncDateTime = DateTime.MinValue;

            // The grade is a byte, so its range is 0 to 255.
            MyVIPGrade = 0;
        }

        /// <summary>
        /// Codes number from SUCCEED = 0, so CANNOT_LOAD_CUSTOM_SHOP_LIST is 10 and
        /// EXPIRED_AUTH_KEY_UPDATE_TIME is 11. These differ from the same names in the other result
        /// packets.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0, 
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS,

            INVALID_AUTH_KEY,            // 인증 정보 불일치
            DATABASE_ERROR, 
            NOT_DEFINED_DB_RESULT_CODE, 
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,

            CANNOT_LOAD_CUSTOM_SHOP_LIST, 
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,
                MAX,
        }

        public eResultCode ResultCode
        {
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public System.Collections.Generic.List<Data.CustomGoods> GoodsList
        {
            get;
            set;
        }

        public System.Collections.Generic.List<Packet.Data.CustomGoodsGroup> GroupList
        {
            get;
            set;
        }

        public System.Collections.Generic.List<Packet.Data.CustomGoodsGroupSaleTarget> SaleTargetList
        {
            get;
            set;
        }

        public bool IsTargetSale
        {
            get;
            set;
        }

        public byte MyVIPGrade
        {
            get;
            set;
        }

        public DateTime LastSyncDateTime
        {
            get;
            set;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCustomShopOpenResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCustomShopOpenResult>(data);
        }

        /// <summary>
        /// The four restart codes are 7, 8, 9 and 11 in this enum. CANNOT_LOAD_CUSTOM_SHOP_LIST
        /// (10), which sits among them, does not trigger a restart.
        /// </summary>
        public override bool IsRestart()
        {
            if(ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only for INVALID_AUTH_KEY (3), the same case IsInvalidAuthKey reports.
        /// </summary>
        public override bool IsForceClose()
        {
            if(ResultCode == eResultCode.INVALID_AUTH_KEY)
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
        /// CANNOT_LOAD_CUSTOM_SHOP_LIST, CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS, DATABASE_ERROR and
        /// NOT_DEFINED_DB_RESULT_CODE have no setter and are assigned through ResultCode.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
