/*
 * Holds one character's state: identity, level and experience, stage progress arrays, item and
 * skill deck lists, and two talent maps with their points. The constructor sizes the arrays and
 * builds four item decks and four skill decks, three regular plus one guild match-up deck, and
 * then calls Initialize. Initialize depends on those four entries existing, because it indexes
 * slots 0 to 3 directly and only resets and relabels them. Calling Initialize again keeps the same
 * deck objects and arrays.
 */
using System.Collections.Generic;
using Packet.DataType;
using System;
using Packet.Define;

namespace Packet.Data
{
    public class CharacterData
    {
        public CharacterData()
        {
            ItemDeckDataList = new List<ItemDeckData>();
            SkillDeckDataList = new List<SkillDeckData>();
            // Fixed at 14 entries; Initialize zeroes them but never resizes the array, so readers
            // must stay within 14.
            ClearStageIndex = new int[14];
            StageClearOpenDataMap = new StageClearOpenDataMap();
            CharacterTalentDataMap = new CharacterTalentDataMap();
            CharacterTalentDataMapMatchUp = new CharacterTalentDataMap();
            // Sized to 7 and indexed by eLastPlayStageType values in Initialize.
            LastPlayStageIndex = new int[7];

            // 일반덱 슬롯 개수+길드매치덱 슬롯에 맞게 미리 생성 해놓음. 그걸 초기화 해줌.
            for (int i = 0; i < 3; ++i)
            {
                var deckData = new ItemDeckData();
                ItemDeckDataList.Add(deckData);
            }

            // The single guild match-up deck goes after the regular decks, at list index 3.
            for (int i = 0; i < 1; ++i)
            {
                var deckData = new ItemDeckData();
                ItemDeckDataList.Add(deckData);
            }

            for (int i = 0; i < 3; ++i)
            {
                var deckData = new SkillDeckData();
                SkillDeckDataList.Add(deckData);
            }

            for (int i = 0; i < 1; ++i)
            {
                var deckData = new SkillDeckData();
                SkillDeckDataList.Add(deckData);
            }

            Initialize();
        }

        public long CharacterSN { get; set; }
        public int CharacterIndex { get; set; }
        public int CostumeIndex { get; set; }
        public int CharacterLevel { get; set; }
        public int CharacterExp { get; set; }
        public int[] ClearStageIndex { get; set; }
        public List<ItemDeckData> ItemDeckDataList { get; set; }
        public List<SkillDeckData> SkillDeckDataList { get; set; }
        public StageClearOpenDataMap StageClearOpenDataMap { get; set; }
        public int TalentPoint { get; set; }
        public CharacterTalentDataMap CharacterTalentDataMap { get; set; }
        public eCharacterGrade CharacterGrade { get; set; }
        public int[] LastPlayStageIndex { get; set; }
        public int TalentResetCount { get; set; }
        public int TalentPointGuildMatchUp { get; set; }
        public CharacterTalentDataMap CharacterTalentDataMapMatchUp { get; set; }

        public void Initialize()
        {
            CharacterSN = 0;
            CharacterIndex = 0;
            CostumeIndex = 0;
            CharacterLevel = 1;
            CharacterExp = 0;
            TalentPoint = 0;
            CharacterGrade = eCharacterGrade.Max;
            TalentResetCount = 0;

            // Regular decks occupy list indices 0 to 2, and each gets a DeckId equal to its index.
            int deckStart = 0, deckCount = 3;
            for (int i = deckStart; i < deckStart + deckCount; i++)
            {
                ItemDeckDataList[i].Initialize();
                ItemDeckDataList[i].DeckId = i;
                ItemDeckDataList[i].DeckType = eDeckType.NormalDeck;
            }

            deckStart = 3;
            deckCount = 1;
            for (int i = deckStart; i < deckStart + deckCount; i++)
            {
                ItemDeckDataList[i].Initialize();
                // DeckId restarts at zero for each deck type: list index 3 gets DeckId 3 - 3 = 0,
                // so DeckId alone does not tell a regular deck from the match-up deck.
                ItemDeckDataList[i].DeckId = i - deckStart;
                ItemDeckDataList[i].DeckType = eDeckType.GuildMatchUpDeck;
            }

            deckStart = 0;
            deckCount = 3;
            for (int i = deckStart; i < deckStart + deckCount; i++)
            {
                SkillDeckDataList[i].Initialize();
                SkillDeckDataList[i].DeckId = i;
                SkillDeckDataList[i].DeckType = eDeckType.NormalDeck;
            }

            // Skill decks use the same layout as item decks, with index 3 being the match-up deck
            // with DeckId 0.
            deckStart = 3;
            deckCount = 1;
            for (int i = deckStart; i < deckStart + deckCount; i++)
            {
                SkillDeckDataList[i].Initialize();
                SkillDeckDataList[i].DeckId = i - deckStart;
                SkillDeckDataList[i].DeckType = eDeckType.GuildMatchUpDeck;
            }

            for (int i = 0; i < ClearStageIndex.Length; i++)
            {
                ClearStageIndex[i] = 0;
            }

            StageClearOpenDataMap.Initialize();
            CharacterTalentDataMap.Initialize();
            CharacterTalentDataMapMatchUp.Initialize();

            // Each enum value met before Max is used directly as an index into the 7-slot array,
            // so those values must lie between 0 and 6. The value -1 marks that no stage of that
            // type has been played.
            var lastPlayStageValues = Enum.GetValues(typeof(eLastPlayStageType));
            foreach (eLastPlayStageType lastPlayStageType in lastPlayStageValues)
            {
                if (lastPlayStageType == eLastPlayStageType.Max) break;
                LastPlayStageIndex[(int)lastPlayStageType] = -1;
            }
        }
    }
}
