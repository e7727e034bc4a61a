/*
 * Shows a reward confirmation popup for either a guild race reward or a guild match-up reward.
 * Init clears the widgets, reads the panel type from args_[0] and, depending on that type, reads
 * further arguments before calling Refresh. Refresh looks up table rows for that type and fills
 * the title, icon, reward text and confirm label. When a lookup fails, the affected widgets keep
 * their cleared state. The confirm button only closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPopup_PvpRewardResult : UIControl
	{        
        private Text title_Text;
        private Text reward_Txt_Text;
        private Text reward_Body_Txt_Text;
        private Image reward_Icon_Image;
        private Button reward_Confirm_Button;
        private Text reward_ConfirmBtn_Text;

        int txt_Table_Index = 0;
        int stateValue = 0;
        int mailIndex = 0;




        /// <summary>
        /// Chosen by Init, and decides which branch Refresh takes. The SetUp overloads refresh
        /// using the value from the last Init.
        /// </summary>
        eUIPanelType panelType = eUIPanelType.None;        

        protected override void Awake()
        {
            base.Awake();

            title_Text = Find("Panel_Popup/Text_Title").GetComponent<Text>();
            reward_Txt_Text = Find("Panel_Popup/Text_Reward").GetComponent<Text>();
            reward_Body_Txt_Text = Find("Panel_Popup/Text_Body").GetComponent<Text>();
            reward_Icon_Image = Find("Panel_Popup/Image_Reward").GetComponent<Image>();

            reward_Confirm_Button = Find("Panel_Popup/Button_Confirm").GetComponent<Button>();
            reward_Confirm_Button.onClick.AddListener(OnClick_Btn_Confirm);
            reward_ConfirmBtn_Text = Find("Panel_Popup/Button_Confirm/Text").GetComponent<Text>();
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            Clear();

            // For GuildRaceDetail, args_ is the type followed by a text table index. For
            // GuildMatchUp it is the type, the mail index and then the state value. Any other type
            // is only cleared, so the popup shows empty texts and no icon.
            panelType = (eUIPanelType)(int)args_[0];

            switch(panelType)
            {
                case eUIPanelType.GuildRaceDetail:
                    txt_Table_Index = (int)args_[1];
                    Refresh();
                    break;

                case eUIPanelType.GuildMatchUp:
                    mailIndex = (int)args_[1];
                    stateValue = (int)args_[2];
                    Refresh();
                    break;
            }
            
        }

        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();            
        }

        public void SetUp(eUIPanelType PanelType, int Index)
        {
            txt_Table_Index = Index;            
            Refresh();
        }

        public void SetUp(string BgIconName, string RewardString)
        {            
            Refresh();
        }

        void Clear()
        {
            // The confirm button label is not cleared. It keeps its previous text unless a Refresh
            // branch sets it.
            title_Text.text = string.Empty;
            reward_Txt_Text.text = string.Empty;
            reward_Body_Txt_Text.text = string.Empty;
            reward_Icon_Image.gameObject.SetActive(false);
        }

        void Refresh()
        {
            switch(panelType)
            {
                case eUIPanelType.GuildRaceDetail:
                    Txt_GuildRaceRewardInfo textinfo = MonoSingleton<TableManager>.inst.TXT_GUILD_RACE_REWARD.GetGuildRaceRewardInfo(txt_Table_Index);

                    // If there is no text row for the index, nothing is set and the popup keeps
                    // the cleared state.
                    if(textinfo != null)
                    {
                        // 길드전 랜킹 데이터
                        GuildRaceInfoData guildraceinfo = MonoSingleton<TableManager>.inst.GUILD_RACE_INFO.Get_GuildRaceInfo_ByRank(MonoSingleton<DataManager>.inst.GUILD_RACE_INFO.MYGUILDREACEINFO.YesterdayGuildRaceGrade);

                        // The title is set only if both the rank lookup from yesterday's guild
                        // race grade and its text row are found. Otherwise the title stays empty
                        // while the icon and reward text are still shown.
                        if(guildraceinfo != null)
                        {
                            // 길드전 텍스트 데이터
                            Txt_GuildRaceRank_RewardInfo_Data GRtxtdata = MonoSingleton<TableManager>.inst.TXT_GUILDRACERANK_REWARDINFO.Get_Txt_GuildRaceRank_RewardInfo_Data(guildraceinfo.GuildRaceIndex);

                            if (GRtxtdata != null)
                            {
                                title_Text.text = GRtxtdata.Reward_Txt;
                            }                                
                        }                            
                        
                        sImageData image = MonoSingleton<AssetManager>.inst.FindImage_RewardConfirmIcon(textinfo.Reward_Icon);

                        reward_Icon_Image.SetSource(image);
                        reward_Icon_Image.gameObject.SetActive(true);

                        // The text table message is appended directly after the reward text.
                        reward_Txt_Text.text = textinfo.Reward_Txt + MonoSingleton<TableManager>.inst.GetTxtMessage(25066);                        
                        reward_ConfirmBtn_Text.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12069);
                    }    
                    break;

                case eUIPanelType.GuildMatchUp:                    
                    // 받을 길드전 보상에 대해 받은후 처리와 데이터가 끊어지기 때문에 데이터를 우선 찾음
                    GuildMatchUp_D_RewardInfo GuildMatchUpRewardinfo = null;
                    List<GuildMatchUp_D_RewardInfo> rewardlist =   MonoSingleton<TableManager>.inst.GUILDMATCHUP_D_REWARD.Get_GuildMatchUp_D_RewardInfo(stateValue);

                    foreach(GuildMatchUp_D_RewardInfo item in rewardlist)
                    {
                        // There is no break here, so if several rows share the mail index the last
                        // one is used.
                        if(item.Mail_Index == mailIndex)
                        {
                            GuildMatchUpRewardinfo = item;
                        }
                    }

                    // With no matching row, or no text row for it, the popup keeps the cleared
                    // state.
                    if(GuildMatchUpRewardinfo != null)
                    {
                        Txt_GuildMatchUp_D_RewardInfo GuildMatchTxtData = MonoSingleton<TableManager>.inst.TXT_GUILDMATCHUP_D_REWARD.Get_Txt_GuildMatchUp_D_RewardInfo(GuildMatchUpRewardinfo.Txt_GuildMatchUp_D_Reward_Index);
                        if(GuildMatchTxtData != null)
                        {
                            title_Text.text = GuildMatchTxtData.RewardBox_Txt;
                            sImageData image = MonoSingleton<AssetManager>.inst.FindImage_RewardConfirmIcon(GuildMatchTxtData.Reward_Icon);
                            reward_Icon_Image.SetSource(image);
                            reward_Icon_Image.gameObject.SetActive(true);

                            reward_Txt_Text.text = GuildMatchTxtData.Reward_Txt + MonoSingleton<TableManager>.inst.GetTxtMessage(25066);
                            reward_ConfirmBtn_Text.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12069);
                        }
                    }
                    break;
            }           
        }

        void OnClick_Btn_Confirm()
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
        }
    }
}
