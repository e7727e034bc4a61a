/*
 * Shows one guild-race reward row. SetUp stores a GuildRaceInfoData, and Refresh uses its
 * GuildRaceIndex to fetch the text row from the reward info table, then fills the item name, icon,
 * needed-score text and button label. Clicking the list button points the lobby's guild race
 * reward popup at this index, switches it to detail mode and refreshes it.
 */
using UnityEngine.UI;

namespace DORTATIA
{
    //@ UIEntry_GuildRaceRewardInfo
    public class UIEntry_GuildRaceRewardInfo : UIControl
    {
        private Image		        siegeReward_RewardIcon_Image;
        private Text		        siegeReward_ItemName_Text;
        private Text		        siegeReward_GuildPoint_Text;
        private Button		        siegeReward_Reward_Button;
        private Text    	        siegeReward_TextList_Text;

        GuildRaceInfoData           guildRaceInfo;

        protected override void Awake()
        {
            base.Awake();

            siegeReward_RewardIcon_Image = Find("Image_RewardIcon").GetComponent<Image>();
            siegeReward_ItemName_Text = Find("Text_ItemName").GetComponent<Text>();
            siegeReward_GuildPoint_Text = Find("Text_GuildPoint").GetComponent<Text>();

            siegeReward_Reward_Button = Find("Button_List").GetComponent<Button>();
            siegeReward_TextList_Text = Find("Button_List/Text_List").GetComponent<Text>();
            siegeReward_Reward_Button.onClick.AddListener(OnClick_Reward_List);
        }

        public void SetUp(GuildRaceInfoData Info)
        {
            guildRaceInfo = Info;
            Refresh();
        }

        private void Refresh()
        {
            // Refresh stops on a null info or a missing table row and leaves the previous texts
            // and icon as they were.
            if(guildRaceInfo == null)
            {
                return;
            }
            Txt_GuildRaceRank_RewardInfo_Data Data = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_GUILDRACERANK_REWARDINFO.Get_Txt_GuildRaceRank_RewardInfo_Data(guildRaceInfo.GuildRaceIndex);

            if(Data == null)
            {
                return;
            }

            siegeReward_ItemName_Text.text = Data.Reward_Txt;
            // The icon name comes from the info object, while the texts come from the table row.
            siegeReward_RewardIcon_Image.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(guildRaceInfo.Reward_Icon_Name);
            siegeReward_GuildPoint_Text.text = Data.NeedScore_Txt;
            siegeReward_TextList_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25028);
        }

        private void OnClick_Reward_List()
        {
            // Index and mode are both set before Refresh_Mode_Change, so the popup's refresh sees
            // the new values.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupGuildRaceReward.Set_Upper_Reward_Index(guildRaceInfo.GuildRaceIndex);
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupGuildRaceReward.Set_PopUp_Mode(GUILDRACE_REWARD_POPUP_MODE.DETAIL_REWARD_DISPLAY);
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupGuildRaceReward.Refresh_Mode_Change();
        }
    }
}
