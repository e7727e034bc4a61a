/*
 * Lists arena rank rewards for one of two reward types, switched by the two tab buttons. Load
 * preloads the row asset. Show resizes the popup and rebuilds the list for the stored type. SetUp
 * reuses row objects held in _listEntry, creating new ones only when a type needs more rows than
 * exist.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{

    public class UIPopup_ArenaReward : UIControl
    {
        private Transform _tmContent;

        private eArenaReward _curArenaRewardType;

        /// <summary>
        /// A pool of rows that only grows. Rows beyond the current count stay hidden rather than
        /// being destroyed.
        /// </summary>
        List<UIEntry_ArenaRewardRank> _listEntry = new List<UIEntry_ArenaRewardRank>();

        protected override void Awake()
        {
            base.Awake();

            _tmContent = Find("Panel_Popup/Mask_List/Grid");
        }

        public override System.Collections.IEnumerator Load(params object[] args_)
        {
            yield return StartCoroutine(MonoSingleton<AssetManager>.inst.LoadEntryAsync<UIEntry_ArenaRewardRank>(null));
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            SetUp(_curArenaRewardType);
        }

        private void SetUp(eArenaReward arenaRewardType_)
        {
            _curArenaRewardType = arenaRewardType_;

            // All rows are hidden first, so only the first maxCount rows end up visible. With 5
            // pooled rows and a count of 3, rows 0 to 2 are shown and rows 3 and 4 stay hidden. A
            // count of 7 creates rows 5 and 6.
            foreach (UIEntry_ArenaRewardRank entry in _listEntry)
                entry.gameObject.Hide();

            int maxCount = GetArenaRewardMaxCount();

            for (int i = 0; i < maxCount; i++)
            {
                // This is true only once i reaches the pool size, so each new row is appended at
                // index i.
                if (i > _listEntry.Count - 1)
                {
                    UIEntry_ArenaRewardRank entry = MonoSingleton<AssetManager>.inst.InstantEntry<UIEntry_ArenaRewardRank>();
                    entry.transform.SetParent(_tmContent);
                    entry.transform.ResetScale();
                    entry.transform.ResetRotation();
                    entry.name = GameUtil.GetEntryName(i);
                    _listEntry.Add(entry);
                }

                _listEntry[i].Show();
                // Each row receives the reward type and its zero-based position.
                _listEntry[i].SetUp(_curArenaRewardType, i);
            }
        }

        private int GetArenaRewardMaxCount()
        {
            if (_curArenaRewardType == eArenaReward.Battle)
                return MonoSingleton<TableManager>.inst.ARENA_JOIN_REWARD.GetMaxCount();
            else if (_curArenaRewardType == eArenaReward.Play)
                return MonoSingleton<TableManager>.inst.ARENA_RANK_REWARD.GetMaxCount();
            else
                return -1;
        }

        #region NGUI

        public void OnClick_BtnBattleRank()
        {
            SetUp(eArenaReward.Battle);
        }

        public void OnClick_BtnPlayRank()
        {
            SetUp(eArenaReward.Play);
        }

        public void OnClick_BtnClose()
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
        }

        #endregion
    }

}
