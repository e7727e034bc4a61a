/*
 * Response to a goods purchase: a result code plus the account pieces the purchase changed, namely
 * property data, item and skill storage slots, goods function data, buy limit data and updated
 * missions. The handler fills these and sets the result, and Marshal writes the whole object as
 * JSON. On the receiving side, Unmarshal returns a new deserialized packet. IsRestart,
 * IsForceClose and the two auth-key checks sort the code into the cases the reply processor reacts
 * to.
 */
using JsonFx.Json;
using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTGoodsBuyResult : JSONResultPacketBase
    {
        /// <summary>
        /// The numbers are the wire values stored in PacketResultCode. Several names are shared
        /// with other result packets but their numbers are not, so INVALID_AUTH_KEY here is 2, not
        /// 3 as in the custom shop sync check.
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
            CANNOT_FIND_SHOP_INFO = 8,
            MAILBOX_FULL = 9,
            CANNOT_BUY = 10,
            CASH_IS_NOT_ENOUGH = 11,
            GOLD_IS_NOT_ENOUGH = 12,
            FRIENDSHIPOINT_IS_NOT_ENOUGH = 13,
            CONTRIBUTEPOINT_IS_NOT_ENOUGH = 14,
            INVALID_PAYMENT_TYPE = 15,
            BUY_LIMIT = 16,
            CANNOT_SAVE_MAIL_DATA = 17,
            INVALID_GOODS_PRESENT_MAIL_INDEX = 18,
            INVALID_GOODS_FUNC_DAYS = 19,
            FUNCTION_IS_NOT_DEFINED = 20,
            INVALID_REWARD_DATA = 21,
            INVALID_MAIL_DATA = 22,
            INVALID_BOUNS_MAIL_DATA = 23,
            NOT_DEFINED_REWARD_TYPE = 24,
            NOT_ENOUGH_SKILL_STORAGE = 25,
            NOT_ENOUGH_ITEM_STORAGE = 26,
            GOLD_MAX = 27,
            CASH_MAX = 28,
            CANNOT_INSERT_ITEM_TO_DATABASE = 29,
            CANNOT_INSERT_SKILL_TO_DATABASE = 30,
            CANNOT_UPDATE_PROPERTY_TO_DATABASE = 31,
            CANNOT_UPDATE_POWER_TO_DATABASE = 32,
            CANNOT_UPDATE_GOODS_FUNC_TO_DATABASE = 33,
            CANNOT_UPDATE_BUY_LIMIT_DATA_TO_DATABASE = 34,
            CANNOT_UPDATE_ITEM_RECORD = 35,
            CANNOT_UPDATE_SKILL_RECORD = 36,
            CANNOT_UPDATE_ITEM_TO_DATABASE = 37,
            CANNOT_DELETE_ITEM_TO_DATABASE = 38,
            CANNOT_UPDATE_SKILL_TO_DATABASE = 39,
            CANNOT_DELETE_SKILL_TO_DATABASE = 40,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 41,
            INVALID_RESEND_RESULT_PACKET_ID = 42,
            INVALID_PACKET_SEQUENCE_NO = 43,
            INVALID_CHARACTER_SN = 44,
            INVALID_MARKET_RECEIPT = 45,
            ADVENTURE_POWER_MAX = 46,
            DUNGEON_POWER_MAX = 47,
            ARENA_POWER_MAX = 48,
            GUILDRACE_POWER_MAX = 49,
            GUILDMATCHUP_POWER_MAX = 50,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 51,
            SYSTEM_ERROR = 52,
            /// <summary>
            /// MAX stays last because it is handed to ParseEnum and the base constructor, so a new
            /// code goes above it and MAX moves up by one.
            /// </summary>
            MAX = 53,
        }

        public eResultCode ResultCode
        {
            // Reading goes through ParseEnum with MAX as its second argument; writing casts to
            // int, so setting GOLD_IS_NOT_ENOUGH stores 12.
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public PropertyData             PropertyData            { get; set; }
        public ItemStorageSlotDataList  ItemStorageSlotDataList { get; set; }
        public SkillStorageSlotDataList SkillStorageSlotDataList { get; set; }
        public GoodsFuncDataList        GoodsFuncDataList       { get; set; }
        public BuyLimitData             BuyLimitData            { get; set; }
        public MissionDataList          UpdateMissionDataList   { get; set; }

        /// <summary>
        /// Each data member is created empty, so a reply that carries only a failure code still has
        /// non-null members for callers to read.
        /// </summary>
        public PKTGoodsBuyResult() : base((int)eResultCode.MAX)
        {
            PropertyData                            = new PropertyData();
            ItemStorageSlotDataList                 = new ItemStorageSlotDataList();
            SkillStorageSlotDataList                = new SkillStorageSlotDataList();
            GoodsFuncDataList                       = new GoodsFuncDataList();
            BuyLimitData                            = new BuyLimitData();
            UpdateMissionDataList                   = new MissionDataList();
        }
        
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGoodsBuyResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            PKTGoodsBuyResult packet = JsonReader.Deserialize<PKTGoodsBuyResult>(data);

            return packet;
        }

        /// <summary>
        /// Restart is chosen for the two packet-sequence codes, the packet-validation store failure
        /// and the expired auth-key update time. Every purchase-specific failure, such as BUY_LIMIT
        /// or MAILBOX_FULL, returns false here and from IsForceClose.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY forces a close, which makes this the same test as IsInvalidAuthKey
        /// below.
        /// </summary>
        public override bool IsForceClose()
        {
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

        /// <summary>
        /// True only for EXPIRED_AUTH_KEY_UPDATE_TIME, a code that IsRestart also reports as true.
        /// </summary>
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each setter writes one fixed code through ResultCode, letting shared code set a failure
        /// without knowing this packet's numbering; for example, SetSystemError stores 52.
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
