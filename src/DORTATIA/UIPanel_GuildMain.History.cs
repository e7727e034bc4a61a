/*
 * Runs the history (talk) tab of the guild main panel and a few guild-wide refresh entry points. A
 * history record is filled either from the local member's data or from values the caller passes,
 * sent to the server, and on success added to DataManager's history list, after which the scroll
 * list is rebuilt for the selected tab. System events such as a bought buff, a join or a level-up
 * also post a GuildSystem chat line, logging into guild chat first when needed. Awake_History must
 * run first, because it creates the single reused record _SendPktGuildHistroyData and finds every
 * UI element the other methods use. The send and reply handlers both read that one record, so on
 * reply it holds whatever the most recent send filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Packet.Base;

namespace DORTATIA
{
	public partial class UIPanel_GuildMain : UIPanel
	{
		/// <summary>
		/// Handles the server's answer to a guild buff purchase. On success it applies the guild
		/// SN, stores the bought value for _CurGuildBuff, updates gold, replays the buff effect and
		/// posts a system history entry for that buff. The two membership or data failures drop all
		/// local guild state before showing the result popup.
		/// </summary>
		private void RecvPkt_GuildBuffStatValue(IPacket pkt_)
		{
			Packet.PKTGuildBuffResult pktguildBuffResult = (Packet.PKTGuildBuffResult)pkt_;
			switch (pktguildBuffResult.ResultCode)
			{
			case Packet.PKTGuildBuffResult.eResultCode.SUCCEED:
				MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(pktguildBuffResult.Guild_SN);
				// This runs before the history send below. The buff message built there reads the
				// value from DIC_GUILD_BUFF_DATA, and if that key is missing the history content
				// is empty.
				MonoSingleton<DataManager, DontDestroyable>.inst.MakeGuildBuffDataSelect(this._CurGuildBuff, pktguildBuffResult.BuffValue, pktguildBuffResult.StartDateTime);
				MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(pktguildBuffResult.Gold);
				// Stopping by name first means only one GuildBuffDirectionStart instance runs,
				// even when purchases arrive back to back. The string overload of StopCoroutine
				// only matches coroutines started with the string overload, as here.
				base.StopCoroutine("GuildBuffDirectionStart");
				base.StartCoroutine("GuildBuffDirectionStart");
				// Buff types other than HP, ATK and DEF send no history entry.
				switch (this._CurGuildBuff)
				{
				case Packet.DataType.eGuildBuff.HP:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SendPktGuildHistory(Packet.DataType.eGuildHistory.System, eGuildSystemMessage.Buff_Health);
					break;
				case Packet.DataType.eGuildBuff.ATK:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SendPktGuildHistory(Packet.DataType.eGuildHistory.System, eGuildSystemMessage.Buff_Attack);
					break;
				case Packet.DataType.eGuildBuff.DEF:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SendPktGuildHistory(Packet.DataType.eGuildHistory.System, eGuildSystemMessage.Buff_Defence);
					break;
				}
				break;
			case Packet.PKTGuildBuffResult.eResultCode.NOT_GUILD_MEMBER:
				// Clears DataManager's guild data and this panel's view, closes the open popup and
				// steps back a panel, so the user leaves the guild screen before the error popup
				// appears.
				MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildDataClear();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<Packet.PKTGuildBuffResult.eResultCode>(pkt_, pktguildBuffResult.ResultCode, null, null, null);
				break;
			case Packet.PKTGuildBuffResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
				MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildDataClear();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<Packet.PKTGuildBuffResult.eResultCode>(pkt_, pktguildBuffResult.ResultCode, null, null, null);
				break;
			// Any other code only shows the popup, and local guild state is left as it is.
			default:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<Packet.PKTGuildBuffResult.eResultCode>(pkt_, pktguildBuffResult.ResultCode, null, null, null);
				break;
			}
		}

		/// <summary>
		/// Removes the guild member whose ACCOUNT_SN matches the history entry's account, then
		/// refreshes the member view. The loop breaks right after the Remove, so the shifted
		/// indices are never read. Only the first match is removed, and nothing happens when no
		/// member matches.
		/// </summary>
		public void SetGuildHistoryDelete(cGuildHistoryData GuildHistoryData_)
		{
			for (int i = 0; i < MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA.Count; i++)
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA[i].ACCOUNT_SN == GuildHistoryData_.ACCOUNT_SN)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA.Remove(MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA[i]);
					this.SetGuildMemberReset();
					break;
				}
			}
		}

		/// <summary>
		/// Sends a history entry as the local player, filling the shared record from
		/// MY_GUILD_MEMBER_DATA. The message text takes DataManager.NickName, not the member data's
		/// NICKNAME. The empty local is passed by ref so GetSystemMessage can return a separate
		/// chat line alongside the history text.
		/// </summary>
		public void SendPktGuildHistory(Packet.DataType.eGuildHistory eGuildHistory_, eGuildSystemMessage eSystemMessage_)
		{
			string empty = string.Empty;
			this._SendPktGuildHistroyData.Account_SN = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.ACCOUNT_SN;
			this._SendPktGuildHistroyData.NickName = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.NICKNAME;
			this._SendPktGuildHistroyData.Level = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.LEVEL;
			this._SendPktGuildHistroyData.CostumeIndex = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.COSTUME_INDEX;
			this._SendPktGuildHistroyData.CharacterGrade = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.CHAR_GRADE;
			this._SendPktGuildHistroyData.RegDateTime = VELDANIA.DateUtility.XMLSafeConvertToDateTime(DateTime.Now, false);
			this._SendPktGuildHistroyData.GuildHistory = eGuildHistory_;
			this._SendPktGuildHistroyData.Content = this.GetSystemMessage(eSystemMessage_, MonoSingleton<DataManager, DontDestroyable>.inst.NickName, ref empty);
			this.SendPkt_GuildHistory();
			// User messages are talk entries and send no chat line. Every other kind also goes to
			// guild chat as a GuildSystem message.
			if (eSystemMessage_ != eGuildSystemMessage.User)
			{
				if (!MonoSingleton<DataManager, DontDestroyable>.inst.IsGuildChatLogin)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_GuildChatLogin(MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_NAME);
				}
				// empty is still string.Empty here when GetSystemMessage had no buff entry for the
				// key, or has no case for the message kind.
				MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_Say(empty, Packet.DataType.eChatMessageType.GuildSystem);
			}
		}

		/// <summary>
		/// Same flow as the overload above, but the member fields and the nickname in the message
		/// come from the arguments, for events about another member. The buff cases of
		/// GetSystemMessage ignore this nickname and use DataManager.NickName.
		/// </summary>
		public void SendPktGuildHistory(Packet.DataType.eGuildHistory eGuildHistory_, eGuildSystemMessage eSystemMessage_, long accountSN_, string nickName_, int level_, int costumeIdx_, Packet.DataType.eCharacterGrade gradeType_)
		{
			string empty = string.Empty;
			this._SendPktGuildHistroyData.Account_SN = accountSN_;
			this._SendPktGuildHistroyData.NickName = nickName_;
			this._SendPktGuildHistroyData.Level = level_;
			this._SendPktGuildHistroyData.CostumeIndex = costumeIdx_;
			this._SendPktGuildHistroyData.CharacterGrade = gradeType_;
			this._SendPktGuildHistroyData.RegDateTime = VELDANIA.DateUtility.XMLSafeConvertToDateTime(DateTime.Now, false);
			this._SendPktGuildHistroyData.GuildHistory = eGuildHistory_;
			this._SendPktGuildHistroyData.Content = this.GetSystemMessage(eSystemMessage_, nickName_, ref empty);
			this.SendPkt_GuildHistory();
			if (eSystemMessage_ != eGuildSystemMessage.User)
			{
				if (!MonoSingleton<DataManager, DontDestroyable>.inst.IsGuildChatLogin)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_GuildChatLogin(MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_NAME);
				}
				MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_Say(empty, Packet.DataType.eChatMessageType.GuildSystem);
			}
		}

		/// <summary>
		/// Creates the reused send record and resolves every child of Panel_Guild_History by path.
		/// A renamed child in the prefab makes Find return null here.
		/// </summary>
		private void Awake_History()
		{
			this._SendPktGuildHistroyData = new Packet.Data.GuildHistoryData();
			this._GuildHistoryData.tmHistory = this._EtcMainData.tmMain.Find("Panel_Guild_History");
			Transform transform = this._GuildHistoryData.tmHistory;
			this._GuildHistoryData.ReuseScroll = transform.Find("Group_History").GetComponent<VerticalReuseScroll>();
			this._GuildHistoryData.inputText = transform.Find("InputField_Name").GetComponent<InputField>();
			this._GuildHistoryData.inputText.onEndEdit.AddListener(new UnityAction<string>(this.OnInputEndEdit));
			this._GuildHistoryData.txtCurCount = transform.Find("Text_History_Value").GetComponent<Text>();
			this._GuildHistoryData.txtMaxCount = transform.Find("Text_History_ValueMAX").GetComponent<Text>();
			// Three tabs, found as Toggle_GuildTab_01 to Toggle_GuildTab_03. Tab index num is cast
			// straight to eGuildHistory, so tab 0 maps to enum value 0, and so on.
			this._GuildHistoryData.tgTab = new Toggle[3];
			int num = 0;
			while (num < this._GuildHistoryData.tgTab.Length)
			{
				string name = "ToggleGroup_Talk/" + "Toggle_GuildTab_0" + (num + 1).ToString();
				this._GuildHistoryData.tgTab[num] = transform.Find<Toggle>(name);
				// type is a new local for each pass, so each closure keeps its own value.
				// Capturing num instead would give all three handlers its final value of 3.
				Packet.DataType.eGuildHistory type = (Packet.DataType.eGuildHistory)num;
				this._GuildHistoryData.tgTab[num].AddEvent(delegate(bool isCheck_)
				{
					this.OnValueChanged_TabBtnHistory(isCheck_, type);
				});
				num++;
			}
			this._GuildHistoryData.btnSend = transform.Find("Button_Enter").GetComponent<Button>();
			this._GuildHistoryData.btnSend.onClick.AddListener(new UnityAction(this.OnClick_BtnSend));
		}

		private void InitHistory()
		{
			this._GuildHistoryData.inputText.text = string.Empty;
		}

		/// <summary>
		/// Points the reusable scroll at count rows. The callback binds row index_ to the same
		/// element of the filtered list passed in, so that list must stay unchanged while the
		/// scroll can still ask for rows.
		/// </summary>
		private void SetGuildHistoryData(List<cGuildHistoryData> listGuildHistoryData_)
		{
			int count = listGuildHistoryData_.Count;
			UIEntry_GuildHistory entry = MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_GuildHistory>();
			this._GuildHistoryData.ReuseScroll.SetUp(entry.GameObject, count, delegate(RectTransform rect_, int index_)
			{
				cGuildHistoryData data = listGuildHistoryData_[index_];
				rect_.GetComponent<UIEntry_GuildHistory>().SetUp(index_, data);
			});
			// The current count shows the size of the whole DataManager list, not the filtered
			// one, against a fixed maximum of 100. For example, 5 Talk entries out of 40 still
			// show 40 and 100.
			this._GuildHistoryData.txtCurCount.text = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_HISTORY_DATA.Count.ToString();
			this._GuildHistoryData.txtMaxCount.text = 100.ToString();
		}

		/// <summary>
		/// Builds the list the scroll shows. When the first tab is on, every entry is kept;
		/// otherwise only entries whose HISTORY_TYPE equals _eGuildHistory are kept. The source
		/// order is preserved.
		/// </summary>
		private List<cGuildHistoryData> GetListGuildHistoryData()
		{
			List<cGuildHistoryData> list = new List<cGuildHistoryData>();
			int count = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_HISTORY_DATA.Count;
			for (int i = 0; i < count; i++)
			{
				cGuildHistoryData cGuildHistoryData = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_HISTORY_DATA[i];
				if (this._GuildHistoryData.tgTab[0].isOn)
				{
					list.Add(cGuildHistoryData);
				}
				else if (cGuildHistoryData.HISTORY_TYPE == this._eGuildHistory)
				{
					list.Add(cGuildHistoryData);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns the history text for a message kind and, for system kinds, sets chatMessage_ to
		/// the chat line. User returns the input field text and leaves chatMessage_ unchanged.
		/// GuildJoin and GuildMasterGrade use different table messages for chat than for history.
		/// GuildLevelUp uses the same text for both, with the current guild level between two table
		/// messages.
		/// </summary>
		private string GetSystemMessage(eGuildSystemMessage eSystemMessage_, string NickName_, ref string chatMessage_)
		{
			StringBuilder stringBuilder = new StringBuilder();
			string key;
			switch (eSystemMessage_)
			{
			case eGuildSystemMessage.User:
				stringBuilder.Append(this._GuildHistoryData.inputText.text);
				break;
			case eGuildSystemMessage.GuildJoin:
				stringBuilder.Append(NickName_);
				stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20526));
				chatMessage_ = NickName_ + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25262);
				break;
			case eGuildSystemMessage.GuildLevelUp:
				stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20528));
				stringBuilder.Append(MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_LEVEL.ToString());
				stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20529));
				chatMessage_ = stringBuilder.ToString();
				break;
			case eGuildSystemMessage.GuildMasterGrade:
				stringBuilder.Append(NickName_);
				stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20527));
				chatMessage_ = NickName_ + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25263);
				break;
			case eGuildSystemMessage.Buff_Health:
				// The key is the buff enum's integer value as a decimal string, the form
				// DIC_GUILD_BUFF_DATA is looked up by here. If the key is absent, both the
				// returned text and chatMessage_ stay empty.
				key = Convert.ToInt32(Packet.DataType.eGuildBuff.HP).ToString();
				if (MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA.ContainsKey(key))
				{
					stringBuilder.Append(MonoSingleton<DataManager, DontDestroyable>.inst.NickName);
					stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20457));
					// Gives nickname, buff message, " +", value, "%" and closing message. A
					// BuffValue of 5 shows as " +5%" between the two table texts.
					stringBuilder.Append(" +");
					stringBuilder.Append(MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA[key].BuffValue.ToString());
					stringBuilder.Append("%");
					stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20460));
					chatMessage_ = stringBuilder.ToString();
				}
				break;
			case eGuildSystemMessage.Buff_Attack:
				key = Convert.ToInt32(Packet.DataType.eGuildBuff.ATK).ToString();
				if (MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA.ContainsKey(key))
				{
					stringBuilder.Append(MonoSingleton<DataManager, DontDestroyable>.inst.NickName);
					stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20458));
					stringBuilder.Append(" +");
					stringBuilder.Append(MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA[key].BuffValue.ToString());
					stringBuilder.Append("%");
					stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20460));
					chatMessage_ = stringBuilder.ToString();
				}
				break;
			case eGuildSystemMessage.Buff_Defence:
				key = Convert.ToInt32(Packet.DataType.eGuildBuff.DEF).ToString();
				if (MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA.ContainsKey(key))
				{
					stringBuilder.Append(MonoSingleton<DataManager, DontDestroyable>.inst.NickName);
					stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20459));
					stringBuilder.Append(" +");
					stringBuilder.Append(MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA[key].BuffValue.ToString());
					stringBuilder.Append("%");
					stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20460));
					chatMessage_ = stringBuilder.ToString();
				}
				break;
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Decides whether the typed talk text may be sent. Empty input fails with no popup. Text
		/// caught by the chat bad-word filter fails and shows a one-button popup.
		/// </summary>
		private bool GuildHistoryPacketCheck()
		{
			if (string.IsNullOrEmpty(this._GuildHistoryData.inputText.text))
			{
				return false;
			}
			if (MonoSingleton<TableManager, DontDestroyable>.inst.BAD_WORDS_INFO_CHAT.GetFilterCheck(this._GuildHistoryData.inputText.text))
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20814), null, null, null);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Deselect events are ignored, because the toggle that loses focus also fires with false.
		/// The list is rebuilt only when the selected type really changes. Choosing the first tab
		/// sets type 0, and GetListGuildHistoryData then shows everything because that tab is on.
		/// </summary>
		private void OnValueChanged_TabBtnHistory(bool IsSelect_, Packet.DataType.eGuildHistory eGuildHistory_)
		{
			if (!IsSelect_)
			{
				return;
			}
			if (this._eGuildHistory != eGuildHistory_)
			{
				this._eGuildHistory = eGuildHistory_;
				this.SetGuildHistoryData(this.GetListGuildHistoryData());
			}
		}

		private void OnClick_BtnSend()
		{
			// Returns with no action while a packet is still in flight, so repeated clicks cannot
			// send the same talk entry twice.
			if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
			{
				return;
			}
			if (this.GuildHistoryPacketCheck())
			{
				this.SendPktGuildHistory(Packet.DataType.eGuildHistory.Talk, eGuildSystemMessage.User);
			}
		}

		private void OnInputEndEdit(string value)
		{
			// Swaps regex emoji matches for Util.replaceEmoji and writes the result back to the
			// field, so the text that is checked and sent has no matched emoji.
			value = Util.emojiRegex.Replace(value, Util.replaceEmoji);
			this._GuildHistoryData.inputText.text = value;
		}

		/// <summary>
		/// Sends the shared record by reference together with the account SN and auth key.
		/// RecvPkt_GuildHistory handles the reply.
		/// </summary>
		public void SendPkt_GuildHistory()
		{
			Packet.PKTGuildHistory pktguildHistory = new Packet.PKTGuildHistory();
			pktguildHistory.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pktguildHistory.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pktguildHistory.GuildHistoryData = this._SendPktGuildHistroyData;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktguildHistory, new Action<IPacket>(this.RecvPkt_GuildHistory));
		}

		private void RecvPkt_GuildHistory(IPacket pkt_)
		{
			Packet.PKTGuildHistoryResult pktguildHistoryResult = (Packet.PKTGuildHistoryResult)pkt_;
			Packet.PKTGuildHistoryResult.eResultCode resultCode = pktguildHistoryResult.ResultCode;
			if (resultCode == Packet.PKTGuildHistoryResult.eResultCode.SUCCEED)
			{
				// Content is overwritten with the server's returned text before the record is
				// stored, so the stored history shows the server's version.
				this._GuildHistoryData.inputText.text = string.Empty;
				this._SendPktGuildHistroyData.Content = pktguildHistoryResult.Content;
				MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(pktguildHistoryResult.Guild_SN);
				MonoSingleton<DataManager, DontDestroyable>.inst.MakeGuildHistoryDataSelect(this._SendPktGuildHistroyData);
				// When _curGuildHistoryLastIndex is above zero, the whole History panel is shown
				// again; otherwise only the list is rebuilt from the current data.
				if (this._curGuildHistoryLastIndex > 0)
				{
					this.PanelShow(eGuildMain.History);
				}
				else
				{
					this.SetGuildHistoryData(this.GetListGuildHistoryData());
				}
			}
			else if (resultCode == Packet.PKTGuildHistoryResult.eResultCode.NOT_GUILD_MEMBER)
			{
				// Clears the panel and DataManager's guild data and steps back a panel before
				// showing the result popup.
				this.GuildDataClear();
				MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<Packet.PKTGuildHistoryResult.eResultCode>(pkt_, pktguildHistoryResult.ResultCode, null, null, null);
			}
			else if (resultCode == Packet.PKTGuildHistoryResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA)
			{
				this.GuildDataClear();
				MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<Packet.PKTGuildHistoryResult.eResultCode>(pkt_, pktguildHistoryResult.ResultCode, null, null, null);
			}
			else
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<Packet.PKTGuildHistoryResult.eResultCode>(pkt_, pktguildHistoryResult.ResultCode, null, null, null);
			}
		}

		/// <summary>
		/// Fills the whole guild main view from a data-load result. A null packet leaves everything
		/// unchanged. Guild chat login uses the packet's guild name, and _isGuildJoin is set before
		/// the setters run. Each field of GuildInfoData goes to its own setter, and the member map
		/// refreshes with eGuildRefresh.All.
		/// </summary>
		public void SetGuildDataLoad(Packet.PKTGuildDataLoadResult pkt_, bool isGuildJoin_ = false)
		{
			if (pkt_ != null)
			{
				if (!MonoSingleton<DataManager, DontDestroyable>.inst.IsGuildChatLogin)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_GuildChatLogin(pkt_.GuildInfoData.GuildName);
				}
				this._isGuildJoin = isGuildJoin_;
				this.SetGuildMainEmblem(pkt_.GuildInfoData.Emblem);
				this.SetGuildMainLevel(pkt_.GuildInfoData.Level);
				this.SetGuildMainName(pkt_.GuildInfoData.GuildName);
				this.SetGuildMainPoint(pkt_.GuildInfoData.GuildPoint);
				this.SetGuildMainRank(pkt_.GuildInfoData.Rank);
				this.SetGuildMainYesterday(pkt_.GuildInfoData.YesterdayAttendanceCount);
				this.SetGuildMainToday(pkt_.GuildInfoData.TodayAttendanceCount);
				this.SetGuildMainNotice(pkt_.GuildInfoData.Notice);
				this.SetGuildMainIntro(pkt_.GuildInfoData.Introduction);
				this.SetGuildMainFreeJoin(pkt_.GuildInfoData.FreeJoin);
				this.SetGuildMainBuffLevel(pkt_.GuildInfoData.GuildBuffLevel);
				this.SetGuildMainBuffData(pkt_.GuildBuffDataMap);
				this.SetGuildMainMemberData(eGuildRefresh.All, pkt_.GuildMemberDataMap);
				this.SetGuildDropOutBtn();
				this.SetUp_Admin(pkt_);
				this.UpdateGuildAttendance();
				this.UpdateNewMark();
			}
		}

		public void SetGuildMemberAdd(Packet.Data.GuildMemberDataMap GuildMemberDataMap_)
		{
			// Uses eGuildRefresh.Select, where the full load uses All.
			this.SetGuildMainMemberData(eGuildRefresh.Select, GuildMemberDataMap_);
		}

		public void SetGuildMemberDelete(cGuildMemberData GuildMemberData_)
		{
			// List.Remove removes the first element equal to the argument and does nothing when
			// none matches. The member view is reset either way.
			MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA.Remove(GuildMemberData_);
			this.SetGuildMemberReset();
		}

		/// <summary>
		/// Level, buff level and point each update both the main view and the admin view, so the
		/// two stay in step.
		/// </summary>
		public void SetGuildLevel(int Level_)
		{
			this.SetGuildMainLevel(Level_);
			this.SetGuildAdminLevel(Level_);
		}

		public void SetGuildBuffLevel(int BuffLevel_)
		{
			this.SetGuildMainBuffLevel(BuffLevel_);
			this.SetGuildAdminBuffLevel(BuffLevel_);
		}

		public void SetGuildPoint(int Point_)
		{
			this.SetGuildMainPoint(Point_);
			this.SetGuildAdminPoint(Point_);
		}

		/// <summary>
		/// Shows or hides the race or match badge, calling SetActive only when the state changes.
		/// Other eNewMark_Guild values are ignored.
		/// </summary>
		public void SetNewMark(eNewMark_Guild type_, bool isActive_)
		{
			switch (type_)
			{
			case eNewMark_Guild.GuildRacePlayCount:
				if (isActive_ != this._GuildInfoData.tmGuildRaceBadge.gameObject.activeSelf)
				{
					this._GuildInfoData.tmGuildRaceBadge.gameObject.SetActive(isActive_);
				}
				break;
			case eNewMark_Guild.GuildMatchPlayCount:
				if (isActive_ != this._GuildInfoData.tmGuildMatchUpBadge.gameObject.activeSelf)
				{
					this._GuildInfoData.tmGuildMatchUpBadge.gameObject.SetActive(isActive_);
				}
				break;
			}
		}
	}
}
