/*
 * Holds an arena opponent's full loadout and record: skill and item decks with their storages, a
 * talent map, a summary and three timestamps. The constructor creates every child object before
 * calling Initialize, because Initialize only resets those children in place and would fail if any
 * were null. Initialize(rhs) first resets this object, then copies the scalars and has each child
 * copy its counterpart, building the talent map entry by entry. ArenaOpponentDataList is a plain
 * list of these.
 */
using System;
using System.Collections.Generic;

namespace Packet.Data
{
    public class ArenaOpponentData
    {
        public ArenaOpponentData()
        {
            SkillDeckData = new SkillDeckData();
            SkillStorageData = new SkillStorageData();

            ItemDeckData = new ItemDeckData();
            ItemStorageData = new ItemStorageData();

            CharacterTalentDataMap = new CharacterTalentDataMap();
            ArenaOpponentSummaryData = new Data.ArenaOpponentSummaryData();
            
            // Runs after all children exist, since Initialize calls a method on each of them.
            Initialize();
        }
        
        public bool IsPlayBeforeSeason { get; set; }
        public SkillDeckData SkillDeckData { get; set; }
        public SkillStorageData SkillStorageData { get; set; }
        public ItemDeckData ItemDeckData { get; set; }
        public ItemStorageData ItemStorageData { get; set; }
        public CharacterTalentDataMap CharacterTalentDataMap { get; set; }
        public ArenaOpponentSummaryData ArenaOpponentSummaryData { get; set; }
        public DateTime UpdateDateTime { get; set; }
        public DateTime BattleRewardDateTime { get; set; }
        public DateTime PlayRewardDateTime { get; set; }

        public void Initialize()
        {
            IsPlayBeforeSeason = false;
            SkillDeckData.Initialize();
            SkillStorageData.Initialize();
            ItemDeckData.Initialize();
            ItemStorageData.Initialize();
            CharacterTalentDataMap.Initialize();
            ArenaOpponentSummaryData.Initialize();
            // DateTime.MinValue marks a timestamp that has not been set yet.
            UpdateDateTime = DateTime.MinValue;
            BattleRewardDateTime = DateTime.MinValue;
            PlayRewardDateTime = DateTime.MinValue;
        }

        /// <summary>
        /// Copies from rhs into this object's own child instances; none is shared with rhs.
        /// </summary>
        public void Initialize(ArenaOpponentData rhs)
        {
            // The reset empties the talent map first, so the Add loop below cannot hit a key left
            // over from earlier contents.
            Initialize();

            IsPlayBeforeSeason = rhs.IsPlayBeforeSeason;
            UpdateDateTime = rhs.UpdateDateTime;
            BattleRewardDateTime = rhs.BattleRewardDateTime;
            PlayRewardDateTime = rhs.PlayRewardDateTime;

            SkillDeckData.Initialize(rhs.SkillDeckData);
            SkillStorageData.Initialize(rhs.SkillStorageData);
            ItemDeckData.Initialize(rhs.ItemDeckData);
            ItemStorageData.Initialize(rhs.ItemStorageData);

            // Keys are strings and values are ints, so adding them one by one leaves no mutable
            // state shared with rhs.
            foreach (var kvp in rhs.CharacterTalentDataMap.DataMap)
            {
                CharacterTalentDataMap.DataMap.Add(kvp.Key, kvp.Value);
            }

            ArenaOpponentSummaryData.Initialize(rhs.ArenaOpponentSummaryData);
        }
    }

    public class ArenaOpponentDataList : List<ArenaOpponentData>
    {
        public ArenaOpponentDataList()
        {
        }
    }
}
