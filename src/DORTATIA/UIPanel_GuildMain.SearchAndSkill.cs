/*
 * Drives three parts of the guild main panel: the request and recommend tab, the guild search list
 * and the guild skill grid. Search and recommendation follow one path: a click handler returns
 * while NetworkManager is still sending, and search also checks the input. A SendPkt method then
 * builds a packet with the account SN and auth key. On SUCCEED its RecvPkt callback stores the
 * result in DataManager and rebinds a reuse scroll whose row callback indexes DataManager's lists.
 * The skill part caches a 10 by 4 grid of cells in Awake_Skill; SetUp_Skill then clears two
 * per-type dictionaries, fills them while walking the server skill data, and reads the max
 * dictionary to place level-up buttons.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Packet;
using Packet.Base;
using Packet.Data;

namespace DORTATIA
{

	#region Guild.Main
	public partial class UIPanel_GuildMain : UIPanel
	{
		#region Request.Fuctions
		/// <summary>
		/// Binds the list for one tab: Request rows read LIST_GUILD_REQUEST_DATA and Recommend rows
		/// read LIST_GUILD_LIST_DATA, both through the UIEntry_GuildRequest prefab; any other
		/// value, such as Max, does nothing. The count is read once here, while the callback
		/// indexes the list again each time a row is filled.
		/// </summary>
		private void SetUp_Request(eGuildRequest RequestType_)
		{
			UIEntry_GuildRequest Asset = MonoSingleton<AssetManager>.inst.GetEntry<UIEntry_GuildRequest>();
			if (RequestType_ == eGuildRequest.Request)
			{
				int count = MonoSingleton<DataManager>.inst.LIST_GUILD_REQUEST_DATA.Count;
				_RequestData.ReuseScroll.SetUp(Asset.GameObject, count, (rect_, index_) =>
				{
					cGuildRequestData GuildData = MonoSingleton<DataManager>.inst.LIST_GUILD_REQUEST_DATA[index_];
					rect_.GetComponent<UIEntry_GuildRequest>().SetUp(index_, eGuildRequest.Request, GuildData);
				});
			}
			else if (RequestType_ == eGuildRequest.Recommend)
			{
				int count = MonoSingleton<DataManager>.inst.LIST_GUILD_LIST_DATA.Count;
				_RecommendData.ReuseScroll.SetUp(Asset.GameObject, count, (rect_, index_) =>
				{
					cGuildListData GuildData = MonoSingleton<DataManager>.inst.LIST_GUILD_LIST_DATA[index_];
					rect_.GetComponent<UIEntry_GuildRequest>().SetUp(index_, eGuildRequest.Recommend, GuildData);
				});
			}
		}

		/// <summary>
		/// Rejects empty text and text equal to the player's own guild name, using string.Equals,
		/// which is ordinal and case-sensitive, so "abc" and "ABC" differ. Each rejection shows a
		/// one-button popup from the message table and returns false. GuildSearchCheck_Search
		/// applies the same rules to the search panel's input.
		/// </summary>
		private bool GuildSearchCheck_Request()
		{
			if (string.IsNullOrEmpty(_RecommendData.inputSearch.text))
			{
				MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20611));
				return false;
			}
			else if (string.Equals(_RecommendData.inputSearch.text, MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_NAME))
			{
				MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20813));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Each brief-info setter writes one widget of _GuildBriefInfo from the value passed in.
		/// </summary>
		private void SetGuildBriefInfoEmblem(int GuildEmblem_)
		{
			sImageData GuildIcon = MonoSingleton<AssetManager>.inst.FindImage_GuildMarkIcon(GuildEmblem_);
			_GuildBriefInfo.imgEmblem.SetSource(GuildIcon);
		}

		private void SetGuildBriefInfoLevel(int GuildLevel_)
		{
			_GuildBriefInfo.txtLevel.text = GuildLevel_.ToStringLevel();
		}

		private void SetGuildBriefInfoName(string GuildName_)
		{
			_GuildBriefInfo.txtName.text = GuildName_;
		}

		private void SetGuildBriefInfoMasterName(string GuildMasterName_)
		{
			_GuildBriefInfo.txtMasterName.text = GuildMasterName_;
		}

		private void SetGuildBriefInfoBuffLevel(int BuffLevel_)
		{
			_GuildBriefInfo.txtBuffLevel.text = BuffLevel_.ToString();
		}

		/// <summary>
		/// A null argument returns at once and leaves every slot showing what it showed before.
		/// </summary>
		private void SetGuildBriefInfoRepSkill(GuildSkillSlotData skillData_)
		{
			if (skillData_ == null)
			{
				return;
			}

			// The slot position doubles as the skill type: a learned slot is looked up by its
			// position as a string key, and an unlearned one by casting the same position to
			// eGuildSkill.
			for (int Counter = 0; Counter < _GuildBriefInfo.arrRepSkill.Length; Counter++)
			{
				// Keys are decimal strings, so slot position 2 looks for key "2".
				if (skillData_.Slot.ContainsKey(Counter.ToString()))
				{
					int SkillIndex = skillData_.Slot[Counter.ToString()].GuildSkillIndex;
					GuildInfo_SkillInfoData SkillInfo = MonoSingleton<TableManager>.inst.GetGuildInfo_SkillInfoData(SkillIndex);
					// A slot whose skill is missing from the table is left unchanged.
					if (SkillInfo != null)
					{
						_GuildBriefInfo.arrRepSkill[Counter].imgEmptry.gameObject.Hide();
						_GuildBriefInfo.arrRepSkill[Counter].imgIcon.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Reward(SkillInfo.Resource);
						_GuildBriefInfo.arrRepSkill[Counter].txtLevel.text = SkillInfo.Type_Level.ToStringLevel();
					}
				}
				else
				{
					// For an empty slot, the lowest skill of that type is shown as a preview with
					// the empty marker visible and level 0.
					int lowGuildSkillIndex = MonoSingleton<DataManager>.inst.GetGuildSkillMinData((Packet.DataType.eGuildSkill)Counter);
					// -1 means no entry for this type, and the slot keeps its previous content.
					if (lowGuildSkillIndex > -1)
					{
						GuildInfo_SkillInfoData SkillInfo = MonoSingleton<TableManager>.inst.GetGuildInfo_SkillInfoData(lowGuildSkillIndex);
						if (SkillInfo != null)
						{
							_GuildBriefInfo.arrRepSkill[Counter].imgEmptry.gameObject.Show();
							_GuildBriefInfo.arrRepSkill[Counter].imgIcon.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Reward(SkillInfo.Resource);
							_GuildBriefInfo.arrRepSkill[Counter].txtLevel.text = 0.ToStringLevel();
						}
					}
				}
			}
		}
		#endregion

		#region Request.Delegate
		/// <summary>
		/// Handles the tab toggles: only the "on" event counts, and only when the tab really
		/// changes, so re-selecting the current tab does nothing. Recommend shows its scroll and
		/// the search, refresh and input controls, while Request shows its own scroll and hides
		/// those controls. Both branches reset the brief info with eGuildRequest.Max and no data.
		/// </summary>
		public void OnValueChanged_TglTabRequest(bool isCheck_, eGuildRequest type_)
		{
			// Toggle groups also send false to the tab being switched off; ignoring it keeps only
			// the new tab's call.
			if (false == isCheck_)
				return;

			if (_curGuildRequestType != type_)
			{
				_curGuildRequestType = type_;
				if (type_ == eGuildRequest.Recommend)
				{
					_RecommendData.ReuseScroll.gameObject.Show();
					_RequestData.ReuseScroll.gameObject.Hide();
					_RecommendData.inputSearch.gameObject.Show();
					_RecommendData.btnSearch.gameObject.Show();
					_RecommendData.btnRefresh.gameObject.Show();
					SetGuildBriefInfo(eGuildBriefInfo.Request, eGuildRequest.Max, null);
				}
				else if (type_ == eGuildRequest.Request)
				{
					_RequestData.ReuseScroll.gameObject.Show();
					_RecommendData.ReuseScroll.gameObject.Hide();
					_RecommendData.inputSearch.gameObject.Hide();
					_RecommendData.btnSearch.gameObject.Hide();
					_RecommendData.btnRefresh.gameObject.Hide();
					SetGuildBriefInfo(eGuildBriefInfo.Recommend, eGuildRequest.Max, null);
				}
			}
		}

		public void OnClick_BtnCreate()
		{
			MonoSingleton<UIManager>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GuildCreate);
		}

		public void OnClick_BtnRefresh_Request()
		{
			// Skipping while a packet is in flight stops a second request from being queued before
			// the first reply arrives.
			if (MonoSingleton<NetworkManager>.inst.IsSendingPacket == true)
				return;

			SendPkt_GuildRecommend_Request();
		}

		public void OnClick_BtnSearch_Request()
		{
			if (MonoSingleton<NetworkManager>.inst.IsSendingPacket == true)
				return;

			if (GuildSearchCheck_Request())
				SendPkt_GuildFindName_Request();
		}

		/// <summary>
		/// Strips emoji matched by Util.emojiRegex and writes the result back, so the later check
		/// and send both read the cleaned text.
		/// </summary>
		private void OnInputSearchEndEdit(string value)
		{
			value = Util.emojiRegex.Replace(value, Util.replaceEmoji);
			_RecommendData.inputSearch.text = value;
		}
		#endregion

		#region Request.Packet
		/// <summary>
		/// GuildName is the raw input text; the reply goes to RecvPkt_GuildFindName_Request, which
		/// updates the recommend tab.
		/// </summary>
		private void SendPkt_GuildFindName_Request()
		{
			PKTGuildFindNameInfo SendFindGuildPacket = new PKTGuildFindNameInfo();
			SendFindGuildPacket.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			SendFindGuildPacket.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			SendFindGuildPacket.GuildName = _RecommendData.inputSearch.text;
			MonoSingleton<NetworkManager>.inst.SendPacket(SendFindGuildPacket, RecvPkt_GuildFindName_Request);
		}

		/// <summary>
		/// On SUCCEED the single found guild fills the brief info and is handed to DataManager
		/// before SetUp_Request, because the row callback reads LIST_GUILD_LIST_DATA. The first
		/// pooled row is then passed on to SetEntryGuildRequest. Any other result code shows a
		/// popup for that code.
		/// </summary>
		private void RecvPkt_GuildFindName_Request(IPacket pkt_)
		{
			// A direct cast, so a reply of any other packet type throws InvalidCastException.
			PKTGuildFindNameInfoResult RecvPkt_ = (PKTGuildFindNameInfoResult)pkt_;
			switch (RecvPkt_.ResultCode)
			{
				case PKTGuildFindNameInfoResult.eResultCode.SUCCEED:
					SetGuildBriefInfoSearch(RecvPkt_.GuildListData, RecvPkt_.GuildSkillSlotData);
					MonoSingleton<DataManager>.inst.MakeGuildListDataSelect(RecvPkt_.GuildListData, RecvPkt_.GuildSkillSlotData);
					SetUp_Request(eGuildRequest.Recommend);
					// The count and null checks avoid indexing an empty pool or using a destroyed
					// row.
					if (0 < _RecommendData.ReuseScroll.ObjectPoolList.Count)
					{
						RectTransform Instance = _RecommendData.ReuseScroll.ObjectPoolList[0];
						if (null != Instance)
						{
							SetEntryGuildRequest(eGuildRequest.Recommend, Instance.GetComponent<UIEntry_GuildRequest>());
						}
					}
					break;
				default:
					MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(RecvPkt_, RecvPkt_.ResultCode);
					break;
			}
		}

		/// <summary>
		/// A recommendation request carries only the account SN and auth key, no search terms.
		/// </summary>
		private void SendPkt_GuildRecommend_Request()
		{
			PKTGuildRecommendationSearch SendFindGuildPacket = new PKTGuildRecommendationSearch();
			SendFindGuildPacket.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			SendFindGuildPacket.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			MonoSingleton<NetworkManager>.inst.SendPacket(SendFindGuildPacket, RecvPkt_GuildRecommend_Request);
		}

		/// <summary>
		/// On SUCCEED the brief info is cleared, and the list and skill-slot map are stored before
		/// the recommend scroll is rebound to them.
		/// </summary>
		private void RecvPkt_GuildRecommend_Request(IPacket pkt_)
		{
			PKTGuildRecommendationSearchResult RecvPkt_ = (PKTGuildRecommendationSearchResult)pkt_;
			switch (RecvPkt_.ResultCode)
			{
				case PKTGuildRecommendationSearchResult.eResultCode.SUCCEED:
					SetGuildBriefInfo(eGuildBriefInfo.Recommend, eGuildRequest.Max, null);
					MonoSingleton<DataManager>.inst.MakeGuildListData(RecvPkt_.SendGuildListDataList, RecvPkt_.SendGuildSkillSlotDataMap);
					SetUp_Request(eGuildRequest.Recommend);
					break;
				default:
					MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(RecvPkt_, RecvPkt_.ResultCode);
					break;
			}
		}
		#endregion

		#region Search.Functions
		/// <summary>
		/// Caches the search panel's widgets under "Panel_Guild_Rank" and wires their listeners. A
		/// path that does not match the hierarchy makes Find return null, so the chained
		/// GetComponent throws. AddListener adds a further copy on each call, so this should run
		/// once per panel.
		/// </summary>
		private void Awake_Search()
		{
			_GuildSearchData.tmSearch = _EtcMainData.tmMain.Find("Panel_Guild_Rank");
			_GuildSearchData.ReuseScroll = _GuildSearchData.tmSearch.Find("Panel_Guild_MemberList/Mask_List").GetComponent<VerticalReuseScroll>();
			_GuildSearchData.inputSearch = _GuildSearchData.tmSearch.Find("Panel_Guild_MemberList/InputField_Name").GetComponent<InputField>();
			_GuildSearchData.inputSearch.onEndEdit.AddListener(OnInputGuildSearchEndEdit);
			_GuildSearchData.btnSearch = _GuildSearchData.tmSearch.Find("Panel_Guild_MemberList/Button_Search").GetComponent<Button>();
			_GuildSearchData.btnRefresh = _GuildSearchData.tmSearch.Find("Panel_Guild_MemberList/Button_Refresh").GetComponent<Button>();
			_GuildSearchData.btnSearch.onClick.AddListener(OnClick_BtnSearch_Search);
			_GuildSearchData.btnRefresh.onClick.AddListener(OnClick_BtnRefresh_Search);
		}

		/// <summary>
		/// Clears only the input text; the list keeps its rows.
		/// </summary>
		private void InitSearch()
		{
			_GuildSearchData.inputSearch.text = string.Empty;
		}

		/// <summary>
		/// Rebinds the search list to LIST_GUILD_LIST_DATA through the UIEntry_GuildSearch prefab;
		/// both search-panel replies end here.
		/// </summary>
		private void SetGuildListData()
		{
			int count = MonoSingleton<DataManager>.inst.LIST_GUILD_LIST_DATA.Count;
			UIEntry_GuildSearch Asset = MonoSingleton<AssetManager>.inst.GetEntry<UIEntry_GuildSearch>();
			_GuildSearchData.ReuseScroll.SetUp(Asset.GameObject, count, (rect_, index_) =>
			{
				cGuildListData GuildData = MonoSingleton<DataManager>.inst.LIST_GUILD_LIST_DATA[index_];
				rect_.GetComponent<UIEntry_GuildSearch>().SetUp(index_, GuildData);
			});
		}

		private bool GuildSearchCheck_Search()
		{
			if (string.IsNullOrEmpty(_GuildSearchData.inputSearch.text))
			{
				MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20611));
				return false;
			}
			else if (string.Equals(_GuildSearchData.inputSearch.text, MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_NAME))
			{
				MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20813));
				return false;
			}
			return true;
		}
		#endregion

		#region Search.Delegate
		/// <summary>
		/// Also blocked while _isBuffDirectionStart is set, on top of the in-flight packet check.
		/// </summary>
		public void OnClick_BtnSearch_Search()
		{
			if (MonoSingleton<NetworkManager>.inst.IsSendingPacket == true)
				return;
			if (_isBuffDirectionStart)
				return;
			if (GuildSearchCheck_Search())
				SendPkt_GuildFindName_Search();
		}

		/// <summary>
		/// Gated the same way as search: no request while a packet is in flight or while
		/// _isBuffDirectionStart is set.
		/// </summary>
		public void OnClick_BtnRefresh_Search()
		{
			if (MonoSingleton<NetworkManager>.inst.IsSendingPacket == true)
				return;
			if (_isBuffDirectionStart)
				return;
			SendPkt_GuildRecommend_Search();
		}

		/// <summary>
		/// Same emoji stripping as the recommend tab's input, applied to the search panel's field.
		/// </summary>
		private void OnInputGuildSearchEndEdit(string value)
		{
			value = Util.emojiRegex.Replace(value, Util.replaceEmoji);
			_GuildSearchData.inputSearch.text = value;
		}
		#endregion

		#region Search.Packet
		/// <summary>
		/// Sends the same packet type as the recommend-tab search, but the reply goes to
		/// RecvPkt_GuildFindName_Search, which refreshes the search panel's list.
		/// </summary>
		private void SendPkt_GuildFindName_Search()
		{
			PKTGuildFindNameInfo SendFindGuildPacket = new PKTGuildFindNameInfo();
			SendFindGuildPacket.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			SendFindGuildPacket.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			SendFindGuildPacket.GuildName = _GuildSearchData.inputSearch.text;
			MonoSingleton<NetworkManager>.inst.SendPacket(SendFindGuildPacket, RecvPkt_GuildFindName_Search);
		}

		/// <summary>
		/// On SUCCEED the single result is stored and the search list is rebound; the brief info is
		/// not touched.
		/// </summary>
		private void RecvPkt_GuildFindName_Search(IPacket pkt_)
		{
			PKTGuildFindNameInfoResult RecvPkt_ = (PKTGuildFindNameInfoResult)pkt_;
			switch (RecvPkt_.ResultCode)
			{
				case PKTGuildFindNameInfoResult.eResultCode.SUCCEED:
					MonoSingleton<DataManager>.inst.MakeGuildListDataSelect(RecvPkt_.GuildListData, RecvPkt_.GuildSkillSlotData);
					SetGuildListData();
					break;
				default:
					MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(RecvPkt_, RecvPkt_.ResultCode);
					break;
			}
		}

		private void SendPkt_GuildRecommend_Search()
		{
			PKTGuildRecommendationSearch SendFindGuildPacket = new PKTGuildRecommendationSearch();
			SendFindGuildPacket.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			SendFindGuildPacket.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			MonoSingleton<NetworkManager>.inst.SendPacket(SendFindGuildPacket, RecvPkt_GuildRecommend_Search);
		}

		/// <summary>
		/// On SUCCEED the recommended list and its skill-slot map are stored, then the search list
		/// is rebound.
		/// </summary>
		private void RecvPkt_GuildRecommend_Search(IPacket pkt_)
		{
			PKTGuildRecommendationSearchResult RecvPkt_ = (PKTGuildRecommendationSearchResult)pkt_;
			switch (RecvPkt_.ResultCode)
			{
				case PKTGuildRecommendationSearchResult.eResultCode.SUCCEED:
					MonoSingleton<DataManager>.inst.MakeGuildListData(RecvPkt_.SendGuildListDataList, RecvPkt_.SendGuildSkillSlotDataMap);
					SetGuildListData();
					break;
				default:
					MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(RecvPkt_, RecvPkt_.ResultCode);
					break;
			}
		}
		#endregion

		#region Skill.Functions
		/// <summary>
		/// After a skill change, hands the new data to DataManager and passes the skill to
		/// SetGuildSkill as enabled, which overwrites its type's entry in _dicGuildSkillMaxLevel.
		/// It then updates that skill's button and reapplies the skills. Guild points use
		/// "###,##0", so 1234567 shows as "1,234,567" and 0 as "0".
		/// </summary>
		public void Refresh_Skill(GuildInfo_SkillInfoData GuildSkillInfoData_, Txt_GuildInfo_SkillInfoData txt_GuildSkillInfoData_)
		{
			MonoSingleton<DataManager>.inst.MakeGuildSkillDataSelect(GuildSkillInfoData_);
			SetGuildSkill(GuildSkillInfoData_.index, true);
			SetGuildSkillLevelBtn(GuildSkillInfoData_);
			SetApplyGuildSkill();
			_GuildSkillData.rightUIData.txtPoint.text = MonoSingleton<DataManager>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_POINT.ToString("###,##0");
		}

		/// <summary>
		/// Builds a grid with one row per skill level (10) and one column per skill set (4). The 40
		/// cells are walked in flat order, and every multiple of 4 starts a new row. For example,
		/// Counter 0 gives cell [0,0] at "Entry_GuildSkill_1/Item_Skill_01/", and Counter 5 gives
		/// cell [1,1] at "Entry_GuildSkill_2/Item_Skill_02/".
		/// </summary>
		private void Awake_Skill()
		{
			_GuildSkillData.tmSkill = Find("Panel_GuildMain/Panel_Guild_GuildSkill");
			_GuildSkillData.tmSkill.Hide();
			Transform trSkills = _GuildSkillData.tmSkill.Find("Panel_Guild_Skill/Group_SkillList/Grid");
			_GuildSkillData.leftUIData.SkillLevelUpInfo = new sSkillLevelUp[10, 4];
			int SkillLevelCounter = 0;
			int SkillSetCounter = 0;
			// Length of a 2D array is the total cell count, 10 × 4 = 40.
			for (int Counter = 0; Counter < _GuildSkillData.leftUIData.SkillLevelUpInfo.Length; Counter++)
			{
				if (Counter % 4 == 0)
				{
					SkillLevelCounter++;
					SkillSetCounter = 1;
				}
				int SkillLevel = SkillLevelCounter - 1;
				int SkillSet = SkillSetCounter - 1;
				string indexStr = "Entry_GuildSkill_" + SkillLevelCounter + "/Item_Skill_0" + SkillSetCounter + "/";

				// The row's level label is written once per column with the same value.
				trSkills.Find<Text>("Entry_GuildSkill_" + SkillLevelCounter + "/Text_Level").text = SkillLevelCounter.ToStringLevel();
				_GuildSkillData.leftUIData.SkillLevelUpInfo[SkillLevel, SkillSet].tmLock = trSkills.Find(indexStr + "Lock");
				_GuildSkillData.leftUIData.SkillLevelUpInfo[SkillLevel, SkillSet].imgIcon = trSkills.Find(indexStr + "Image_Illust").GetComponent<Image>();
				_GuildSkillData.leftUIData.SkillLevelUpInfo[SkillLevel, SkillSet].imgCover = trSkills.Find(indexStr + "Image_Cover").GetComponent<Image>();
				_GuildSkillData.leftUIData.SkillLevelUpInfo[SkillLevel, SkillSet].btnLevelUp = trSkills.Find(indexStr + "Button_Plus").GetComponent<Button>();
				// SkillLevel and SkillSet are declared inside the loop body, so each button's
				// lambda captures its own pair rather than the last one.
				_GuildSkillData.leftUIData.SkillLevelUpInfo[SkillLevel, SkillSet].btnLevelUp.onClick.AddListener(() => { OnClick_BtnLevelUp(SkillLevel, SkillSet); });
				// Buttons start hidden; SetFirstGuildSkillLevelBtn and SetNextSkillLevelUpBtn show
				// them later.
				_GuildSkillData.leftUIData.SkillLevelUpInfo[SkillLevel, SkillSet].btnLevelUp.gameObject.Hide();
				SkillSetCounter++;
			}

			Transform TempTransform = _GuildSkillData.tmSkill.Find("Panel_Guild_Info");
			_GuildSkillData.rightUIData.imgEmblem = TempTransform.Find("Image_Guild_Symbol").GetComponent<Image>();
			_GuildSkillData.rightUIData.txtLevel = TempTransform.Find("Text_Guild_Level").GetComponent<Text>();
			_GuildSkillData.rightUIData.txtName = TempTransform.Find("Text_Guild_Name").GetComponent<Text>();
			_GuildSkillData.rightUIData.txtPoint = TempTransform.Find("Text_Guild_PointValue").GetComponent<Text>();
			_GuildSkillData.rightUIData.txtRank = TempTransform.Find("Text_Guild_RankValue").GetComponent<Text>();
			// Four slots, found as "Skill_Slot_01" to "Skill_Slot_04".
			_GuildSkillData.rightUIData.SkillSlotInfo = new sSkillSlot[4];
			for (int Counter = 0; Counter < _GuildSkillData.rightUIData.SkillSlotInfo.Length; Counter++)
			{
				int Index = Counter + 1;
				string indexStr = "Skill_Slot_0" + Index + "/";
				_GuildSkillData.rightUIData.SkillSlotInfo[Counter].imgIcon = TempTransform.Find(indexStr + "Image_Illust").GetComponent<Image>();
				_GuildSkillData.rightUIData.SkillSlotInfo[Counter].imgCover = TempTransform.Find(indexStr + "Image_Cover").GetComponent<Image>();
				_GuildSkillData.rightUIData.SkillSlotInfo[Counter].txtName = TempTransform.Find(indexStr + "Text_SkillName").GetComponent<Text>();
				_GuildSkillData.rightUIData.SkillSlotInfo[Counter].txtDes = TempTransform.Find(indexStr + "Text_SkillText").GetComponent<Text>();
			}
			// Slot 0's colors as set in the scene are saved as the enabled look, so this must run
			// before anything recolors the slots.
			_GuildSkillData.rightUIData.SkillSlotEnable.colorIcon = _GuildSkillData.rightUIData.SkillSlotInfo[0].imgIcon.color;
			_GuildSkillData.rightUIData.SkillSlotEnable.colorCover = _GuildSkillData.rightUIData.SkillSlotInfo[0].imgCover.color;
			_GuildSkillData.rightUIData.SkillSlotEnable.colorName = _GuildSkillData.rightUIData.SkillSlotInfo[0].txtName.color;
			_GuildSkillData.rightUIData.SkillSlotEnable.colorDes = _GuildSkillData.rightUIData.SkillSlotInfo[0].txtDes.color;
		}

		/// <summary>
		/// The right side is set up after the left, by which point both dictionaries hold this
		/// pass's data.
		/// </summary>
		private void SetUp_Skill()
		{
			Clear_Skill();
			SetUp_SkillLeft();
			SetUp_SkillRight();
		}

		private void Clear_Skill()
		{
			_dicGuildSkillMaxLevel.Clear();
			_dicGuildSkillMinLevel.Clear();
		}

		/// <summary>
		/// SetNextSkillLevelUpBtn reads _dicGuildSkillMaxLevel, so it must follow
		/// SetLeftGuildSkill.
		/// </summary>
		private void SetUp_SkillLeft()
		{
			SetLeftGuildSkill();
			SetNextSkillLevelUpBtn();
			SetGuildMaster();
		}

		/// <summary>
		/// Keys are guild levels stored as strings; int.Parse throws on a non-numeric key. The
		/// first key above 10 ends the whole walk with break, so any entries after it in
		/// enumeration order are skipped too.
		/// </summary>
		private void SetLeftGuildSkill()
		{
			Dictionary<string, GuildSkillData>.Enumerator enumerator = MonoSingleton<DataManager>.inst.DIC_GUILD_SKILL_DATA.GetEnumerator();
			while (enumerator.MoveNext())
			{
				int GuildLevel = int.Parse(enumerator.Current.Key);
				if (10 < GuildLevel)
				{
					break;
				}
				Dictionary<string, GuildSkill>.Enumerator LearnSkillEnumerator = enumerator.Current.Value.GuildSkillSlotData.Slot.GetEnumerator();
				while (LearnSkillEnumerator.MoveNext())
				{
					int SkillIndex = LearnSkillEnumerator.Current.Value.GuildSkillIndex;
					bool IsEnable = LearnSkillEnumerator.Current.Value.Enabled;
					SetGuildSkill(SkillIndex, IsEnable);
				}
			}
		}

		/// <summary>
		/// Maps a skill to the cell [Type_Level - 1, SkillType]; for example, Type_Level 3 with
		/// SkillType 2 gives [2,2]. Values outside 1–10 or 0–3 throw IndexOutOfRangeException. A
		/// skill missing from either table is skipped. A locked skill may be dimmed, gets a button
		/// only at the minimum level, and is recorded as a min-level entry. An unlocked one is
		/// recorded as its type's max entry and shown in full color.
		/// </summary>
		private void SetGuildSkill(int SkillIndex_, bool IsEnable_)
		{
			GuildInfo_SkillInfoData GuildSkillInfoData = MonoSingleton<TableManager>.inst.GetGuildInfo_SkillInfoData(SkillIndex_);
			Txt_GuildInfo_SkillInfoData txt_GuildSkillInfoData = MonoSingleton<TableManager>.inst.GetTxtGuildSkill(SkillIndex_);

			if (null != GuildSkillInfoData && null != txt_GuildSkillInfoData)
			{
				int i = GuildSkillInfoData.Type_Level - 1;
				int j = (int)GuildSkillInfoData.SkillType;

				if (SetLocked(i, j, IsEnable_))
				{
					SetGuildSkillDisable(i, j, GuildSkillInfoData);
					SetFirstGuildSkillLevelBtn(i, j, GuildSkillInfoData);
					// The entry stores Next_Talent_Index as its SkillIndex, not the skill's own
					// index.
					SetGuildSkillMinLevel(GuildSkillInfoData.Next_Talent_Index, GuildSkillInfoData.Type_Level, GuildSkillInfoData.SkillType,
						GuildSkillInfoData.Resource, txt_GuildSkillInfoData);
					return;
				}
				else
				{
					SetGuildSkillMaxLevel(GuildSkillInfoData.Next_Talent_Index, GuildSkillInfoData.Type_Level, GuildSkillInfoData.SkillType,
						GuildSkillInfoData.Resource, txt_GuildSkillInfoData);
					SetSkillIcon(i, j, GuildSkillInfoData.Resource);
				}
			}
		}

		/// <summary>
		/// Returns true when the cell was given a visible lock and false when the lock was hidden.
		/// </summary>
		private bool SetLocked(int i, int j, bool IsEnable_)
		{
			if (IsEnable_)
			{
				_GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].tmLock.gameObject.Hide();
			}
			else
			{
				_GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].tmLock.gameObject.Show();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only acts once the guild level reaches Active_GuildLevel: it shows the icon in the
		/// disabled color and hides the lock that SetLocked just showed. Below that level the lock
		/// stays up and the icon is untouched.
		/// </summary>
		private void SetGuildSkillDisable(int i, int j, GuildInfo_SkillInfoData guildSkillInfoData_)
		{
			int GuildLevel = MonoSingleton<DataManager>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_LEVEL;
			if (GuildLevel >= guildSkillInfoData_.Active_GuildLevel)
			{
				_GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].imgIcon.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Reward(guildSkillInfoData_.Resource);
				_GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].imgIcon.color = DISABLE_RESOURCE_COLOR;
				_GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].imgCover.color = DISABLE_RESOURCE_COLOR;
				_GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].tmLock.gameObject.Hide();
			}
		}

		/// <summary>
		/// Only a locked skill at the minimum level gets a visible button.
		/// </summary>
		private void SetFirstGuildSkillLevelBtn(int i, int j, GuildInfo_SkillInfoData guildSkillInfoData_)
		{
			if (guildSkillInfoData_.Type_Level == GUILD_SKILL_MIN_LEVEL)
			{
				_GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].btnLevelUp.gameObject.Show();
			}
			else
			{
				_GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].btnLevelUp.gameObject.Hide();
			}
		}

		/// <summary>
		/// Only minimum-level entries are recorded, and the first one per type wins; later
		/// duplicates are ignored.
		/// </summary>
		private void SetGuildSkillMinLevel(int SkillIndex_, int SkillLevel_, Packet.DataType.eGuildSkill eGuildSkill_, string Resource_, Txt_GuildInfo_SkillInfoData txt_GuildSkillInfoData_)
		{
			if (SkillLevel_ == GUILD_SKILL_MIN_LEVEL)
			{
				sSkillInfo SkillInfo = new sSkillInfo();
				SkillInfo.Resource = Resource_;
				SkillInfo.Name = txt_GuildSkillInfoData_.SkillName;
				SkillInfo.Des = txt_GuildSkillInfoData_.SkillDes;
				SkillInfo.SkillLevel = SkillLevel_;
				SkillInfo.SkillIndex = SkillIndex_;
				if (!_dicGuildSkillMinLevel.ContainsKey(eGuildSkill_))
				{
					_dicGuildSkillMinLevel.Add(eGuildSkill_, SkillInfo);
				}
			}
		}

		/// <summary>
		/// Unlike the min entry, each call overwrites the one before, so a type's entry is the last
		/// enabled skill of that type in enumeration order.
		/// </summary>
		private void SetGuildSkillMaxLevel(int SkillIndex_, int SkillLevel_, Packet.DataType.eGuildSkill eGuildSkill_, string Resource_, Txt_GuildInfo_SkillInfoData txt_GuildSkillInfoData_)
		{
			sSkillInfo SkillInfo = new sSkillInfo();
			SkillInfo.Resource = Resource_;
			SkillInfo.Name = txt_GuildSkillInfoData_.SkillName;
			SkillInfo.Des = txt_GuildSkillInfoData_.SkillDes;
			SkillInfo.SkillLevel = SkillLevel_;
			SkillInfo.SkillIndex = SkillIndex_;
			if (!_dicGuildSkillMaxLevel.ContainsKey(eGuildSkill_))
			{
				_dicGuildSkillMaxLevel.Add(eGuildSkill_, SkillInfo);
			}
			else
			{
				_dicGuildSkillMaxLevel[eGuildSkill_] = SkillInfo;
			}
		}

		private void SetSkillIcon(int i, int j, string Resource_)
		{
			_GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].imgIcon.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Reward(Resource_);
			_GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].imgIcon.color = ENABLE_RESOURCE_COLOR;
			_GuildSkillData.leftUIData.SkillLevelUpInfo[i, j].imgCover.color = ENABLE_RESOURCE_COLOR;
		}

		/// <summary>
		/// For each type with an unlocked skill at level L below 10, shows the button on row L,
		/// which holds level L + 1, provided the guild level is above L. For example, type 1
		/// learned to level 3 in a level-5 guild shows [3,1], the level-4 cell. Level 10 has no
		/// next row, and index 10 would fall outside the grid.
		/// </summary>
		private void SetNextSkillLevelUpBtn()
		{
			Dictionary<Packet.DataType.eGuildSkill, sSkillInfo>.Enumerator Enumerator = _dicGuildSkillMaxLevel.GetEnumerator();
			while (Enumerator.MoveNext())
			{
				int i = (int)Enumerator.Current.Key;
				int SkillLevel = Enumerator.Current.Value.SkillLevel;
				if (SkillLevel < 10)
				{
					int GuildLevel = MonoSingleton<DataManager>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_LEVEL;
					if (GuildLevel > SkillLevel)
					{
						_GuildSkillData.leftUIData.SkillLevelUpInfo[SkillLevel, i].btnLevelUp.gameObject.Show();
					}
				}
			}
		}
		#endregion
	}
	#endregion
}
