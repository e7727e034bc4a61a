/*
 * Bundles what an opponent brings into a match-up battle: skill deck and storage, item deck and
 * storage, talents and the opponent summary. The constructor creates each part and then calls
 * Initialize, which resets the parts through their own Initialize methods. The two-argument
 * Initialize fills every part instead, taking five from a Redis battle record and the summary from
 * a GuildMatchUpOpponentSummaryData.
 */
namespace Packet.Data
{
    public class GuildMatchUpOpponentBattleData
    {
        public GuildMatchUpOpponentBattleData()
        {
            SkillDeckData = new SkillDeckData();
            SkillStorageData = new SkillStorageData();

            ItemDeckData = new ItemDeckData();
            ItemStorageData = new ItemStorageData();

            CharacterTalentDataMap = new CharacterTalentDataMap();
            SummaryData = new GuildMatchUpOpponentSummaryData();
            // Runs last because Initialize calls into the six objects created above.
            Initialize();
        }

        public SkillDeckData SkillDeckData { get; set; }
        public SkillStorageData SkillStorageData { get; set; }

        public ItemDeckData ItemDeckData { get; set; }
        public ItemStorageData ItemStorageData { get; set; }

        public CharacterTalentDataMap CharacterTalentDataMap { get; set; }

        public GuildMatchUpOpponentSummaryData SummaryData { get; set; }

        public void Initialize()
        {
            SkillDeckData.Initialize();
            SkillStorageData.Initialize();

            ItemDeckData.Initialize();
            ItemStorageData.Initialize();

            CharacterTalentDataMap.Initialize();
            SummaryData.Initialize();
        }

        /// <summary>
        /// Each part copies from its counterpart through its own Initialize(rhs) overload. For the
        /// item deck, that copies DeckType and DeckId and rebuilds the slots; the summary copies
        /// all nine of its fields.
        /// </summary>
        public void Initialize(GuildMatchUpOpponentSummaryData summaryData, Packet.Data.Redis.CommonBattleRedisData battleData)
        {
            SkillDeckData.Initialize(battleData.SkillDeckData);
            SkillStorageData.Initialize(battleData.SkillStorageData);

            ItemDeckData.Initialize(battleData.ItemDeckData);
            ItemStorageData.Initialize(battleData.ItemStorageData);

            CharacterTalentDataMap.Initialize(battleData.CharacterTalentDataMap);
            SummaryData.Initialize(summaryData);
        }       
    }
}
