/*
 * Shows the player's guild and the opponent guild side by side, with a scrolling list of match-up
 * entries under them. Awake caches the widgets of both guild groups and hides them. Load loads the
 * entry asset that SetUp later fetches with GetEntry. Init takes the member-list result packet as
 * its first argument; only when that cast succeeds does it fill both groups and build the list.
 * Names and emblems come from DataManager's my-info record, while member counts and honor come
 * from the packet. Final reopens the history popup once if the history-visit flag is set.
 */
using Packet;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPanel_GuildMatchUpSelect : UIPanel
    {
        /// <summary>
        /// Values index _arrUIGuildInfo: WeGuild is 0 and Opponent is 1, so Max equals the array
        /// length of 2.
        /// </summary>
        private enum eGuildTarget
        {
            WeGuild,
            Opponent,
            Max,
        }

        /// <summary>
        /// Holds the widget references of one guild group. It is a struct, so Awake writes each
        /// field through the array element; a copy in a local variable would leave the array
        /// unchanged.
        /// </summary>
        private struct sUIGuildInfo
        {
            public Transform tmPanel;
            public Image imgEmblem;
            public Text txtName;
            public Text txtMemberCount;
            public Text txtHonor;
        }

        private VerticalReuseScroll reuseScroll;
        /// <summary>
        /// Element 0 is the player's guild (Group_1) and element 1 is the opponent (Group_2), in
        /// eGuildTarget order.
        /// </summary>
        private sUIGuildInfo[] _arrUIGuildInfo = new sUIGuildInfo[2];
        private PKTGuildMatchUpOpponentGuildMemberListResult _guildMatchUpSelectData;

        public UIPanel_GuildMatchUpSelect()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            for (int i = 0; i < _arrUIGuildInfo.Length; i++)
            {
                // i = 0 gives "Panel_List/Group_1" and i = 1 gives "Panel_List/Group_2".
                string path = "Panel_List/Group_" + (i + 1);
                _arrUIGuildInfo[i].tmPanel = Find(path);
                // Each group stays hidden until SetWeGuildInfo or SetOpponentGuildInfo fills it
                // and shows it.
                _arrUIGuildInfo[i].tmPanel.Hide();
                _arrUIGuildInfo[i].imgEmblem = _arrUIGuildInfo[i].tmPanel.Find<Image>("Image_GuildIcon");
                _arrUIGuildInfo[i].txtName = _arrUIGuildInfo[i].tmPanel.Find<Text>("Text_GuildName");
                _arrUIGuildInfo[i].txtMemberCount = _arrUIGuildInfo[i].tmPanel.Find<Text>("Text_MemberValue");
                _arrUIGuildInfo[i].txtHonor = _arrUIGuildInfo[i].tmPanel.Find<Text>("Text_GuildHonorValue");
            }
            Find<Button>("Panel_List/Button_History").AddEvent(OnClick_BtnHistory);
            Find<Button>("Panel_List/Button_PopupInfo").AddEvent(OnClick_HelpButton);
            this.reuseScroll = this.Find<VerticalReuseScroll>("Panel_List/Group_List");
        }

        public override IEnumerator Load(params object[] args_)
        {
            // SetUp fetches this entry's prefab through GetEntry, so the load must have finished
            // before the list is built.
            yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildMatchUpOpponent>());
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);
            // If args are empty or the first argument is not this packet type, nothing is filled
            // and both groups stay hidden.
            if (!args_.IsNullOrEmpty())
            {
                _guildMatchUpSelectData = (args_[0] as PKTGuildMatchUpOpponentGuildMemberListResult);
                if (_guildMatchUpSelectData != null)
                {
                    SetWeGuildInfo();
                    SetOpponentGuildInfo();
                    SetUp();
                }
            }
        }

        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
        }

        public override void Hide()
        {
            base.Hide();
        }

        public override void Final(params object[] args_)
        {
            // The flag is cleared before the popup opens, so the popup reopens only once per
            // visit.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.IsGuildMatchHistoryVisit)
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.IsGuildMatchHistoryVisit = false;
                MonoSingleton<UIManager, DontDestroyable>.inst.OpenPopup(eUIPopupType.GuildMatchUpHistory);
            }
            base.Final(args_);
        }

        private void SetWeGuildInfo()
        {
            sImageData imageGuildMark = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon(MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD.GuildEmblem);
            // The emblem changes only when both material and sprite were found; otherwise the
            // image keeps its previous look.
            if (null != imageGuildMark.Material && null != imageGuildMark.Sprite)
                _arrUIGuildInfo[(int)eGuildTarget.WeGuild].imgEmblem.SetSource(imageGuildMark);
            _arrUIGuildInfo[(int)eGuildTarget.WeGuild].txtName.text = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD.GuildName;
            // "N0" adds group separators and no decimals: 12 played of 1200 maximum gives "12 /
            // 1,200".
            _arrUIGuildInfo[(int)eGuildTarget.WeGuild].txtMemberCount.text = _guildMatchUpSelectData.MyGuildPlayMemberCount.ToString("N0") + " / " + _guildMatchUpSelectData.MaxMyGuildJoinCount.ToString("N0");
            _arrUIGuildInfo[(int)eGuildTarget.WeGuild].txtHonor.text = _guildMatchUpSelectData.MyGuildDailyHonor.ToStringMoney();
            _arrUIGuildInfo[(int)eGuildTarget.WeGuild].tmPanel.Show();
        }

        private void SetOpponentGuildInfo()
        {
            // Uses the opponent fields of the same my-info record that SetWeGuildInfo reads for
            // the player's guild.
            sImageData imageGuildMark = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon(MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD.OpponentEmblem);
            if (null != imageGuildMark.Material && null != imageGuildMark.Sprite)
                _arrUIGuildInfo[(int)eGuildTarget.Opponent].imgEmblem.SetSource(imageGuildMark);
            _arrUIGuildInfo[(int)eGuildTarget.Opponent].txtName.text = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD.OpponentGuildName;
            _arrUIGuildInfo[(int)eGuildTarget.Opponent].txtMemberCount.text = _guildMatchUpSelectData.OpponentGuildPlayMemberCount.ToString("N0") + " / " + _guildMatchUpSelectData.MaxOpponentGuildJoinCount.ToString("N0");
            _arrUIGuildInfo[(int)eGuildTarget.Opponent].txtHonor.text = _guildMatchUpSelectData.OpponentGuildDailyHonor.ToStringMoney();
            _arrUIGuildInfo[(int)eGuildTarget.Opponent].tmPanel.Show();
        }

        private void SetUp()
        {
            var data = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_GuildMatchUpOpponent>();
            // The row count comes from GUILDMATCHUP_VSINFO and not from the packet. The row
            // callback indexes the same list, so the two stay in step.
            var count = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_VSINFO.Count;
            this.reuseScroll.SetUp(data.GameObject, count, (rect_, index_) =>
            {
                // Each row object handed to the callback gets its entry filled from the VSINFO
                // item at that row's index.
                rect_.GetComponent<UIEntry_GuildMatchUpOpponent>().SetUp(MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_VSINFO[index_]);
            });
            reuseScroll.ClearScrollBarValue();
        }

        private void OnClick_BtnHistory()
        {
            // The start flag is read from the GuildMatchUp panel, so the click does nothing unless
            // that panel exists.
            if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.GuildMatchUp))
            {
                bool isGuildMatchUpStart = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMatchUp.isGuildMatchUpStart;
                MonoSingleton<GameManager, DontDestroyable>.inst.ProcessGuildMatchUpHistory(isGuildMatchUpStart);
            }
        }

        private void OnClick_HelpButton()
        {
            // Opens the same help entry as the help button on the match-up start panel.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 5800, true);
        }
    }
}
