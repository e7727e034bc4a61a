/*
 * Returns the outcome of a custom-goods purchase: a result code plus payload objects for
 * properties, item and skill storage slots, goods function data, buy limits, updated missions and
 * popup purchase info, a guild serial number and a popup Guid. The code is stored as an int in the
 * inherited PacketResultCode and read back as eResultCode. IsRestart, IsForceClose and the
 * auth-key checks inspect that code, and the SetResultCodeTo methods overwrite it. JsonFx
 * serializes the whole object for Marshal and builds a new one for Unmarshal.
 */
namespace Packet
{
    public class PKTCustomGoodsBuyResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// MAX, whose value is 34 in this enum, is passed to the base as the starting code, so a
        /// new reply does not begin at SUCCEED (0).
        /// </summary>
        public PKTCustomGoodsBuyResult() : base((int)eResultCode.MAX)
        {
            // Every payload object is created here, so anything the server leaves untouched stays
            // an empty object, a zero GuildSN or an empty Guid rather than null.
            GuildSN = 0L;
            PropertyData = new Data.PropertyData();
            ItemStorageSlotDataList = new Data.ItemStorageSlotDataList();
            SkillStorageSlotDataList = new Data.SkillStorageSlotDataList();
            GoodsFuncDataList = new Data.GoodsFuncDataList();
            BuyLimitData = new Data.BuyLimitData();
            UpdateMissionDataList = new Data.MissionDataList();
            PopupBuyInfo = new Data.PopupBuyInfo();
            ActiveConditionPopup = System.Guid.Empty;
        }

        /// <summary>
        /// Values count up from SUCCEED = 0. INVALID_AUTH_KEY is 3 because
        /// CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS takes 2, and ALREADY_PROVIDED is 33. Adding members
        /// anywhere but just before MAX shifts the ints of those after them.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS,

            INVALID_AUTH_KEY,            // 인증 정보 불일치
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,

            SYNCHRONIZATION_IS_REQUIRED,
            INVALID_MARKET_RECEIPT,  
            CASH_IS_NOT_ENOUGH,       
            GOLD_IS_NOT_ENOUGH,      
            FRIENDSHIPOINT_IS_NOT_ENOUGH,
            CONTRIBUTEPOINT_IS_NOT_ENOUGH,
            BUY_LIMIT,               
            NOT_ENOUGH_SKILL_STORAGE,    
            NOT_ENOUGH_ITEM_STORAGE,     
            GOLD_MAX,
            CASH_MAX,
            ADVENTURE_POWER_MAX,
            DUNGEON_POWER_MAX,
            ARENA_POWER_MAX,
            GUILDRACE_POWER_MAX,
            GUILDMATCHUP_POWER_MAX,
            MAILBOX_FULL,
            ERROR_SALES_PERIOD,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,
            NOT_GUILD_MEMBER,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
            ALREADY_PROVIDED,
                MAX,
        }

        public eResultCode ResultCode
        {
            // MAX is passed as ParseEnum's default argument, the same value the constructor starts
            // with.
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public long GuildSN
        {
            get;
            set;
        }

        public Data.PropertyData PropertyData
        {
            get;
            set;
        }

        public Data.ItemStorageSlotDataList ItemStorageSlotDataList
        {
            get;
            set;
        }

        public Data.SkillStorageSlotDataList SkillStorageSlotDataList
        {
            get;
            set;
        }

        public Data.GoodsFuncDataList GoodsFuncDataList
        {
            get;
            set;
        }

        public Data.BuyLimitData BuyLimitData
        {
            get;
            set;
        }

        public Data.MissionDataList UpdateMissionDataList
        {
            get;
            set;
        }

        public Data.PopupBuyInfo PopupBuyInfo
        {
            get;
            set;
        }

        public System.Guid ActiveConditionPopup
        {
            get;
            set;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCustomGoodsBuyResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCustomGoodsBuyResult>(data);
        }

        /// <summary>
        /// Returns true for CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA (8),
        /// INVALID_RESEND_RESULT_PACKET_ID (9), INVALID_PACKET_SEQUENCE_NO (10) and
        /// EXPIRED_AUTH_KEY_UPDATE_TIME (29). Purchase failures such as CASH_IS_NOT_ENOUGH or
        /// BUY_LIMIT do not trigger it.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY returns true, so this and IsInvalidAuthKey agree on every code.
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
        /// EXPIRED_AUTH_KEY_UPDATE_TIME also satisfies IsRestart, so a reply with it answers true
        /// to both.
        /// </summary>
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
        /// From SYNCHRONIZATION_IS_REQUIRED onward, only EXPIRED_AUTH_KEY_UPDATE_TIME and
        /// SYSTEM_ERROR have setters. The rest are assigned through ResultCode.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
