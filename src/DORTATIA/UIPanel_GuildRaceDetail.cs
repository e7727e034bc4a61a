/*
 * Drives a lobby panel that lists guild race rankings in a reusable scroll, next to a summary of
 * the player's guild grade, scores, daily reward button and a countdown gauge. Nearly all state
 * lives in DataManager.Inst.GUILD_RACE_INFO. Its UI form and selected tab choose which of three
 * rank lists feeds the scroll, and every successful server reply writes them back before calling
 * Refresh and then SetUp(true). The entire-ranking tab loads further pages when the scroll hits
 * its end, staging each reply in a backup list that SetGuildRaceArrayInfo appends. Update polls
 * that paging check and refreshes the gauge about once a minute.
 */
using Packet;
using Packet.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DORTATIA;

namespace DORTATIA
{
    public class UIPanel_GuildRaceDetail : UIPanel
    {
        // Member Variable
        bool bAddListStatus;
        /// <summary>
        /// Rows appended from the backup list by the latest SetGuildRaceArrayInfo call.
        /// Init_GuildRace_Data reads it and zeroes it on every pass, so it carries only one page's
        /// count to reuseScroll.Add.
        /// </summary>
        int  addedCountArray;

        bool bRecieveAdd_EntireGuildRank;

        System.DateTime checkingDateTime;
        /// <summary>
        /// Time.time of the last gauge refresh. Zero means no stamp yet, so UI_Time_Process stamps
        /// it on its first ready-form frame and afterwards refreshes the gauge once more than 60
        /// seconds have passed.
        /// </summary>
        float fCheckSliderUpdateTime;

        // Top상단 정보
        Toggle[] topToggle           = new Toggle[3];
        /// <summary>
        /// Selected-state labels, indexed like topToggle: 0 entire ranking, 1 guild members, 2 last
        /// season, matching the handler each toggle is wired to in Awake.
        /// </summary>
        Text[]   topToggle_Text      = new Text[3];
        /// <summary>
        /// Unselected-state labels. Show writes the same message to both arrays, so a tab reads the
        /// same whether it is on or off.
        /// </summary>
        Text[]   topToggle_Back_Text = new Text[3];

        Text                notice_Text;
        Button              left_Help_Button;
        /// <summary>
        /// Row list built from one row template through SetUp(template, count, bind callback) and
        /// grown through Add(n). Its GetScrollEnd result drives paging in Check_List_End.
        /// </summary>
        VerticalReuseScroll reuseScroll;

        Text                info_Panel_Title_Text;
        Button              right_Help_Button;
        Text                next_Rank_Text;
        Text                rank_Indicate_Text;
        Image               guildRace_Rank_Image;
        Text                guildRace_Rank_Text;
        Slider              guildRank_Top_Slider;
        Text                guildRank_Top_Slider_Text;
        Text                guildRank_Title_Text;
        Text                guildRank_Value_Text;
        Text                score_Title_Text;
        Text                score_Value_Text;
        Text                myScore_Title_Text;
        Text                myScore_Value_Text;
        Button              goto_GuildMain_Button;
        Text                goto_GuidMain_Btn_Text;
        Text                goto_GuildMain_ShortCut_Text;
        Image               goto_GuildMain_Emblem_Image;
        Transform           guildRace_Reward_NewMark;
        Button              guildRace_Reward_Button;
        Text                guildRace_Reward_Text;
        Text                guildRace_Reward_Get_Text;
        Image               guildRace_Reward_Image;
        GameObject          guildRace_NoReward_Button;
        Text                guildRace_NoReward_Btn_Text;
        Text                remain_Time_Text;
        Slider              remain_Time_Slider;
        Text                remain_Time_Indicate_Text;
        Button              guildRace_Ready_Button;
        Text                guildRace_Ready_Btn_Text;

        // 보상창
        GameObject rewardAniGameObj;
        Image      rewardAniBox_Img;

        /// <summary>
        /// Preloads the rank-row entry asset, so that GetEntry&lt;UIEntry_GuildRaceRank&gt; in
        /// Init_GuildRace_Data can hand its GameObject to the scroll as the row template.
        /// </summary>
        public override IEnumerator Load(params object[] args_)
        {
            yield return StartCoroutine(AssetManager.Inst.LoadEntryAsync<UIEntry_GuildRaceRank>(null));
        }

        /// <summary>
        /// Resolves every child widget by hierarchy path once and wires the buttons and tab
        /// toggles. Renaming or moving a child in the prefab breaks the matching Find call here.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // 상단부 정보
            topToggle[0] = Find("Panel_List/ToggleGroup_Menu/Toggle_Rank").GetComponent<Toggle>();
            // Each tab handler returns at once on the deselect event (false), so only the newly
            // selected tab acts when the selection moves.
            topToggle[0].onValueChanged.AddListener((bool bSelect) => OnTab_FirstTab_Select(bSelect));

            topToggle[1] = Find("Panel_List/ToggleGroup_Menu/Toggle_Member").GetComponent<Toggle>();
            topToggle[1].onValueChanged.AddListener((bool bSelect) => OnTab_SecondTab_Select(bSelect));

            topToggle[2] = Find("Panel_List/ToggleGroup_Menu/Toggle_Before").GetComponent<Toggle>();
            topToggle[2].onValueChanged.AddListener((bool bSelect) => OnTab_ThirdTab_Select(bSelect));

            topToggle_Text[0] = Find("Panel_List/ToggleGroup_Menu/Toggle_Rank/Background/Checkmark/Text").GetComponent<Text>();
            topToggle_Text[1] = Find("Panel_List/ToggleGroup_Menu/Toggle_Member/Background/Checkmark/Text").GetComponent<Text>();
            topToggle_Text[2] = Find("Panel_List/ToggleGroup_Menu/Toggle_Before/Background/Checkmark/Text").GetComponent<Text>();

            topToggle_Back_Text[0] = Find("Panel_List/ToggleGroup_Menu/Toggle_Rank/Background/Text").GetComponent<Text>();
            topToggle_Back_Text[1] = Find("Panel_List/ToggleGroup_Menu/Toggle_Member/Background/Text").GetComponent<Text>();
            topToggle_Back_Text[2] = Find("Panel_List/ToggleGroup_Menu/Toggle_Before/Background/Text").GetComponent<Text>();

            notice_Text = Find("Panel_List/Panel_RankList/Text_Notice").GetComponent<Text>();

