/*
 * A reward popup with two top tabs. The daily tab shows fixed grids of nine slots for win, draw
 * and loss results. The season tab switches between a rank list and an honor list inside one
 * reusable vertical scroll. The fields currentTopToggle and currentSeasonToggle choose what
 * Refresh builds. Each toggle handler ignores off events and unchanged selections, updates the
 * state, then calls Refresh. Show calls Refresh every time; the daily grids are filled only once
 * per instance, while the season list is rebuilt on every Refresh of that tab. Load fetches the
 * two season entry types through LoadEntryAsync before Refresh asks for them with GetEntry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    //@ UIPopup_GuildMatchUpReward
    public class UIPopup_GuildMatchUpReward : UIControl
    {
        /// <summary>
        /// Defaults give the daily tab and the rank sub-tab. Show does not reset these, so
        /// reopening the popup keeps the last selection.
        /// </summary>
        private GUILDMATCHUP_REWARD_TOPTOGGLE               currentTopToggle = GUILDMATCHUP_REWARD_TOPTOGGLE.DAILY_REWARD;
        private GUILDMATCHUP_SEASON_REWARD_TOGGLE           currentSeasonToggle = GUILDMATCHUP_SEASON_REWARD_TOGGLE.SEASON_RANK;
        
        /// <summary>
        /// Index 0 marks the daily grids as filled. Once it is true, Refresh only switches group
        /// visibility and never reads the result table again for this instance.
        /// </summary>
        private bool[]                                      bAlreadyReady = new bool[2] { false, false};
        /// <summary>
        /// Index 0 is the daily group and index 1 the season list group. Refresh activates one and
        /// deactivates the other.
        /// </summary>
        private GameObject[]                                rewardMainObject;
        private Button                                      closePanel_Button;


        private Toggle[]                                    rewardToggle;

        /// <summary>
        /// Nine fixed slots per outcome. Each outcome list from the table must have at most nine
        /// rows; a tenth row would throw IndexOutOfRangeException in Refresh.
        /// </summary>
        private UIEntry_GuildMatchUpRewardDaily[]           winRewardInfoUI = new UIEntry_GuildMatchUpRewardDaily[9];
        private UIEntry_GuildMatchUpRewardDaily[]           drawRewardInfoUI = new UIEntry_GuildMatchUpRewardDaily[9];
        private UIEntry_GuildMatchUpRewardDaily[]           loseRewardInfoUI = new UIEntry_GuildMatchUpRewardDaily[9];


        private Toggle[]                                    seasonRankToggle;
        private Text                                        seasonRank_Notice_Text;

        private VerticalReuseScroll                         reuseScroll;

        protected override void Awake()
        {
            base.Awake();

            rewardMainObject = new GameObject[2];
            rewardMainObject[0] = Find("Panel_Popup/Group_Day").gameObject;
            rewardMainObject[1] = Find("Panel_Popup/Group_Reward_List").gameObject;

            closePanel_Button = Find("Panel_Popup/Button_Close").GetComponent<Button>();
            closePanel_Button.onClick.AddListener(OnClick_Close_GuilMatchUp_RewardPopUp);

            rewardToggle = new Toggle[2];
            rewardToggle[0] = Find("Panel_Popup/ToggleGroup_Main/Toggle_Rank").GetComponent<Toggle>();
            rewardToggle[1] = Find("Panel_Popup/ToggleGroup_Main/Toggle_Friend").GetComponent<Toggle>();
            // onValueChanged fires for both on and off, so each handler drops the false call from
            // the toggle being turned off.
            rewardToggle[0].onValueChanged.AddListener((bool IsSelect) => { OnClick_DailyReward_TopToggle(IsSelect); });
            rewardToggle[1].onValueChanged.AddListener((bool IsSelect) => { OnClick_SeasonReward_TopToggle(IsSelect); });

            // Slot names are zero-padded: i = 0 gives "Slot_01" and i = 8 gives "Slot_09".
            for (int i = 0; i < 9; i++)
            {
                Transform TF = Find("Panel_Popup/Group_Day/Group_Victory/Grid/Slot_" + (i + 1).ToString("00"));
                winRewardInfoUI[i] = TF.GetComponent<UIEntry_GuildMatchUpRewardDaily>();
                winRewardInfoUI[i].SetTm(TF);
            }

            for (int i = 0; i < 9; i++)
            {
                Transform TF = Find("Panel_Popup/Group_Day/Group_Drow/Grid/Slot_" + (i + 1).ToString("00"));
                drawRewardInfoUI[i] = TF.GetComponent<UIEntry_GuildMatchUpRewardDaily>();
                drawRewardInfoUI[i].SetTm(TF);
            }
            for (int i = 0; i < 9; i++)
            {
                Transform TF = Find("Panel_Popup/Group_Day/Group_Defeat/Grid/Slot_" + (i + 1).ToString("00"));
                loseRewardInfoUI[i] = TF.GetComponent<UIEntry_GuildMatchUpRewardDaily>();
                loseRewardInfoUI[i].SetTm(TF);
            }


            seasonRankToggle = new Toggle[2];
            seasonRankToggle[0] = Find("Panel_Popup/Group_Reward_List/ToggleGroup_List/Toggle_Rank").GetComponent<Toggle>();
            seasonRankToggle[1] = Find("Panel_Popup/Group_Reward_List/ToggleGroup_List/Toggle_Honor").GetComponent<Toggle>();
            seasonRankToggle[0].onValueChanged.AddListener((bool IsSelect) => { OnClick_SeasonRanking_Tab(IsSelect); });
            seasonRankToggle[1].onValueChanged.AddListener((bool IsSelect) => { OnClick_SeasonHonor_Tab(IsSelect); });
            seasonRank_Notice_Text = Find("Panel_Popup/Group_Reward_List/Text_Notice").GetComponent<Text>();

            // One scroll serves both season lists. Each Refresh of the season tab calls SetUp
            // again with the new count and binder.
            reuseScroll = Find("Panel_Popup/Group_Reward_List/Mask").GetComponent<VerticalReuseScroll>();
        }

        /// <summary>
        /// Waits for the honor entry type, then the rank entry type, each loaded in turn.
        /// </summary>
        public override System.Collections.IEnumerator Load(params object[] args_)
        {
            yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildMatchUpRewardSeasonHonor>(null));
            yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildMatchUpRewardSeasonRank>(null));
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            // Runs on every Show, so the season list is rebuilt each time the popup opens on that
            // tab.
            Refresh();
        }

        public override void Hide()
        {
            base.Hide();
        }

        private void Refresh()
        {
            switch (currentTopToggle)
            {
                case GUILDMATCHUP_REWARD_TOPTOGGLE.DAILY_REWARD:
                    {
                        if (bAlreadyReady[0] == false)
                        {
                            // All 27 slots are hidden first, so any slot past an outcome's row
                            // count stays hidden.
                            for (int i = 0; i < 9; i++)
                            {
                                winRewardInfoUI[i].gameObject.SetActive(false);
                                drawRewardInfoUI[i].gameObject.SetActive(false);
                                loseRewardInfoUI[i].gameObject.SetActive(false);
                            }

                            Txt_GuildMatchUp_D_Result TXT_GuildMatchUp_Result = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_GUILDMATCHUP_RESULT;

                            if(TXT_GuildMatchUp_Result == null)
                            {
                                // Leaves bAlreadyReady[0] false so the next Refresh tries again.
                                // It also skips the group switch below, so the groups keep their
                                // previous visibility.
                                return;
                            }

                            List<Txt_GuildMatchUp_D_ResultData> winReward   = TXT_GuildMatchUp_Result.GetWinStatus(WINDRAWLOSE.Win);
                            List<Txt_GuildMatchUp_D_ResultData> drawReward  = TXT_GuildMatchUp_Result.GetWinStatus(WINDRAWLOSE.Draw);
                            List<Txt_GuildMatchUp_D_ResultData> loseReward  = TXT_GuildMatchUp_Result.GetWinStatus(WINDRAWLOSE.Loss);

                            // Only the first Count slots are filled and shown: four win rows show
                            // slots 01 to 04, and 05 to 09 stay hidden.
                            for (int i = 0; i < winReward.Count; i++)
                            {
                                winRewardInfoUI[i].SetUp(winReward[i]);
                                winRewardInfoUI[i].gameObject.SetActive(true);
                            }

                            for (int i = 0; i < drawReward.Count; i++)
                            {
                                drawRewardInfoUI[i].SetUp(drawReward[i]);
                                drawRewardInfoUI[i].gameObject.SetActive(true);
                            }

                            for (int i = 0; i < loseReward.Count; i++)
                            {
                                loseRewardInfoUI[i].SetUp(loseReward[i]);
                                loseRewardInfoUI[i].gameObject.SetActive(true);
                            }

                            // Set only after all three grids are filled.
                            bAlreadyReady[0] = true;
                        }

                        rewardMainObject[0].gameObject.SetActive(true);
                        rewardMainObject[1].gameObject.SetActive(false);

                    }
                    break;
                case GUILDMATCHUP_REWARD_TOPTOGGLE.SEASON_REWARD:
                    {
                        switch (currentSeasonToggle)
                        {
                            case GUILDMATCHUP_SEASON_REWARD_TOGGLE.SEASON_RANK:
                                {
                                    // The notice text changes with the sub-tab: one message for
                                    // rank, another for honor.
                                    seasonRank_Notice_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25156);
                                                              
                                    Dictionary<int, GuildMatchUp_D_RankRewardData> SeasonRankRewardInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GUILDMATCHUP_RANKREWARD.GetDataAll();
                                    if(SeasonRankRewardInfo == null)
                                    {
                                        // Returning here also skips the group switch at the end of
                                        // the season case.
                                        return;
                                    }

                                    // The entry's GameObject becomes the row template passed to
                                    // the scroll along with the row count.
                                    UIEntry_GuildMatchUpRewardSeasonRank newobj = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_GuildMatchUpRewardSeasonRank>();

                                    int count = SeasonRankRewardInfo.Count;

                                    // The binder reads the entry at key index_ + 1. This assumes
                                    // the keys run 1..count with no gaps. For count = 3, rows 0, 1
                                    // and 2 read keys 1, 2 and 3.
                                    reuseScroll.SetUp(newobj.GameObject, count, (RectTransform rect_, int index_) =>
                                    {
                                        rect_.GetComponent<UIEntry_GuildMatchUpRewardSeasonRank>().SetUp(SeasonRankRewardInfo[index_ + 1]);
                                    });

                                    reuseScroll.ClearScrollBarValue();
                                }
                                break;
                            case GUILDMATCHUP_SEASON_REWARD_TOGGLE.SEASON_HONOR:
                                {
                                    seasonRank_Notice_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25157);

                                    Dictionary<int, GuildMatchUp_D_HonorRewardData> SeasonHonorRewardInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GUILDMATCHUP_HONORREWARD.GetDataAll();
                                    if (SeasonHonorRewardInfo == null)
                                    {
                                        return;
                                    }

                                    UIEntry_GuildMatchUpRewardSeasonHonor newobj = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_GuildMatchUpRewardSeasonHonor>();

                                    int count = SeasonHonorRewardInfo.Count;

                                    // Same as the rank list: rows are bound by key index_ + 1, so
                                    // the honor keys must also run 1..count.
                                    reuseScroll.SetUp(newobj.GameObject, count, (RectTransform rect_, int index_) =>
                                    {
                                        rect_.GetComponent<UIEntry_GuildMatchUpRewardSeasonHonor>().SetUp(SeasonHonorRewardInfo[index_ + 1]);
                                    });

                                    reuseScroll.ClearScrollBarValue();
                                }
                                break;
                        }

                        // These lines run after the inner switch whenever no early return
                        // happened.
                        rewardMainObject[0].gameObject.SetActive(false);
                        rewardMainObject[1].gameObject.SetActive(true);
                    }
                    break;
            }

        }


        //@ Common
        private void OnClick_Close_GuilMatchUp_RewardPopUp()
        {
            // Closes the popup through the lobby canvas.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
        }

        //@ Daily Reward
        private void OnClick_DailyReward_TopToggle(bool bCheck)
        {
            // Drops the off event from this toggle; only the newly selected toggle drives Refresh.
            if (bCheck == false)
            {
                return;
            }
            // Re-selecting the tab that is already current does nothing, so it does not rebuild.
            if (currentTopToggle == GUILDMATCHUP_REWARD_TOPTOGGLE.DAILY_REWARD)
            {
                return;
            }
            currentTopToggle = GUILDMATCHUP_REWARD_TOPTOGGLE.DAILY_REWARD;
            Refresh();
        }
      
        //@ Season Reward
        private void OnClick_SeasonReward_TopToggle(bool bCheck)
        {
            if (bCheck == false)
            {
                return;
            }
            if (currentTopToggle == GUILDMATCHUP_REWARD_TOPTOGGLE.SEASON_REWARD)
            {
                return;
            }
            currentTopToggle = GUILDMATCHUP_REWARD_TOPTOGGLE.SEASON_REWARD;
            Refresh();
        }

        /// <summary>
        /// Changes only the season sub-tab. If the top tab is daily, Refresh takes the daily branch
        /// and the choice is just stored for later.
        /// </summary>
        private void OnClick_SeasonRanking_Tab(bool bCheck)
        {
            if (bCheck == false)
            {
                return;
            }
            if(currentSeasonToggle == GUILDMATCHUP_SEASON_REWARD_TOGGLE.SEASON_RANK)
            {
                return;
            }
            currentSeasonToggle = GUILDMATCHUP_SEASON_REWARD_TOGGLE.SEASON_RANK;
            Refresh();
        }

        /// <summary>
        /// Mirrors the rank sub-tab handler for the honor list, with the same off-event and
        /// no-change guards.
        /// </summary>
        private void OnClick_SeasonHonor_Tab(bool bCheck)
        {
            if (bCheck == false)
            {
                return;
            }
            if (currentSeasonToggle == GUILDMATCHUP_SEASON_REWARD_TOGGLE.SEASON_HONOR)
            {
                return;
            }
            currentSeasonToggle = GUILDMATCHUP_SEASON_REWARD_TOGGLE.SEASON_HONOR;
            Refresh();
        }

    } // End of UIPopup_GuildMatchUpReward
}
