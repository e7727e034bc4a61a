/*
 * Bundles an account serial with its account info, one character, guild requests, and skill and
 * item storages. The constructor creates each child before Initialize, which only resets existing
 * children, so none of them may be null when it runs. Each instance builds a full CharacterData
 * with its decks. FindAccountDataList is a plain list of these results.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class FindAccountData
    {
        public FindAccountData()
        {
            AccountInfoData = new AccountInfoData();
            CharacterData = new CharacterData();
            GuildRequestDataMap = new GuildRequestDataMap();
            SkillStorageData = new SkillStorageData();
            ItemStorageData = new ItemStorageData();
            Initialize();
        }

        public long AccountSN { get; set; }
        public AccountInfoData AccountInfoData { get; set; }
        public CharacterData CharacterData { get; set; }
        public GuildRequestDataMap GuildRequestDataMap { get; set; }
        public SkillStorageData SkillStorageData { get; set; }
        public ItemStorageData ItemStorageData { get; set; }

        public void Initialize()
        {
            AccountSN = 0;
            AccountInfoData.Initialize();
            CharacterData.Initialize();
            GuildRequestDataMap.Initialize();
            SkillStorageData.Initialize();
            ItemStorageData.Initialize();
        }
    }

    public class FindAccountDataList : List<FindAccountData>
    {
    }
}
