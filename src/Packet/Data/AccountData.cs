/*
 * Gathers one account's whole state: its serial, profile, characters, storages, stage, record,
 * costume, goods, purchase-limit, story-grid, event, guild-request and popup-purchase data. The
 * constructor creates every member object first and only then calls Initialize. Initialize resets
 * each member in place by calling its own Initialize or Clear, so a reset keeps the same object
 * references instead of replacing them.
 */
namespace Packet.Data
{
    using System.Collections.Generic;

    public class AccountData
    {
        /// <summary>
        /// Every member must be created before the Initialize call at the end, because Initialize
        /// calls methods on each member and would throw NullReferenceException on any that is still
        /// null.
        /// </summary>
        public AccountData() 
        {
            AccountInfoData = new AccountInfoData();
            CharacterDataList = new List<CharacterData>();
            ItemStorageData = new ItemStorageData();
            SkillStorageData = new SkillStorageData();
            StageConstraintDataMap = new StageConstraintDataMap();
            StageDataMap = new StageDataMap();
            ItemRecordDataMap = new ItemRecordDataMap();
            SkillRecordDataMap = new SkillRecordDataMap();
            CostumeDataList = new CostumeDataList();
            GoodsFuncDataList = new GoodsFuncDataList();
            BuyLimitInfo = new BuyLimitInfo();
            StoryGridDataMap = new StoryGridDataMap();
            RealTimeEventUserDataList = new RealTimeEventUserDataList();
            GuildRequestDataMap = new GuildRequestDataMap();
            PopupBuyInfoList = new List<PopupBuyInfo>();
            Initialize();
        }
        /// <summary>
        /// Zero after Initialize, so a fresh or reset instance carries account serial 0.
        /// </summary>
        public long                 AccountSN { get; set; }
        public AccountInfoData      AccountInfoData { get; set; }
        public List<CharacterData>  CharacterDataList { get; set; }
        public ItemStorageData      ItemStorageData { get; set; }
        public SkillStorageData     SkillStorageData { get; set; }
        public StageConstraintDataMap StageConstraintDataMap { get; set; }
        public StageDataMap         StageDataMap { get; set; }
        public ItemRecordDataMap    ItemRecordDataMap { get; set; }
        public SkillRecordDataMap   SkillRecordDataMap { get; set; }
        public CostumeDataList      CostumeDataList { get; set; }
        public GoodsFuncDataList    GoodsFuncDataList { get; set; }
        public BuyLimitInfo         BuyLimitInfo { get; set; }
        public StoryGridDataMap     StoryGridDataMap { get; set; }
        public RealTimeEventUserDataList RealTimeEventUserDataList { get; set; }
        public GuildRequestDataMap  GuildRequestDataMap { get; set; }
        public List<PopupBuyInfo>   PopupBuyInfoList { get; set; }

        /// <summary>
        /// Resets in place without replacing members. If a caller has set any member property to
        /// null, this throws at that member's line, and the members before it have already been
        /// reset.
        /// </summary>
        public void Initialize()
        {
            AccountSN = 0;
            AccountInfoData.Initialize();
            // Cleared rather than replaced, so any code still holding this list sees it empty
            // after the reset.
            CharacterDataList.Clear();
            ItemStorageData.Initialize();
            SkillStorageData.Initialize();
            StageConstraintDataMap.Initialize();
            StageDataMap.Initialize();
            ItemRecordDataMap.Initialize();
            SkillRecordDataMap.Initialize();
            CostumeDataList.Initialize();
            GoodsFuncDataList.Initialize();
            BuyLimitInfo.Initialize();
            StoryGridDataMap.Initialize();
            RealTimeEventUserDataList.Initialize();
            GuildRequestDataMap.Initialize();
            // Cleared like CharacterDataList, so the list object stays the same and only its
            // contents are dropped.
            PopupBuyInfoList.Clear();
        }
    }
}