            left_Help_Button = Find("Panel_List/Panel_RankList/Button_PopupInfo").GetComponent<Button>();
            left_Help_Button.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClick_Left_Help_Button));

            reuseScroll = Find("Panel_List/Panel_RankList/Grid_RankList").GetComponent<VerticalReuseScroll>();

            info_Panel_Title_Text = Find("Panel_List/Panel_Info/Text_Title").GetComponent<Text>();

            right_Help_Button = Find("Panel_List/Panel_Info/Button_RewardNotice").GetComponent<Button>();
            right_Help_Button.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClick_Right_Help_Button));

            next_Rank_Text = Find("Panel_List/Panel_Info/Text_NextRank").GetComponent<Text>();
            rank_Indicate_Text = Find("Panel_List/Panel_Info/Text_NextRankValue").GetComponent<Text>();

            guildRace_Rank_Image = Find("Panel_List/Panel_Info/Icon_Rank").GetComponent<Image>();
            guildRace_Rank_Text = Find("Panel_List/Panel_Info/Icon_Rank/Text_Rank").GetComponent<Text>();
           
            guildRank_Top_Slider = Find("Panel_List/Panel_Info/Slider_Exp").GetComponent<Slider>();
            guildRank_Top_Slider_Text = Find("Panel_List/Panel_Info/Slider_Exp/Text_Exp").GetComponent<Text>();

            guildRank_Title_Text = Find("Panel_List/Panel_Info/Text_GuildRank").GetComponent<Text>();
            guildRank_Value_Text = Find("Panel_List/Panel_Info/Text_GuildRankValue").GetComponent<Text>();
            
            score_Title_Text = Find("Panel_List/Panel_Info/Text_GuildPoint").GetComponent<Text>();
            score_Value_Text = Find("Panel_List/Panel_Info/Text_GuildPointValue").GetComponent<Text>();
            
            myScore_Title_Text = Find("Panel_List/Panel_Info/Text_MyPoint").GetComponent<Text>();
            myScore_Value_Text = Find("Panel_List/Panel_Info/Text_MyPointValue").GetComponent<Text>();

            goto_GuildMain_Button = Find("Panel_List/Panel_Info/Button_WayPoint").GetComponent<Button>();
            goto_GuildMain_Button.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClick_Goto_GuildMain_Panel));

            goto_GuidMain_Btn_Text = Find("Panel_List/Panel_Info/Button_WayPoint/Text_Guild").GetComponent<Text>();

            goto_GuildMain_ShortCut_Text = Find("Panel_List/Panel_Info/Button_WayPoint/Text").GetComponent<Text>();

            goto_GuildMain_Emblem_Image = Find("Panel_List/Panel_Info/Button_WayPoint/Image_GuildIcon").GetComponent<Image>();

            // Hidden at start; Show then sets it from the guild reward new-mark flag.
            guildRace_Reward_NewMark = Find("Panel_List/Panel_Info/Button_Reward/Image_New");
            guildRace_Reward_NewMark.Hide();

            guildRace_Reward_Button = Find("Panel_List/Panel_Info/Button_Reward").GetComponent<Button>();
            guildRace_Reward_Button.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClick_Request_GuildRace_Reward));

            guildRace_Reward_Text = Find("Panel_List/Panel_Info/Button_Reward/Text_Guild").GetComponent<Text>();
            guildRace_Reward_Get_Text = Find("Panel_List/Panel_Info/Button_Reward/Text").GetComponent<Text>();

            guildRace_Reward_Image = Find("Panel_List/Panel_Info/Button_Reward/Image_Reward").GetComponent<Image>();

            // Kept as a plain GameObject because it is only shown or hidden.
            // Set_GuildRaceDetail_UI always shows one of this and guildRace_Reward_Button and
            // hides the other.
            guildRace_NoReward_Button = Find("Panel_List/Panel_Info/Button_Reward_Off").gameObject;
            guildRace_NoReward_Btn_Text = Find("Panel_List/Panel_Info/Button_Reward_Off/Text_Guild").GetComponent<Text>();

            remain_Time_Text = Find("Panel_List/Panel_Info/Text_RemainTime").GetComponent<Text>();
            remain_Time_Slider = Find("Panel_List/Panel_Info/Slider_Notice").GetComponent<Slider>();
            remain_Time_Indicate_Text = Find("Panel_List/Panel_Info/Slider_Notice/Text_ArenaNotice").GetComponent<Text>();

            guildRace_Ready_Button = Find("Panel_List/Button_Ready").GetComponent<Button>();
            guildRace_Ready_Button.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClick_Request_GuildRace_Ready));

            guildRace_Ready_Btn_Text = Find("Panel_List/Button_Ready/Text_Ready").GetComponent<Text>();

            // 상단부 정보
            bAddListStatus = false;
            // Paging starts idle, so the first end-of-scroll check is allowed to request a page.
            addedCountArray = 0;
            bRecieveAdd_EntireGuildRank = false;

            // 보상창
            rewardAniGameObj = Find("Reward_Ani").gameObject;
            rewardAniBox_Img = Find("Reward_Ani/Image_Box").GetComponent<Image>();
            if (rewardAniGameObj != null)
            {
                // The reward animation stays hidden until Show_GuildRace_Reward plays it after a
                // successful claim.
                rewardAniGameObj.gameObject.Hide();
            }
            
            // All tabs start off so that Show's later isOn = true is a real value change and fires
            // the tab listener. Setting an already-on toggle to true again raises no
            // onValueChanged event.
            topToggle[0].isOn = false;
            topToggle[1].isOn = false;
            topToggle[2].isOn = false;
        }

        /// <summary>
        /// Runs every frame while the panel is active: first the paging check, then the gauge
        /// timer.
        /// </summary>
        private void Update()
        {
            Check_List_End();
            
            UI_Time_Process();
        }

        public override void Show()
        {
            // 화면 꽉차게.
            RectTransform rect = this.RectTransform;
            rect.localScale = Vector3.one;
            rect.sizeDelta = Vector2.zero;
            rect.anchoredPosition = Vector2.zero;

            base.Show();
            
            // Paging flags are reset before Refresh and SetUp(true). Otherwise a load left pending
            // from an earlier visit could send Init_GuildRace_Data down the append path instead of
            // a full rebuild.
            bAddListStatus = false;
            addedCountArray = 0;
            bRecieveAdd_EntireGuildRank = false;
            
            WorldManager.Inst.CanvasLobby.UpdateLobbyCharacter();

            Refresh();
            SetUp(true);
            // Cleared only after SetUp has drawn whatever it held. The next entire-ranking request
            // therefore sends LastIndex 0 and starts from the top.
            DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK.Clear();

            // Turning a tab on fires its listener, which sends that tab's load request unless
            // GUILDRACE_TOGGLE already names that tab. The reply then repopulates the panel. In
            // the non-ready form Refresh leaves only tab 0 visible and relabels it with the
            // last-season message, but OnTab_FirstTab_Select does nothing outside the ready form,
            // so the list keeps showing LASTSEASON_GUILDRACE_RANK.
            GUILDRACE_READY_UIFORM eGuildRaceUIForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM;
            GUILDRACE_TOPTOGGLE curToggle = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE;
            if (eGuildRaceUIForm == GUILDRACE_READY_UIFORM.GUILDRACE_READY)
            {
                topToggle_Text[0].text = TableManager.Inst.GetTxtMessage(25003);
                topToggle_Text[1].text = TableManager.Inst.GetTxtMessage(25002);
                topToggle_Text[2].text = TableManager.Inst.GetTxtMessage(25063);

                topToggle_Back_Text[0].text = TableManager.Inst.GetTxtMessage(25003);
                topToggle_Back_Text[1].text = TableManager.Inst.GetTxtMessage(25002);
                topToggle_Back_Text[2].text = TableManager.Inst.GetTxtMessage(25063);

                topToggle[0].isOn = false;
                topToggle[2].isOn = false;
                topToggle[1].isOn = true;

                checkingDateTime = System.DateTime.Now;
            }
            else
            {
                topToggle_Text[0].text = TableManager.Inst.GetTxtMessage(25063);
                topToggle_Back_Text[0].text = TableManager.Inst.GetTxtMessage(25063);

                topToggle[1].isOn = false;
                topToggle[2].isOn = false;
                topToggle[0].isOn = true;
            }

            // The new-mark object is toggled only when its active state differs from the stored
            // flag, which avoids a redundant SetActive.
            bool isActiveNewMark = DataManager.Inst.GetNewMark_Guild(eNewMark_Guild.GuildRaceReward);
            if (isActiveNewMark != guildRace_Reward_NewMark.gameObject.activeSelf)
            {
                guildRace_Reward_NewMark.gameObject.SetActive(isActiveNewMark);
            }
        }

        public override void Hide()
        {
            Release_Add_Status();

            base.Hide();
        }

        /// <summary>
        /// Rewrites tab visibility and static labels from the current form and tab. It does not
        /// touch the list or the score values; SetUp handles those, which is why replies call
        /// Refresh and then SetUp.
        /// </summary>
        void Refresh()
        {
            GUILDRACE_READY_UIFORM eGuildRaceUIForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM;
            GUILDRACE_TOPTOGGLE curToggle = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE;
            if (eGuildRaceUIForm == GUILDRACE_READY_UIFORM.GUILDRACE_READY)
            {
                topToggle[0].gameObject.SetActive(true);
                topToggle[1].gameObject.SetActive(true);
                topToggle[2].gameObject.SetActive(true);

                // Both current-season tabs share one notice message and last season has its own. A
                // toggle value matching no case leaves the previous notice in place.
                switch (curToggle)
                {
                    case GUILDRACE_TOPTOGGLE.ENTIRE_GUILDRANK:
                    case GUILDRACE_TOPTOGGLE.GUILDMEMBER:
                        notice_Text.text = TableManager.Inst.GetTxtMessage(25024);
                        break;

                    case GUILDRACE_TOPTOGGLE.LASTSEASON_GUILDRANK:
                        notice_Text.text = TableManager.Inst.GetTxtMessage(25046);
                        break;
                }

                next_Rank_Text.text = TableManager.Inst.GetTxtMessage(25058);
            }
            else
            {
                topToggle[0].gameObject.SetActive(true);
                topToggle[1].gameObject.SetActive(false);
                topToggle[2].gameObject.SetActive(false);

                notice_Text.text = TableManager.Inst.GetTxtMessage(25046);
            }

            info_Panel_Title_Text.text = TableManager.Inst.GetTxtMessage(25005);
            guildRank_Title_Text.text = TableManager.Inst.GetTxtMessage(25059);

            score_Title_Text.text = TableManager.Inst.GetTxtMessage(25014);
            myScore_Title_Text.text = TableManager.Inst.GetTxtMessage(25015);

            goto_GuildMain_ShortCut_Text.text = TableManager.Inst.GetTxtMessage(25022);
            guildRace_Ready_Btn_Text.text = TableManager.Inst.GetTxtMessage(25001);
            remain_Time_Text.text = TableManager.Inst.GetTxtMessage(20332);

            // The button shows the guild name from account data and the emblem from the Emblem
            // field of the race info.
            goto_GuidMain_Btn_Text.text = DataManager.Inst.ACCOUNT_GUILD_INFO_DATA.GUILD_NAME;
            sImageData markIconSpriteData = AssetManager.Inst.FindImage_GuildMarkIcon(DataManager.Inst.GUILD_RACE_INFO.MYGUILDREACEINFO.Emblem);
            goto_GuildMain_Emblem_Image.SetSource(markIconSpriteData);

            guildRace_NoReward_Btn_Text.text = TableManager.Inst.GetTxtMessage(25060);
        }

        /// <summary>
        /// Rebuilds the list first and then the summary widgets. Passing true makes Init merge any
        /// staged page before it counts rows.
        /// </summary>
        void SetUp(bool bPacketRecv)
        {
            Init_GuildRace_Data(bPacketRecv);
            Set_GuildRaceDetail_UI();
        }

        /// <summary>
        /// Feeds the scroll in one of two ways. If a page request for the entire-ranking tab was in
        /// flight in the ready form, the rows just merged are appended with reuseScroll.Add.
        /// Otherwise the scroll is rebuilt over the list that matches the form and tab, and each
        /// row is bound by index when the scroll asks for it.
        /// </summary>
        void Init_GuildRace_Data(bool bRecievePacket)
        {
            GUILDRACE_READY_UIFORM eGuildRaceUIForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM;
            GUILDRACE_TOPTOGGLE curToggleForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE;

            if (bRecievePacket == true)
            {
                SetGuildRaceArrayInfo();
            }


            bool _bIsLoadStatus_First = false;
            int _nAddValue_First = 0;
            // The pending state and the count are captured before addedCountArray is zeroed below,
            // because the append decision needs both.
            if (bAddListStatus == true && eGuildRaceUIForm == GUILDRACE_READY_UIFORM.GUILDRACE_READY && curToggleForm == GUILDRACE_TOPTOGGLE.ENTIRE_GUILDRANK)
            {
                _bIsLoadStatus_First = true;
                _nAddValue_First = addedCountArray;
            }
            // Zeroed on every pass so that a stale count can never be appended twice.
            addedCountArray = 0;

            // Example: 50 rows are shown and a page returns 20. The merge makes 70 rows and sets
            // addedCountArray to 20, Add(20) runs and the flag clears. If a page comes back empty,
            // nothing is added and bAddListStatus stays true, so Check_List_End sends no further
            // page requests until Release_Add_Status runs on a tab change or Hide.
            if (_bIsLoadStatus_First == true && bRecievePacket == true)
            {
                if (_nAddValue_First > 0)
                {
                    reuseScroll.Add(_nAddValue_First);
                    bAddListStatus = false;
                }
            }
            else
            {
                UIEntry_GuildRaceRank guildRankList = AssetManager.Inst.GetEntry<UIEntry_GuildRaceRank>();
                // _count stays -1 only when the tab matches no case. In that case SetUp is never
                // called and the scroll keeps its previous rows.
                int _count = -1;

                if (eGuildRaceUIForm == GUILDRACE_READY_UIFORM.GUILDRACE_READY)
                {
                    switch (curToggleForm)
                    {
                        case GUILDRACE_TOPTOGGLE.ENTIRE_GUILDRANK:
                            {
                                _count = DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK.Count;

                                // The callback reads the list through DataManager each time it
                                // runs rather than capturing it, so rows bind to whatever the list
                                // holds when they are drawn. Index stays within the count passed
                                // here.
                                reuseScroll.SetUp(guildRankList.GameObject, _count, (rectInfo, Index) =>
                                {
                                    rectInfo.GetComponent<UIEntry_GuildRaceRank>().SetUP(DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK[Index]);
                                });
                            }
                            break;
                        case GUILDRACE_TOPTOGGLE.GUILDMEMBER:
                            {
                                _count = DataManager.Inst.GUILD_RACE_INFO.MYGUILD_GUILDRACE_RANK.Count;

                                reuseScroll.SetUp(guildRankList.GameObject, _count, (rectInfo, Index) =>
                                {
                                    rectInfo.GetComponent<UIEntry_GuildRaceRank>().SetUp(DataManager.Inst.GUILD_RACE_INFO.MYGUILD_GUILDRACE_RANK[Index]);
                                });
                            }
                            break;
                        case GUILDRACE_TOPTOGGLE.LASTSEASON_GUILDRANK:
                            {
                                _count = DataManager.Inst.GUILD_RACE_INFO.LASTSEASON_GUILDRACE_RANK.Count;

                                reuseScroll.SetUp(guildRankList.GameObject, _count, (rectInfo, Index) =>
                                {
                                    rectInfo.GetComponent<UIEntry_GuildRaceRank>().SetUP(DataManager.Inst.GUILD_RACE_INFO.LASTSEASON_GUILDRACE_RANK[Index]);
                                });
                            }
                            break;
                    }
                }
                else
                {
                    // Outside the ready form only last season's ranking is listed, whatever the
                    // tab value is.
                    _count = DataManager.Inst.GUILD_RACE_INFO.LASTSEASON_GUILDRACE_RANK.Count;

                    reuseScroll.SetUp(guildRankList.GameObject, _count, (rectInfo, Index) =>
                    {
                        rectInfo.GetComponent<UIEntry_GuildRaceRank>().SetUP(DataManager.Inst.GUILD_RACE_INFO.LASTSEASON_GUILDRACE_RANK[Index]);
                    });
                }
            }
        }

        /// <summary>
        /// Fills the summary panel. In the ready form it reads the table row for the guild's
        /// RewardRank. Otherwise it uses grade D's row for the icon and rank label and shows dashes
        /// for the values. When the table row is null, none of these widgets change.
        /// </summary>
        void Set_GuildRaceDetail_UI()
        {
            GUILDRACE_READY_UIFORM eGuildRaceUIForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM;
            GUILDRACE_TOPTOGGLE curToggleForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE;

            if (eGuildRaceUIForm == GUILDRACE_READY_UIFORM.GUILDRACE_READY)
            {
                GuildRaceInfoData guildRace_Info = TableManager.Inst.GUILD_RACE_INFO.Get_GuildRaceInfo_ByRank(DataManager.Inst.GUILD_RACE_INFO.MYGUILDREACEINFO.RewardRank);

                if (guildRace_Info != null)
                {
                    #region 상단리스트 정보
                    // Example: GuildRaceScore 450 against RaceScore_Max 600 gives 75, so the
                    // slider is set to 0.75 and the label reads "75%". Both operands are cast to
                    // float, so the division is not integer division.
                    float curScorePercent = (float)((float)DataManager.Inst.GUILD_RACE_INFO.MYGUILDREACEINFO.GuildRaceScore / (float)guildRace_Info.RaceScore_Max) * 100f;
                    guildRank_Top_Slider.value = (float)curScorePercent / 100;
                    guildRank_Top_Slider_Text.text = curScorePercent.ToString("N0") + "%";

                    next_Rank_Text.gameObject.SetActive(true);
                    rank_Indicate_Text.gameObject.SetActive(true);

                    Packet.DataType.eGuildRaceGrade guildRaceRewardGrade = DataManager.Inst.GUILD_RACE_INFO.MYGUILDREACEINFO.RewardRank;
                    // At grade S there is no higher grade, so the next-grade text is a
                    // placeholder and progress is shown as full.
                    if (guildRaceRewardGrade == Packet.DataType.eGuildRaceGrade.S)
                    {
                        rank_Indicate_Text.text = "--";
                        guildRank_Top_Slider_Text.text = "100%";
                    }
                    else
                    {
                        // The next grade is found by subtracting one from the enum's integer
                        // value, so lower values count as higher grades. For example, a grade
                        // whose value is 3 looks up the row for value 2.
                        int upRank = (int)guildRaceRewardGrade - 1;
                        GuildRaceInfoData next_RankInfo = TableManager.Inst.GUILD_RACE_INFO.Get_GuildRaceInfo_ByRank((Packet.DataType.eGuildRaceGrade)upRank);
                        // If the table has no row for the next grade, rank_Indicate_Text keeps
                        // whatever text it had.
                        if (next_RankInfo != null)
                        {
                            rank_Indicate_Text.text = TableManager.Inst.GetTxtMessage(next_RankInfo.RankTxtIndex);
                        }
                    }

                    guildRace_Rank_Text.text = TableManager.Inst.GetTxtMessage(guildRace_Info.RankTxtIndex);
                    guildRace_Rank_Image.sprite = AssetManager.Inst.LoadIcon_GuildRank_ForMatchUp(guildRace_Info.Ranking_Icon);

                    // The "###,##0" format groups thousands and keeps at least one digit, so 12345
                    // becomes "12,345" and 0 becomes "0". A unit message from the table is
                    // appended.
                    guildRank_Value_Text.text = DataManager.Inst.GUILD_RACE_INFO.MYGUILDREACEINFO.Ranking.ToString("###,##0") + TableManager.Inst.GetTxtMessage(25034);
                    score_Value_Text.text = DataManager.Inst.GUILD_RACE_INFO.MYGUILDREACEINFO.GuildRaceScore.ToString("###,##0") + TableManager.Inst.GetTxtMessage(25035);
                    myScore_Value_Text.text = DataManager.Inst.GUILD_RACE_INFO.MYGUILDREACEINFO.UserGuildRaceScore.ToString("###,##0") + TableManager.Inst.GetTxtMessage(25035);
                    #endregion

                    #region 보상획득 버튼 정보.
                    guildRace_Reward_Get_Text.text = TableManager.Inst.GetTxtMessage(25021);
                    // Reward availability compares only the Day component of the current local
                    // time with the stored reward time. Month and year are not compared. Example:
                    // stored on the 5th and now the 6th, so the claim button is shown.
                    DateTime curTime = System.DateTime.Now;
                    DateTime rewardTime = DataManager.Inst.ACCOUNT_GUILD_INFO_DATA.GUILD_RACE_REWARD_TIME;

                    if (curTime.Day != rewardTime.Day)
                    {
                        // The reward preview comes from the row for yesterday's grade, not today's
                        // RewardRank.
                        GuildRaceInfoData todayYesterday_Info = TableManager.Inst.GUILD_RACE_INFO.Get_GuildRaceInfo_ByRank(DataManager.Inst.GUILD_RACE_INFO.MYGUILDREACEINFO.YesterdayGuildRaceGrade);
                        if (todayYesterday_Info != null)
                        {
                            guildRace_Reward_Image.sprite = AssetManager.Inst.LoadIcon_Reward(todayYesterday_Info.Reward_Icon_Name);
                            guildRace_Reward_Image.gameObject.SetActive(true);

                            Txt_GuildRaceRank_RewardInfo_Data rewardTxtInfo = TableManager.Inst.TXT_GUILDRACERANK_REWARDINFO.Get_Txt_GuildRaceRank_RewardInfo_Data(todayYesterday_Info.GuildRaceIndex);
                            if (rewardTxtInfo != null)
                            {
                                guildRace_Reward_Text.text = rewardTxtInfo.Reward_Txt;
                            }
                        }

                        guildRace_Reward_Button.Show();
                        guildRace_NoReward_Button.Hide();

                        // A claimable reward raises four new marks: the lobby guild entry, the
                        // guild reward, the lobby PvP entry and the PvP siege entry.
                        DataManager.Inst.SetNewMark_Lobby(eNewMark_Lobby.Guild, true);
                        DataManager.Inst.SetNewMark_Guild(eNewMark_Guild.GuildRaceReward, true);
                        DataManager.Inst.SetNewMark_Lobby(eNewMark_Lobby.PvP, true);
                        DataManager.Inst.SetNewMark_PvP(ePvPMain.Siege, true);
                    }
                    else
                    {
                        // Only the guild reward mark is cleared here. The lobby and PvP marks are
                        // left as they are.
                        guildRace_Reward_Button.Hide();
                        guildRace_NoReward_Button.Show();
                        DataManager.Inst.SetNewMark_Guild(eNewMark_Guild.GuildRaceReward, false);
                    }

                    // The gauge is refreshed on every summary rebuild as well as by the 60-second
                    // timer in UI_Time_Process.
                    Set_Slider_Value();
                    #endregion

                    #region 출전하기 버튼.
                    guildRace_Ready_Button.EnableEx();
                    #endregion
                }
            }
            else
            {
                // Outside the ready form, grade D's row only supplies the placeholder icon and
                // rank label.
                GuildRaceInfoData guildRace_Info = TableManager.Inst.GUILD_RACE_INFO.Get_GuildRaceInfo_ByRank(Packet.DataType.eGuildRaceGrade.D);

                if (guildRace_Info != null)
                {
                    #region 상단리스트 정보
                    guildRank_Top_Slider.value = 0f;
                    guildRank_Top_Slider_Text.text = " -- : -- ";

                    next_Rank_Text.gameObject.SetActive(false);
                    rank_Indicate_Text.gameObject.SetActive(false);

                    guildRace_Rank_Text.text = TableManager.Inst.GetTxtMessage(guildRace_Info.RankTxtIndex);
                    guildRace_Rank_Image.sprite = AssetManager.Inst.LoadIcon_GuildRank_ForMatchUp(guildRace_Info.Ranking_Icon);

                    guildRank_Value_Text.text = " -- " + TableManager.Inst.GetTxtMessage(25034);
                    score_Value_Text.text = " -- " + TableManager.Inst.GetTxtMessage(25035);
                    myScore_Value_Text.text = " -- " + TableManager.Inst.GetTxtMessage(25035);
                    #endregion

                    #region 보상획득 버튼 정보.
                    guildRace_Reward_Image.gameObject.SetActive(false);
                    guildRace_Reward_Get_Text.text = string.Empty;
                    guildRace_NoReward_Button.Show();
                    guildRace_Reward_Button.Hide();
                    DataManager.Inst.SetNewMark_Guild(eNewMark_Guild.GuildRaceReward, false);
                    #endregion

                    #region 하단 리스트 정보.
                    remain_Time_Slider.value = 0f;
                    remain_Time_Indicate_Text.text = " -- : -- ";
                    #endregion

                    #region 출전하기 버튼.
                    // Outside the ready form the ready button is disabled. In the ready form it is
                    // enabled above.
                    guildRace_Ready_Button.DisableEx();
                    #endregion
                }
            }
        }

        /// <summary>
        /// For the entire-ranking tab, merges a staged page. Each non-null backup entry is copied
        /// onto ENTIRE_GUILDRACE_RANK, the backup's Count is recorded in addedCountArray, and the
        /// backup is cleared so the same page cannot be merged twice. For the other tabs it only
        /// reads counts.
        /// </summary>
        void SetGuildRaceArrayInfo()
        {
            int _count = 0;

            GUILDRACE_READY_UIFORM eGuildRaceUIForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM;
            GUILDRACE_TOPTOGGLE curToggleForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE;
            if (eGuildRaceUIForm == GUILDRACE_READY_UIFORM.GUILDRACE_READY)
            {
                switch (curToggleForm)
                {
                    case GUILDRACE_TOPTOGGLE.ENTIRE_GUILDRANK:
                        _count = DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK.Count;

                        // An empty backup means no page has arrived since the last merge, so
                        // addedCountArray stays at the value Init last set.
                        if (DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK_BACKUP.Count > 0)
                        {
                            foreach (Packet.Data.GuildSummaryData temp in DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK_BACKUP)
                            {
                                if (temp != null)
                                {
                                    DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK.Add(temp);
                                }
                            }

                            addedCountArray = DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK_BACKUP.Count;
                            DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK_BACKUP.Clear();
                            _count = DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK.Count;
                        }
                        break;

                    case GUILDRACE_TOPTOGGLE.GUILDMEMBER:
                        _count = DataManager.Inst.GUILD_RACE_INFO.MYGUILD_GUILDRACE_RANK.Count;
                        break;

                    case GUILDRACE_TOPTOGGLE.LASTSEASON_GUILDRANK:
                        _count = DataManager.Inst.GUILD_RACE_INFO.LASTSEASON_GUILDRACE_RANK.Count;
                        break;
                }
            }
            else
            {
                _count = DataManager.Inst.GUILD_RACE_INFO.LASTSEASON_GUILDRACE_RANK.Count;
            }
        }
        
        /// <summary>
        /// Paging trigger, polled every frame. A page is requested only when all of these hold:
        /// this panel is the current lobby panel, no packet is awaiting a reply, no page is already
        /// pending, the scroll reports its end, and the entire-ranking tab is active in the ready
        /// form.
        /// </summary>
        void Check_List_End()
        {
            if (UIManager.Inst.CanvasLobby.CurPanelType == eUIPanelType.GuildRaceDetail)
            {
                if (NetworkManager.Inst.IsSendingPacket == false)
                {
                    if (bAddListStatus == false && reuseScroll.GetScrollEnd() == true)
                    {
                        GUILDRACE_READY_UIFORM eGuildRaceUIForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM;
                        GUILDRACE_TOPTOGGLE curToggleForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE;
                        if (eGuildRaceUIForm == GUILDRACE_READY_UIFORM.GUILDRACE_READY)
                        {
                            if (curToggleForm == GUILDRACE_TOPTOGGLE.ENTIRE_GUILDRANK)
                            {
                                SendPkt_GuildRaceGuildRankLoad();
                                // Set right after sending so that later frames, which still see
                                // the scroll at its end, do not request the same page again.
                                // Init_GuildRace_Data clears it after a non-empty append, and
                                // Release_Add_Status clears it on a tab change or Hide.
                                bAddListStatus = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only in the ready form. In the other form the gauge keeps the dashed placeholder
        /// written by Set_GuildRaceDetail_UI.
        /// </summary>
        void UI_Time_Process()
        {
            GUILDRACE_READY_UIFORM eGuildRaceUIForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM;
            if (eGuildRaceUIForm == GUILDRACE_READY_UIFORM.GUILDRACE_READY)
            {
                checkingDateTime = System.DateTime.Now;

                if (fCheckSliderUpdateTime <= 0f)
                {
                    // The first frame only records the time, so the first timed refresh comes just
                    // over 60 seconds later. SetUp has already drawn the gauge once by then.
                    fCheckSliderUpdateTime = Time.time;
                }
                else
                {
                    float diff = Time.time - fCheckSliderUpdateTime;
                    if (diff > 60f)
                    {
                        Set_Slider_Value();
                        fCheckSliderUpdateTime = Time.time;
                    }
                }
            }
        }

        void Set_Slider_Value()
        {
            // Today's date is formatted with a fixed time and parsed back, which gives today at
            // 00:00:05 and, on the next line, today at 23:00:00 in local time.
            System.DateTime CheckingHour = System.DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-dd 00:00:05"));
            System.DateTime CheckingHourMax = System.DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));

            TimeSpan curProgress = System.DateTime.Now - CheckingHour;
            // The window is 82,795 seconds long. Example at 12:00:05: progress is 43,200 s, so the
            // gauge is 1 − 43200/82795 ≈ 0.478. The remaining time is 10:59:55, shown as hours 10
            // and minutes 59, each followed by its unit message.
            TimeSpan CheckingTimeSpan = CheckingHourMax - CheckingHour;
            float curTimeGuage = (float)(1.0f - ((float)(curProgress.TotalSeconds / CheckingTimeSpan.TotalSeconds)));
            // From 23:00:00 onward the gauge drops to 0 or below, and the else branch sets a tiny
            // 0.001 value with a fixed message. Before 00:00:05 progress is negative and the gauge
            // exceeds 1, which the Slider clamps to its maximum.
            if (curTimeGuage > 0)
            {
                remain_Time_Slider.value = curTimeGuage;

                TimeSpan remainTimeSpan = CheckingHourMax - System.DateTime.Now;
                StringBuilder sbuila = new StringBuilder();
                sbuila.Append(remainTimeSpan.Hours.ToString());
                sbuila.Append(TableManager.Inst.GetTxtMessage(20308));
                sbuila.Append(" ");
                sbuila.Append(remainTimeSpan.Minutes.ToString());
                sbuila.Append(TableManager.Inst.GetTxtMessage(20309));
                sbuila.Append(" ");
                sbuila.Append(TableManager.Inst.GetTxtMessage(25023));
                remain_Time_Indicate_Text.text = sbuila.ToString();
            }
            else
            {
                remain_Time_Slider.value = 0.001f;
                remain_Time_Indicate_Text.text = TableManager.Inst.GetTxtMessage(25071);
            }
        }

        /// <summary>
        /// Re-enables paging. Hide and the entire and member tab handlers call it, so a pending or
        /// stalled page load does not carry over.
        /// </summary>
        void Release_Add_Status()
        {
            bAddListStatus = false;
        }
        
        /// <summary>
        /// Acts only in the ready form, and only when the tab actually changes. The list is cleared
        /// so the request's cursor starts at LastIndex 0.
        /// </summary>
        void OnTab_FirstTab_Select(bool bSelect)
        {
            if (bSelect == false)
                return;

            GUILDRACE_READY_UIFORM eGuildRaceUIForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM;
            if (eGuildRaceUIForm == GUILDRACE_READY_UIFORM.GUILDRACE_READY)
            {
                if (DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE == GUILDRACE_TOPTOGGLE.ENTIRE_GUILDRANK)
                    return;

                // The toggle must be set before sending, because SendPkt_GuildRaceGuildRankLoad
                // derives IsPrevGuildRanking from it.
                DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE = GUILDRACE_TOPTOGGLE.ENTIRE_GUILDRANK;
                DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK.Clear();
                SendPkt_GuildRaceGuildRankLoad();
                // Clearing the flag after sending makes the reply take the full-rebuild path in
                // Init_GuildRace_Data instead of the append path.
                Release_Add_Status();
            }
        }

        /// <summary>
        /// Returns early only in the ready form with the member tab already selected. In the other
        /// form it always sends, and a successful reply switches the form to ready.
        /// </summary>
        void OnTab_SecondTab_Select(bool bSelect)
        {
            if (bSelect == false)
                return;

            GUILDRACE_READY_UIFORM eGuildRaceUIForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM;
            GUILDRACE_TOPTOGGLE eGuildRaceToggleForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE;
            if (eGuildRaceUIForm == GUILDRACE_READY_UIFORM.GUILDRACE_READY && eGuildRaceToggleForm == GUILDRACE_TOPTOGGLE.GUILDMEMBER)
                return;

            DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE = GUILDRACE_TOPTOGGLE.GUILDMEMBER;
            SendPkt_GuildRaceGuildMemberRankLoad();
            Release_Add_Status();
        }

        /// <summary>
        /// Like the first tab, but it never pages. After the toggle is set, the request is sent
        /// with IsPrevGuildRanking true.
        /// </summary>
        void OnTab_ThirdTab_Select(bool bSelect)
        {
            if (bSelect == false)
                return;

            GUILDRACE_READY_UIFORM eGuildRaceUIForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM;
            GUILDRACE_TOPTOGGLE eGuildRaceToggleForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE;
            if (eGuildRaceUIForm == GUILDRACE_READY_UIFORM.GUILDRACE_READY && eGuildRaceToggleForm == GUILDRACE_TOPTOGGLE.LASTSEASON_GUILDRANK)
                return;

            // Setting the toggle before sending makes the packet ask for the previous ranking.
            DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE = GUILDRACE_TOPTOGGLE.LASTSEASON_GUILDRANK;
            SendPkt_GuildRaceGuildRankLoad();
        }

        void OnClick_Left_Help_Button()
        {
            UIManager.Inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 5700, true);
        }

        void OnClick_Right_Help_Button()
        {
            UIManager.Inst.CanvasLobby.OpenPopupEx(eUIPopupType.GuildRaceReward);
        }

        /// <summary>
        /// Ignored while a packet awaits its reply. The lobby main panel sends the actual guild
        /// request.
        /// </summary>
        void OnClick_Goto_GuildMain_Panel()
        {
            if (NetworkManager.Inst.IsSendingPacket == true)
                return;

            UIManager.Inst.CanvasLobby.PanelLobbyMain.SendPkt_GuildRequest();
        }

        void OnClick_Request_GuildRace_Reward()
        {
            if (NetworkManager.Inst.IsSendingPacket == true)
                return;

            SendPkt_GuildRaceRewardReceive();
        }

        /// <summary>
        /// Skill storage loads first, then item storage. Only after both finish is the stage for
        /// the selected castellan's StageIndex looked up. If no stage row exists, nothing opens.
        /// </summary>
        void OnClick_Request_GuildRace_Ready()
        {
            DataManager.Inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage, delegate ()
            {
                DataManager.Inst.StartPacketDataLoad(ePacketDataLoad.ItemStorage, delegate ()
                {
                    int curSelect = DataManager.Inst.GUILD_RACE_INFO.SELECT_CASTELLAN_DATA.StageIndex;
                    StageInfoData StageData = TableManager.Inst.STAGE_INFO.GetStageInfoData(curSelect);
                    if (StageData != null)
                    {
                        UIManager.Inst.CanvasLobby.OpenPanelEx(eUIPanelType.StageStart, StageData);
                    }
                });
            });
        }

        /// <summary>
        /// While another packet awaits its reply the request is dropped without notice. Callers
        /// such as the tab handlers still go on to update their own state.
        /// </summary>
        public void SendPkt_GuildRaceGuildMemberRankLoad()
        {
            if (NetworkManager.Inst.IsSendingPacket == true)
                return;

            PKTGuildRaceGuildMemberRankLoad pktMemberRankLoad = new PKTGuildRaceGuildMemberRankLoad();
            pktMemberRankLoad.AccountSN = DataManager.Inst.AccountSN;
            pktMemberRankLoad.AuthKey = DataManager.Inst.AuthKey;
            NetworkManager.Inst.SendPacket(pktMemberRankLoad, RecvPkt_GuildRaceGuildMemberRankLoad);
        }

        public void RecvPkt_GuildRaceGuildMemberRankLoad(IPacket pkt_)
        {
            PKTGuildRaceGuildMemberRankLoadResult memberRankLoadPkt = (PKTGuildRaceGuildMemberRankLoadResult)pkt_;

            switch (memberRankLoadPkt.ResultCode)
            {
                case PKTGuildRaceGuildMemberRankLoadResult.eResultCode.SUCCEED:
                    {
                        // Replaces the member list wholesale and forces the form to ready and the
                        // tab to members. The sort runs before SetUp, so rows bind in sorted
                        // order.
                        DataManager.Inst.GUILD_RACE_INFO.MYGUILD_GUILDRACE_RANK = memberRankLoadPkt.GuildMemberSummaryDataList;
                        DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_POWER = memberRankLoadPkt.StagePowerData;
                        DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM = GUILDRACE_READY_UIFORM.GUILDRACE_READY;
                        DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE = GUILDRACE_TOPTOGGLE.GUILDMEMBER;
                        DataManager.Inst.GuildRaceGuildMemberScoreSort();
                        Refresh();
                        SetUp(true);
                    }
                    break;
                 
                // Both failure codes take the same path: clear guild data, return to the lobby
                // main panel, show the result popup, then apply the guild serial number carried in
                // the reply.
                case PKTGuildRaceGuildMemberRankLoadResult.eResultCode.CANNOT_FIND_GUILD_DISTRIBUTION_DATA:
                case PKTGuildRaceGuildMemberRankLoadResult.eResultCode.NOT_GUILD_MEMBER:
#region 길드번호생성실패, 길드멤버아님.
                    DataManager.Inst.GuildDataClear(false);
                    UIManager.Inst.CanvasLobby.MoveToLobbyMain();

                    UIManager.Inst.CanvasLobby.ShowOneButtonPopup<PKTGuildRaceGuildMemberRankLoadResult.eResultCode>(memberRankLoadPkt, memberRankLoadPkt.ResultCode);

                    DataManager.Inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(memberRankLoadPkt.Guild_SN);
#endregion
                    break;

                default:
                    UIManager.Inst.CanvasLobby.ShowOneButtonPopup<PKTGuildRaceGuildMemberRankLoadResult.eResultCode>(memberRankLoadPkt, memberRankLoadPkt.ResultCode);
                    break;
            }
        }

        /// <summary>
        /// Builds a rank request. For the entire-ranking tab in the ready form the request carries
        /// a paging cursor; otherwise it asks for the previous ranking and leaves the cursor fields
        /// unset.
        /// </summary>
        public void SendPkt_GuildRaceGuildRankLoad()
        {
            if (NetworkManager.Inst.IsSendingPacket == true)
                return;

            PKTGuildRaceGuildRankLoad pktGuildRankLoad = new PKTGuildRaceGuildRankLoad();
            pktGuildRankLoad.AccountSN = DataManager.Inst.AccountSN;
            pktGuildRankLoad.AuthKey = DataManager.Inst.AuthKey;
            pktGuildRankLoad.StageIndex = DataManager.Inst.GUILD_RACE_INFO.SELECT_CASTELLAN_DATA.StageIndex;
            GUILDRACE_READY_UIFORM eGuildRaceUIForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM;
            GUILDRACE_TOPTOGGLE eGuildRaceToggleForm = DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE;
            if (eGuildRaceUIForm == GUILDRACE_READY_UIFORM.GUILDRACE_READY)
            {
                if (eGuildRaceToggleForm == GUILDRACE_TOPTOGGLE.ENTIRE_GUILDRANK)
                {
                    pktGuildRankLoad.IsPrevGuildRanking = false;
                    // Cursor example: 70 rows loaded, and the last row has Rank 70 and Score 1200.
                    // The request then sends LastIndex 70, LastRanking 70 and LastScore 1200. An
                    // empty list sends zeros.
                    pktGuildRankLoad.LastIndex = DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK.Count;
                    int count = DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK.Count;
                    if (count > 0)
                    {
                        int lastArrayCount = (DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK.Count - 1);
                        Packet.Data.GuildSummaryData lastData = DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK[lastArrayCount];
                        pktGuildRankLoad.LastRanking = lastData.Rank;
                        pktGuildRankLoad.LastScore = lastData.Score;
                    }
                    else
                    {
                        pktGuildRankLoad.LastRanking = 0;
                        pktGuildRankLoad.LastScore = 0;
                    }
                }
                else
                {
                    pktGuildRankLoad.IsPrevGuildRanking = true;
                }
            }
            else
            {
                pktGuildRankLoad.IsPrevGuildRanking = true;
            }

            NetworkManager.Inst.SendPacket(pktGuildRankLoad, RecvPkt_GuildRaceGuildRankLoad);
        }

        /// <summary>
        /// Handles both rank requests. Previous-ranking data replaces the last-season list
        /// directly. A current-ranking page goes to the backup list, and SetUp(true) merges it
        /// through SetGuildRaceArrayInfo. Both cases force the ready form.
        /// </summary>
        public void RecvPkt_GuildRaceGuildRankLoad(IPacket pkt_)
        {
            PKTGuildRaceGuildRankLoadResult guildRankLoadPkt = (PKTGuildRaceGuildRankLoadResult)pkt_;
            switch (guildRankLoadPkt.ResultCode)
            {
                case PKTGuildRaceGuildRankLoadResult.eResultCode.SUCCEED:
                    {
                        DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_POWER = guildRankLoadPkt.StagePowerData;

                        // The branch follows the reply's own IsPrevGuildRanking flag, not the tab
                        // selected now, so the data lands in the list that matches what was asked
                        // for.
                        if (guildRankLoadPkt.IsPrevGuildRanking == true)
                        {
                            // 이전 랭킹에 대한 데이터.
                            DataManager.Inst.GUILD_RACE_INFO.LASTSEASON_GUILDRACE_RANK = guildRankLoadPkt.GuildSummaryDataList;
                            DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM = GUILDRACE_READY_UIFORM.GUILDRACE_READY;
                            DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE = GUILDRACE_TOPTOGGLE.LASTSEASON_GUILDRANK;
                        }
                        else
                        {
                            // 리스트 백업 데이터에 넣어준다.
                            DataManager.Inst.GUILD_RACE_INFO.ENTIRE_GUILDRACE_RANK_BACKUP = guildRankLoadPkt.GuildSummaryDataList;
                            // Setting the tab to entire ranking keeps the merge in
                            // SetGuildRaceArrayInfo and the append check in Init_GuildRace_Data on
                            // the entire-ranking path.
                            DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_UIFORM = GUILDRACE_READY_UIFORM.GUILDRACE_READY;
                            DataManager.Inst.GUILD_RACE_INFO.GUILDRACE_TOGGLE = GUILDRACE_TOPTOGGLE.ENTIRE_GUILDRANK;
                        }

                        Refresh();
                        SetUp(true);
                    }
                    break;

                // Same recovery as the member reply: clear guild data, go to lobby main, show the
                // popup, then apply the guild serial number from the reply.
                case PKTGuildRaceGuildRankLoadResult.eResultCode.CANNOT_FIND_GUILD_DISTRIBUTION_DATA:
#region 길드번호생성실패.
                    DataManager.Inst.GuildDataClear(false);
                    UIManager.Inst.CanvasLobby.MoveToLobbyMain();

                    UIManager.Inst.CanvasLobby.ShowOneButtonPopup<PKTGuildRaceGuildRankLoadResult.eResultCode>(guildRankLoadPkt, guildRankLoadPkt.ResultCode);

                    DataManager.Inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(guildRankLoadPkt.Guild_SN);
#endregion
                    break;

                default:
                    UIManager.Inst.CanvasLobby.ShowOneButtonPopup<PKTGuildRaceGuildRankLoadResult.eResultCode>(guildRankLoadPkt, guildRankLoadPkt.ResultCode);
                    break;
            }
        }

        /// <summary>
        /// Guarded like the other requests; a click while a packet is awaiting its reply does
        /// nothing.
        /// </summary>
        public void SendPkt_GuildRaceRewardReceive()
        {
            if (NetworkManager.Inst.IsSendingPacket == true)
                return;

            PKTGuildRaceRewardReceive pktGuildRaceReward = new PKTGuildRaceRewardReceive();
            pktGuildRaceReward.AccountSN = DataManager.Inst.AccountSN;
            pktGuildRaceReward.AuthKey = DataManager.Inst.AuthKey;

            NetworkManager.Inst.SendPacket(pktGuildRaceReward, RecvPkt_GuildRaceRewardReceive);
        }

        /// <summary>
        /// On success, stores the mail list and the claim time, clears the reward marks, then plays
        /// the reward animation. Failure codes show a popup, and NOT_GUILD_MEMBER also clears guild
        /// data.
        /// </summary>
        public void RecvPkt_GuildRaceRewardReceive(IPacket pkt)
        {
            PKTGuildRaceRewardReceiveResult pktGuildRaceRewardResult = (PKTGuildRaceRewardReceiveResult)pkt;
            switch (pktGuildRaceRewardResult.ResultCode)
            {
                case PKTGuildRaceRewardReceiveResult.eResultCode.SUCCEED:
                    {
                        DataManager.Inst.InitMailDataList(true, pktGuildRaceRewardResult.MailDataList, true);
                        DataManager.Inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildRaceReward(pktGuildRaceRewardResult.RecieveDateTime);

                        guildRace_Reward_NewMark.Hide();
                        DataManager.Inst.SetNewMark_Guild(eNewMark_Guild.GuildRaceReward, false);

                        // The siege PvP mark is cleared only when the play-count guild mark is
                        // also off, so either pending reason keeps it lit.
                        if (DataManager.Inst.GetNewMark_Guild(eNewMark_Guild.GuildRacePlayCount) == false)
                        {
                            DataManager.Inst.SetNewMark_PvP(ePvPMain.Siege, false);
                        }
                        // The popup and the summary rebuild happen inside the coroutine, after the
                        // animation finishes.
                        StartCoroutine(Show_GuildRace_Reward(pktGuildRaceRewardResult.TxtGuildRaceRewardIndex));
                        break;
                    }
                case PKTGuildRaceRewardReceiveResult.eResultCode.NOT_GUILD_MEMBER:
                    #region 길드멤버아님.
                    DataManager.Inst.GuildDataClear(false);
                    UIManager.Inst.CanvasLobby.ShowOneButtonPopup<PKTGuildRaceRewardReceiveResult.eResultCode>(pktGuildRaceRewardResult, pktGuildRaceRewardResult.ResultCode);
                    #endregion
                    break;
                default:
                    UIManager.Inst.CanvasLobby.ShowOneButtonPopup<PKTGuildRaceRewardReceiveResult.eResultCode>(pktGuildRaceRewardResult, pktGuildRaceRewardResult.ResultCode);
                    break;
            }
        }

        /// <summary>
        /// Shows the reward box with the icon from yesterday's grade, waits for the length of the
        /// animation clip, then opens the result popup with the reward text index and hides the
        /// box. If the grade row is missing, the box keeps its previous sprite.
        /// </summary>
        IEnumerator Show_GuildRace_Reward(int TxtIndex)
        {
            int GuildRaceIndex = 0;

            GuildRaceInfoData RewardInfo = TableManager.Inst.GUILD_RACE_INFO.Get_GuildRaceInfo_ByRank(DataManager.Inst.GUILD_RACE_INFO.MYGUILDREACEINFO.YesterdayGuildRaceGrade);

            if (RewardInfo != null)
            {
                rewardAniBox_Img.sprite = AssetManager.Inst.LoadIcon_Reward(RewardInfo.Reward_Icon_Name);
                GuildRaceIndex = RewardInfo.GuildRaceIndex;
            }
            rewardAniGameObj.gameObject.Show();

            SoundManager.Inst.PlaySFX(1118);
            // The wait length comes from the animation clip on the reward object, so the popup
            // opens only after the box animation has run.
            yield return new WaitForSeconds(rewardAniGameObj.animation.clip.length);

            // Set_GuildRaceDetail_UI runs again after the claim, so the reward button state is
            // recomputed from the account data updated in RecvPkt_GuildRaceRewardReceive.
            UIManager.Inst.CanvasLobby.OpenPopupEx(eUIPopupType.PvpRewardResult, eUIPanelType.GuildRaceDetail, TxtIndex);
            Set_GuildRaceDetail_UI();
            rewardAniGameObj.gameObject.Hide();
        }
    }
}
