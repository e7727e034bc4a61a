/*
 * Popup listing guild race rewards in two modes. The upper mode lists every guild race info entry,
 * and the detail mode lists the detail entries that belong to one chosen rank reward. Callers pick
 * the mode and rank reward index with the setters, then Show or Refresh_Mode_Change rebuilds the
 * scroll, the title and the button text. The confirm button closes the popup from upper mode and
 * returns from detail mode to upper mode. Load preloads both entry prefabs that Refresh later asks
 * the asset manager for.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace DORTATIA
{
	public class UIPopup_GuildRaceReward : UIControl
	{
		/// <summary>
		/// Replaced in Awake by the table manager's full data; the empty initial dictionaries only
		/// cover the time before Awake.
		/// </summary>
		Dictionary<int, GuildRaceInfoData> guildRaceInfoTable = new Dictionary<int, GuildRaceInfoData>();
		Dictionary<int, Txt_GuildRaceRank_RewardInfo_Data> guildRaceRank_RewardData_Table = new Dictionary<int, Txt_GuildRaceRank_RewardInfo_Data>();
		Dictionary<int, Txt_GuildRaceRewardDetail_Data> guildRace_RewardDetail_Table = new Dictionary<int, Txt_GuildRaceRewardDetail_Data>();
		Text guildReward_Title_Text = null;
		Button guildReward_Request_Button = null;
		Text guildReward_Rquest_Button_Text = null;
		VerticalReuseScroll reuseScroll;
		GUILDRACE_REWARD_POPUP_MODE popUP_Mode = GUILDRACE_REWARD_POPUP_MODE.UPPER_REWARD_DISPLAY;
		/// <summary>
		/// Rank reward index used in detail mode both to look up the title data and to filter
		/// detail entries.
		/// </summary>
		int select_UpperRewardIndex = 0;
		protected override void Awake()
		{
			base.Awake();
			guildReward_Title_Text = Find("Panel_Popup/Text_Title").GetComponent<Text>();
			guildReward_Request_Button = Find("Panel_Popup/Button_Confirm").GetComponent<Button>();
			guildReward_Rquest_Button_Text = Find("Panel_Popup/Button_Confirm/Text").GetComponent<Text>();
			guildReward_Request_Button.onClick.AddListener(OnClick_Main_Button);
			reuseScroll = Find("Panel_Popup/Mask").GetComponent<VerticalReuseScroll>();
			popUP_Mode = GUILDRACE_REWARD_POPUP_MODE.UPPER_REWARD_DISPLAY;

			guildRaceInfoTable = MonoSingleton<TableManager, DontDestroyable>.inst.GUILD_RACE_INFO.GetAllData();
			guildRaceRank_RewardData_Table = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_GUILDRACERANK_REWARDINFO.GetAllData();
			guildRace_RewardDetail_Table = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_GUILDRACEREWARD_DETAIL.GetAllData();
		}

		public override IEnumerator Load(params object[] args_)
		{
			// The two prefabs load one after the other, since each yield waits for its coroutine
			// to finish.
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildRaceRewardInfo>(null));
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_GuildRaceRewardList>(null));
		}

		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();
			// Refresh runs on every Show, so a mode and index set before showing take effect.
			Refresh();
		}

		public override void Hide()
		{
			base.Hide();
		}

		public void Set_Upper_Reward_Index(int Index)
		{
			select_UpperRewardIndex = Index;
		}

		public void Set_PopUp_Mode(GUILDRACE_REWARD_POPUP_MODE Mode)
		{
			popUP_Mode = Mode;
		}

		public void Refresh_Mode_Change()
		{
			Refresh();
		}

		void Refresh()
		{
			int count = 0;
			if (popUP_Mode == GUILDRACE_REWARD_POPUP_MODE.UPPER_REWARD_DISPLAY)
			{
				guildReward_Title_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25020);
				count = guildRaceInfoTable.Count;

				UIEntry_GuildRaceRewardInfo entry = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_GuildRaceRewardInfo>();
				reuseScroll.SetUp(entry.GameObject, count, (rect_, index_) =>
				{
					// Scroll indices start at 0 but the info table is keyed from 1, so row 0 shows
					// key 1; the table must hold keys 1 through its Count.
					int changedIndex = index_ + 1;
					rect_.GetComponent<UIEntry_GuildRaceRewardInfo>().SetUp(guildRaceInfoTable[changedIndex]);
				});

				guildReward_Rquest_Button_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20655);
			}
			else
			{
				Txt_GuildRaceRank_RewardInfo_Data uppderRewardData = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_GUILDRACERANK_REWARDINFO.Get_Txt_GuildRaceRank_RewardInfo_Data(select_UpperRewardIndex);

				// An unknown rank reward index leaves the popup's title, list and button text as
				// they were.
				if (uppderRewardData == null)
					return;

				guildReward_Title_Text.text = uppderRewardData.Reward_Txt + " " + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25027);

				// Matching details are re-keyed densely from 0 in table enumeration order, so
				// scroll index n maps straight to the n-th match.
				Dictionary<int, Txt_GuildRaceRewardDetail_Data> TempDetailListInfo = new Dictionary<int, Txt_GuildRaceRewardDetail_Data>();
				int index = 0;
				foreach (KeyValuePair<int, Txt_GuildRaceRewardDetail_Data> FindData in guildRace_RewardDetail_Table)
				{
					if ((FindData.Value != null) && (FindData.Value.RankReward_Index == select_UpperRewardIndex))
					{
						TempDetailListInfo.Add(index, FindData.Value);
						index++;
					}
				}

				count = TempDetailListInfo.Count;

				UIEntry_GuildRaceRewardList entry = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_GuildRaceRewardList>();
				reuseScroll.SetUp(entry.GameObject, count, (rect_, index_) =>
				{
					rect_.GetComponent<UIEntry_GuildRaceRewardList>().SetUp(TempDetailListInfo[index_]);
				});

				guildReward_Rquest_Button_Text.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25020);

			}
		}

		void OnClick_Main_Button()
		{
			// In upper mode the button closes the popup; in detail mode it switches back and
			// rebuilds the upper list in place.
			if (popUP_Mode == GUILDRACE_REWARD_POPUP_MODE.UPPER_REWARD_DISPLAY)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
			}
			else
			{
				Set_PopUp_Mode(GUILDRACE_REWARD_POPUP_MODE.UPPER_REWARD_DISPLAY);
				Refresh();
			}
		}
	}
}
