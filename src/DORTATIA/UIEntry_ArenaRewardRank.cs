/*
 * Fills one row of an arena reward list. SetUp takes a zero-based rank position and turns it into
 * a 1-based key. For battle rewards it reads the rank reward tables, and for play rewards it reads
 * the join reward tables. The matching icon, reward icon and texts are copied from those entries
 * into the widgets bound in Awake. Any other reward type, or a key with a missing table entry,
 * leaves the row unchanged.
 */
namespace DORTATIA
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIEntry_ArenaRewardRank : UIControl
    {
        /// <summary>
        /// Holds the widgets, which Awake binds by child name.
        /// </summary>
        private sRewardUI _RewardUI = new sRewardUI();

        protected override void Awake()
        {
            base.Awake();

            this._RewardUI.imgRankIcon = this.Find("Image_RankIcon").GetComponent<Image>();
            this._RewardUI.imgRewardIcon = this.Find("Image_RewardIcon").GetComponent<Image>();
            this._RewardUI.txtRankValue = this.Find("Text_Rank").GetComponent<Text>();
            this._RewardUI.txtRewardName = this.Find("Text_Reward").GetComponent<Text>();
        }

        public override void Show()
        {
            base.Show();
            this.SetSizeDeltaToOne();
        }

        public void SetUp(eArenaReward arenaRewardType_, int RankIdx_)
        {
            // The tables are keyed from 1, so RankIdx_ 0 looks up entry 1 and RankIdx_ 4 looks up
            // entry 5.
            if (arenaRewardType_ == eArenaReward.Battle)
            {
                this.SetBattleRank(RankIdx_ + 1);
            }
            else if (arenaRewardType_ == eArenaReward.Play)
            {
                this.SetPlayRank(RankIdx_ + 1);
            }
        }

        private void SetBattleRank(int RankIdx_)
        {
            ArenaRank_RewardInfoData arenaRankRewardInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetArenaRankRewardInfo(RankIdx_);
            Txt_ArenaRank_RewardInfoData txtArenaRankRewardInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtArenaRankRewardInfo(RankIdx_);
            // Both the data entry and the text entry must exist; if either is missing, nothing in
            // the row is updated.
            if ((arenaRankRewardInfo != null) && (txtArenaRankRewardInfo != null))
            {
                // The rank icon is loaded with the same 1-based key that selected the table
                // entries.
                this._RewardUI.imgRankIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_ArenaRank(RankIdx_);
                this._RewardUI.imgRewardIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(arenaRankRewardInfo.RewardIcon);
                this._RewardUI.txtRankValue.text = txtArenaRankRewardInfo.RankText;
                this._RewardUI.txtRewardName.text = txtArenaRankRewardInfo.RewardText;
            }
        }

        private void SetPlayRank(int RankIdx_)
        {
            ArenaJoin_RewardInfoData arenaJoinRewardInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetArenaJoinRewardInfo(RankIdx_);
            Txt_ArenaJoin_RewardInfoData txtArenaJoinRewardInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtArenaJoinRewardInfo(RankIdx_);
            if ((arenaJoinRewardInfo != null) && (txtArenaJoinRewardInfo != null))
            {
                // Play rewards use the join icon set where battle rewards use the rank icon set.
                this._RewardUI.imgRankIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_ArenaJoin(RankIdx_);
                this._RewardUI.imgRewardIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(arenaJoinRewardInfo.RewardIcon);
                this._RewardUI.txtRankValue.text = txtArenaJoinRewardInfo.RankText;
                this._RewardUI.txtRewardName.text = txtArenaJoinRewardInfo.RewardText;
            }
        }

        /// <summary>
        /// Holds references to the four widgets filled in by the setters.
        /// </summary>
        private struct sRewardUI
        {
            public Image imgRankIcon;
            public Image imgRewardIcon;
            public Text txtRankValue;
            public Text txtRewardName;
        }
    }
}
