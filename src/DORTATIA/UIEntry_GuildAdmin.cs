/*
 * Renders one row of a guild admin list, in one of two modes: a guild member or a pending join
 * request. The row also runs the two buttons whose meaning depends on that mode. Awake caches the
 * child widgets and hooks both buttons once. One of the SetUp overloads then stores the row's data
 * and mode and fills in the icon, grade, level, name, elapsed time and button state. A click is
 * ignored while a packet is in flight. Otherwise the panel's grade-handover flag and the row's
 * mode pick the action, sometimes behind a confirm popup and a local master-grade check. Reply
 * handlers read the row's stored data again when the reply arrives, so a SetUp in between changes
 * who they act on.
 */
namespace DORTATIA
{
	using Packet;
	using Packet.Base;
	using System;
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.UI;

	/// <summary>
	/// Extends UIControl. Awake and Show call the base versions first so the base setup runs before
	/// this row touches its children.
	/// </summary>
	public class UIEntry_GuildAdmin : UIControl
	{
		/// <summary>
		/// Used as an index into btnInfo. Left is 0, which is Button_Btn1, and Right is 1, which is
		/// Button_Btn2. Max is 2, the slot count that Awake allocates.
		/// </summary>
		private enum eBtnType
		{
			Left,
			Right,
			Max
		}

		/// <summary>
		/// Pairs a button with its label, so each slot's text and enabled state are set through one
		/// index.
		/// </summary>
		private struct sBtn
		{
			public Button btn;

			public Text txt;
		}

		/// <summary>
		/// Widget references filled once in Awake. Every setter writes through them, so SetUp
		/// before Awake would hit unset references.
		/// </summary>
		private struct sUIData
		{
			public Transform tmGuildMasterMark;

			public Image imgCostumeIcon;

			public Image imgCharGrade;

			public Text txtUserLevel;

			public Text txtUserName;

			public Text txtLastLogin;

			public sBtn[] btnInfo;
		}

		/// <summary>
		/// Zero threshold for SetLastTime. A time unit is shown only when it is strictly greater
		/// than this.
		/// </summary>
		private static readonly int EMPTY_TIME = 0;

		private int _itemIdx;

		private UIEntry_GuildAdmin.sUIData _UIData;

		/// <summary>
		/// Mode set by SetUp. Member rows read _GuildMemberData and Request rows read
		/// _GuildJoinData. SetGuildMasterMark and both click handlers branch on it.
		/// </summary>
		private eGuildAdmin _eGuildAdmin;

		/// <summary>
		/// Written only by the member SetUp overload. The join overload leaves whatever an earlier
		/// member SetUp stored here.
		/// </summary>
		private cGuildMemberData _GuildMemberData;

		/// <summary>
		/// Written only by the join-request SetUp overload. Permit and reject read it when building
		/// their packets and again in their reply handlers.
		/// </summary>
		private cGuildJoinData _GuildJoinData;

		protected override void Awake()
		{
			base.Awake();
			// Paths are relative to this row. The mark is a Transform because only its GameObject
			// is shown or hidden.
			this._UIData.tmGuildMasterMark = base.Find("Group_Name/Image_GuildMasterMark");
			this._UIData.imgCostumeIcon = base.Find("Image_Illust").GetComponent<Image>();
			this._UIData.imgCharGrade = base.Find("Image_Illust/Image_Rank").GetComponent<Image>();
			this._UIData.txtUserLevel = base.Find("Text_Level").GetComponent<Text>();
			this._UIData.txtUserName = base.Find("Group_Name/Text_Name").GetComponent<Text>();
			this._UIData.txtLastLogin = base.Find("Text_Login").GetComponent<Text>();
			// Two slots: index 0 is the left button and index 1 the right, matching eBtnType.
			this._UIData.btnInfo = new UIEntry_GuildAdmin.sBtn[2];
			this._UIData.btnInfo[0].txt = base.Find("Button_Btn1/Text_Visit").GetComponent<Text>();
			this._UIData.btnInfo[0].btn = base.Find("Button_Btn1").GetComponent<Button>();
			// Listeners are added only here, once per instance. Reusing the row through SetUp does
			// not stack handlers, and each click goes to exactly one handler.
			this._UIData.btnInfo[0].btn.onClick.AddListener(new UnityAction(this.OnClick_BtnLeft));
			this._UIData.btnInfo[1].txt = base.Find("Button_Btn2/Text_Visit").GetComponent<Text>();
			this._UIData.btnInfo[1].btn = base.Find("Button_Btn2").GetComponent<Button>();
			this._UIData.btnInfo[1].btn.onClick.AddListener(new UnityAction(this.OnClick_BtnRight));
		}

		public override void Show()
		{
			base.Show();
			base.SetSizeDeltaToOne();
		}

		/// <summary>
		/// Stores the index, mode and data before any setter runs, because SetGuildMasterMark and
		/// the button setters read the fields and not the arguments. A null GuildMemberData_ throws
		/// on the COSTUME_INDEX read, after the fields are already stored. The enable rules
		/// (SetLeftBtnShow, SetRightBtnShow) run before SetGuildMemberBtn sets the labels.
		/// </summary>
		public void SetUp(int itemidx_, eGuildAdmin eGuildAdmin_, cGuildMemberData GuildMemberData_)
		{
			this._itemIdx = itemidx_;
			this._eGuildAdmin = eGuildAdmin_;
			this._GuildMemberData = GuildMemberData_;
			this.SetGuildMasterMark();
			this.SetCostumeIcon(this._GuildMemberData.COSTUME_INDEX);
			this.SetCharGrade(this._GuildMemberData.CHAR_GRADE);
			this.SetUserLevel(this._GuildMemberData.LEVEL);
			this.SetUserName(this._GuildMemberData.NICKNAME);
			this.SetLastTime(this._GuildMemberData.LAST_LOGIN_DATE_TIME);
			this.SetLeftBtnShow();
			this.SetRightBtnShow();
			this.SetGuildMemberBtn();
		}

		/// <summary>
		/// Same flow as the member overload, but REQUEST_TIME goes into the elapsed-time line.
		/// SetGuildJoinBtn replaces the member enable rules and enables both buttons. With
		/// eGuildAdmin_ set to Request, SetGuildMasterMark only hides the mark and never reads
		/// member data.
		/// </summary>
		public void SetUp(int itemidx_, eGuildAdmin eGuildAdmin_, cGuildJoinData GuildJoinData_)
		{
			this._itemIdx = itemidx_;
			this._eGuildAdmin = eGuildAdmin_;
			this._GuildJoinData = GuildJoinData_;
			this.SetGuildMasterMark();
			this.SetCostumeIcon(this._GuildJoinData.COSTUME_INDEX);
			this.SetCharGrade(this._GuildJoinData.CHAR_GRADE);
			this.SetUserLevel(this._GuildJoinData.LEVEL);
			this.SetUserName(this._GuildJoinData.NICKNAME);
			this.SetLastTime(this._GuildJoinData.REQUEST_TIME);
			this.SetGuildJoinBtn();
		}

		/// <summary>
		/// Chooses the labels from the panel's IsGuildMemberGradeState at call time. The click
		/// handlers read that same flag at click time. If the flag flips without this being called
		/// again, the labels no longer match what the buttons do.
		/// </summary>
		public void SetGuildMemberBtn()
		{
			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.IsGuildMemberGradeState)
			{
				this._UIData.btnInfo[0].txt.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20549);
				this._UIData.btnInfo[1].txt.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12095);
			}
			else
			{
				this._UIData.btnInfo[0].txt.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20468);
				this._UIData.btnInfo[1].txt.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20422);
			}
		}

		/// <summary>
		/// Member rows show the mark only when the member's GRADE is Master. Request rows always
		/// hide it. Any other eGuildAdmin value leaves the mark as it was.
		/// </summary>
		private void SetGuildMasterMark()
		{
			if (this._eGuildAdmin == eGuildAdmin.Member)
			{
				if (this._GuildMemberData.GRADE == Packet.DataType.eGuildGrade.Master)
				{
					this._UIData.tmGuildMasterMark.gameObject.Show();
				}
				else
				{
					this._UIData.tmGuildMasterMark.gameObject.Hide();
				}
			}
			else if (this._eGuildAdmin == eGuildAdmin.Request)
			{
				this._UIData.tmGuildMasterMark.gameObject.Hide();
			}
		}

		/// <summary>
		/// The sprite is assigned as returned by LoadIcon_Costume, with no check here.
		/// </summary>
		private void SetCostumeIcon(int CostumeIndex_)
		{
			Sprite sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Costume(CostumeIndex_);
			this._UIData.imgCostumeIcon.sprite = sprite;
		}

		/// <summary>
		/// eCharacterGrade.Max is treated as "no grade" and hides the badge. Any other value loads
		/// its sprite first and then shows the image, so a badge hidden by an earlier SetUp
		/// reappears.
		/// </summary>
		private void SetCharGrade(Packet.DataType.eCharacterGrade gradeType_)
		{
			if (gradeType_ == Packet.DataType.eCharacterGrade.Max)
			{
				this._UIData.imgCharGrade.gameObject.Hide();
			}
			else
			{
				this._UIData.imgCharGrade.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterGrade(gradeType_);
				this._UIData.imgCharGrade.gameObject.Show();
			}
		}

		private void SetUserLevel(int UserLevel_)
		{
			this._UIData.txtUserLevel.text = UserLevel_.ToStringLevel();
		}

		private void SetUserName(string UserName_)
		{
			this._UIData.txtUserName.text = UserName_;
		}

		private void SetLastTime(DateTime dtTime)
		{
			// Uses local DateTime.Now. Only the Days, Hours and Minutes components are read, and
			// seconds are dropped.
			TimeSpan timeSpan = DateTime.Now - dtTime;
			int days = timeSpan.Days;
			int hours = timeSpan.Hours;
			int minutes = timeSpan.Minutes;
			string empty = string.Empty;
			// Shows only the largest non-zero unit, truncated. For example, a span of 2 days 5
			// hours gives days = 2, so "2" plus the day suffix, and the 5 hours are ignored. A
			// span of 1 day 23 hours shows "1" with the day suffix.
			if (days > UIEntry_GuildAdmin.EMPTY_TIME)
			{
				string txtMessage = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20213);
				empty = (days.ToString() + txtMessage);
			}
			else if (hours > UIEntry_GuildAdmin.EMPTY_TIME)
			{
				string txtMessage2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20214);
				empty = (hours.ToString() + txtMessage2);
			}
			else if (minutes > UIEntry_GuildAdmin.EMPTY_TIME)
			{
				string txtMessage3 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20215);
				empty = (minutes.ToString() + txtMessage3);
			}
			else
			{
				// Catches anything under one minute, including a dtTime later than now, whose
				// negative span has no component above zero. The row shows a count of 1 with the
				// same suffix as the minutes branch.
				string txtMessage4 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20215);
				empty = "1" + txtMessage4;
			}
			// The final text is the prefix message, one space, then the value, for example prefix
			// + " " + "3" + hour suffix.
			string txtMessage5 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20212);
			this._UIData.txtLastLogin.text = txtMessage5 + " " + empty;
		}

		private void SetLeftBtnShow()
		{
			// Disables the left button for a Master row and for the local player's own row, by
			// AccountSN match. Every other member row is enabled. Both outcomes are set explicitly
			// so a reused row does not keep old state.
			if (this._GuildMemberData.GRADE == Packet.DataType.eGuildGrade.Master || this._GuildMemberData.ACCOUNT_SN == MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN)
			{
				this._UIData.btnInfo[(int)UIEntry_GuildAdmin.eBtnType.Left].btn.DisableEx();
			}
			else
			{
				this._UIData.btnInfo[(int)UIEntry_GuildAdmin.eBtnType.Left].btn.EnableEx();
			}
		}

		private void SetRightBtnShow()
		{
			// Only the local player's own row is disabled. Master rows keep the right button,
			// unlike the left one.
			if (this._GuildMemberData.ACCOUNT_SN == MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN)
			{
				this._UIData.btnInfo[(int)UIEntry_GuildAdmin.eBtnType.Right].btn.DisableEx();
			}
			else
			{
				this._UIData.btnInfo[(int)UIEntry_GuildAdmin.eBtnType.Right].btn.EnableEx();
			}
		}

		/// <summary>
		/// Join-request rows have fixed labels and both buttons enabled, with no grade or self
		/// check.
		/// </summary>
		private void SetGuildJoinBtn()
		{
			this._UIData.btnInfo[0].txt.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20467);
			this._UIData.btnInfo[1].txt.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12095);
			this._UIData.btnInfo[0].btn.EnableEx();
			this._UIData.btnInfo[1].btn.EnableEx();
		}

		/// <summary>
		/// The local grade check. It passes when MY_GUILD_MEMBER_DATA is null or its GRADE is
		/// Master. Otherwise it shows the NOT_GUILD_MASTER_GRADE result popup without contacting
		/// the server and returns false.
		/// </summary>
		private bool GuildForceDropOutCheck()
		{
			if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA != null && MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.GRADE != Packet.DataType.eGuildGrade.Master)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildForceDropOutResult.eResultCode>(new PKTGuildForceDropOutResult(), PKTGuildForceDropOutResult.eResultCode.NOT_GUILD_MASTER_GRADE, null, null, null);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same grade gate as the drop-out check, then a capacity check. The count of
		/// LIST_GUILD_MEMBER_DATA is compared with the table MaxCount. With 30 members and a
		/// MaxCount of 30 it shows GUILD_MEMBER_MAX_COUNT and fails; with 29 it passes.
		/// </summary>
		private bool GuildJoinPermitCheck()
		{
			if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA != null && MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.GRADE != Packet.DataType.eGuildGrade.Master)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildJoinPermitResult.eResultCode>(new PKTGuildJoinPermitResult(), PKTGuildJoinPermitResult.eResultCode.NOT_GUILD_MASTER_GRADE, null, null, null);
				return false;
			}
			int count = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA.Count;
			int maxCount = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_InfoData().MaxCount;
			if (count >= maxCount)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildJoinPermitResult.eResultCode>(new PKTGuildJoinPermitResult(), PKTGuildJoinPermitResult.eResultCode.GUILD_MEMBER_MAX_COUNT, null, null, null);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Grade gate only. It uses the reject result type so the popup shows that packet's code.
		/// </summary>
		private bool GuildJoinRejectCheck()
		{
			if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA != null && MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.GRADE != Packet.DataType.eGuildGrade.Master)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildJoinRejectResult.eResultCode>(new PKTGuildJoinRejectResult(), PKTGuildJoinRejectResult.eResultCode.NOT_GUILD_MASTER_GRADE, null, null, null);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Grade gate for the master handover. The popup uses this packet's NOT_GUILD_MASTER code.
		/// </summary>
		private bool GuildMemberGradeCheck()
		{
			if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA != null && MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.GRADE != Packet.DataType.eGuildGrade.Master)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildMemberGradeResult.eResultCode>(new PKTGuildMemberGradeResult(), PKTGuildMemberGradeResult.eResultCode.NOT_GUILD_MASTER, null, null, null);
				return false;
			}
			return true;
		}

		public void OnClick_BtnLeft()
		{
			// Drops the click while any packet is awaiting a reply, so a double tap cannot send a
			// second request.
			if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
			{
				return;
			}
			// The grade-handover state takes precedence over the row mode. In that state every
			// row's left button offers the handover.
			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.IsGuildMemberGradeState)
			{
				string txtMessage = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20579);
				string titleText = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20580);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowTwoButtonPopup(titleText, txtMessage, MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12066), null, MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12065), delegate
				{
					// The grade check runs when the popup callback fires, not when the popup
					// opens, so it sees the local grade at that moment.
					if (this.GuildMemberGradeCheck())
					{
						this.SendPkt_GuildMemberGrade();
					}
				});
			}
			else if (this._eGuildAdmin == eGuildAdmin.Member)
			{
				// Tapping your own member row does nothing here, in addition to SetLeftBtnShow
				// disabling it.
				if (this._GuildMemberData.ACCOUNT_SN != MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN)
				{
					string txtMessage2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20581);
					string titleText2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20582);
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowTwoButtonPopup(titleText2, txtMessage2, MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12066), null, MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12065), delegate
					{
						if (this.GuildForceDropOutCheck())
						{
							this.SendPkt_GuildForceDropOut();
						}
					});
				}
			}
			else if (this._eGuildAdmin == eGuildAdmin.Request && this.GuildJoinPermitCheck())
			{
				this.SendPkt_GuildJoinPermit();
			}
		}

		public void OnClick_BtnRight()
		{
			if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
			{
				return;
			}
			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.IsGuildMemberGradeState)
			{
				// In handover state the right button cancels. GuildMemberGradeBackUp runs on the
				// panel, then a notice appears, and no packet is sent.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildMemberGradeBackUp();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20550), null, null, null);
			}
			else if (this._eGuildAdmin == eGuildAdmin.Member)
			{
				// Visiting is offered only for other members. On your own row this branch does
				// nothing.
				if (this._GuildMemberData.ACCOUNT_SN != MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN)
				{
					this.SendPkt_GuildMemberVisit();
				}
			}
			else if (this._eGuildAdmin == eGuildAdmin.Request && this.GuildJoinRejectCheck())
			{
				this.SendPkt_GuildJoinReject();
			}
		}

		/// <summary>
		/// AccountSN and AuthKey identify the local player, and PeerAccountSN is this row's member.
		/// The reply goes to RecvPkt_GuildForceDropOut.
		/// </summary>
		private void SendPkt_GuildForceDropOut()
		{
			PKTGuildForceDropOut pKTGuildForceDropOut = new PKTGuildForceDropOut();
			pKTGuildForceDropOut.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pKTGuildForceDropOut.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pKTGuildForceDropOut.PeerAccountSN = this._GuildMemberData.ACCOUNT_SN;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTGuildForceDropOut, new Action<IPacket>(this.RecvPkt_GuildForceDropOut));
		}

		private void RecvPkt_GuildForceDropOut(IPacket pkt_)
		{
			// The cast assumes the reply is the matching result type. Any other packet type throws
			// InvalidCastException.
			PKTGuildForceDropOutResult pKTGuildForceDropOutResult = (PKTGuildForceDropOutResult)pkt_;
			switch (pKTGuildForceDropOutResult.ResultCode)
			{
			// On success, and on each listed failure code, the member is removed from the panel
			// and the chat drop-out notice is sent for that account. Only success shows a plain
			// message; the failures show their result code.
			case PKTGuildForceDropOutResult.eResultCode.SUCCEED:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildMemberDelete(this._GuildMemberData);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20574), null, null, null);
				MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatGuildForceDropOut(this._GuildMemberData.ACCOUNT_SN);
				break;
			case PKTGuildForceDropOutResult.eResultCode.NOT_GUILD_MEMBER:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildMemberDelete(this._GuildMemberData);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildForceDropOutResult.eResultCode>(pKTGuildForceDropOutResult, pKTGuildForceDropOutResult.ResultCode, null, null, null);
				MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatGuildForceDropOut(this._GuildMemberData.ACCOUNT_SN);
				break;
			case PKTGuildForceDropOutResult.eResultCode.OHTER_GUILD_MEMBER:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildMemberDelete(this._GuildMemberData);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildForceDropOutResult.eResultCode>(pKTGuildForceDropOutResult, pKTGuildForceDropOutResult.ResultCode, null, null, null);
				MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatGuildForceDropOut(this._GuildMemberData.ACCOUNT_SN);
				break;
			case PKTGuildForceDropOutResult.eResultCode.CANNOT_LOAD_GAME_DATA:
			case PKTGuildForceDropOutResult.eResultCode.CANNOT_FIND_MEMBER_ACCOUNT_INFO:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildMemberDelete(this._GuildMemberData);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildForceDropOutResult.eResultCode>(pKTGuildForceDropOutResult, pKTGuildForceDropOutResult.ResultCode, null, null, null);
				MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatGuildForceDropOut(this._GuildMemberData.ACCOUNT_SN);
				break;
			default:
				// Any unlisted code only shows its popup and keeps the member in the list.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildForceDropOutResult.eResultCode>(pKTGuildForceDropOutResult, pKTGuildForceDropOutResult.ResultCode, null, null, null);
				break;
			}
		}

		private void SendPkt_GuildJoinPermit()
		{
			// Built like the drop-out packet, but PeerAccountSN comes from the join request data.
			PKTGuildJoinPermit pKTGuildJoinPermit = new PKTGuildJoinPermit();
			pKTGuildJoinPermit.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pKTGuildJoinPermit.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pKTGuildJoinPermit.PeerAccountSN = this._GuildJoinData.ACCOUNT_SN;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTGuildJoinPermit, new Action<IPacket>(this.RecvPkt_GuildJoinPermit));
		}

		private void RecvPkt_GuildJoinPermit(IPacket pkt_)
		{
			PKTGuildJoinPermitResult pKTGuildJoinPermitResult = (PKTGuildJoinPermitResult)pkt_;
			switch (pKTGuildJoinPermitResult.ResultCode)
			{
			case PKTGuildJoinPermitResult.eResultCode.SUCCEED:
				// The history entry uses this row's join data, so it is sent before GuildAdminDelete
				// refills this row with the next request.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SendPktGuildHistory(Packet.DataType.eGuildHistory.System, eGuildSystemMessage.GuildJoin, this._GuildJoinData.ACCOUNT_SN, this._GuildJoinData.NICKNAME, this._GuildJoinData.LEVEL, this._GuildJoinData.COSTUME_INDEX, this._GuildJoinData.CHAR_GRADE);
				// The added members come from the server's GuildMemberDataMap in the reply, not
				// from this row's request data.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildMemberAdd(pKTGuildJoinPermitResult.GuildMemberDataMap);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildAdminDelete(this._eGuildAdmin, this._GuildJoinData);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20552), null, null, null);
				break;
			// For these codes the request is dropped from the list either way, and the result-code
			// popup explains why.
			case PKTGuildJoinPermitResult.eResultCode.OHTER_JOINED_GUILD:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildAdminDelete(this._eGuildAdmin, this._GuildJoinData);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildJoinPermitResult.eResultCode>(pKTGuildJoinPermitResult, pKTGuildJoinPermitResult.ResultCode, null, null, null);
				break;
			case PKTGuildJoinPermitResult.eResultCode.CANNOT_DELETE_GUILD_JOIN:
			case PKTGuildJoinPermitResult.eResultCode.CANNOT_DELETE_GUILD_REQUEST:
			case PKTGuildJoinPermitResult.eResultCode.CANNOT_FIND_PEER_ACCOUNT_INFO:
			case PKTGuildJoinPermitResult.eResultCode.CANNOT_LOAD_GAME_DATA:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildAdminDelete(this._eGuildAdmin, this._GuildJoinData);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildJoinPermitResult.eResultCode>(pKTGuildJoinPermitResult, pKTGuildJoinPermitResult.ResultCode, null, null, null);
				break;
			case PKTGuildJoinPermitResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
				// Clears the guild data in DataManager and on the panel, steps back one panel, and
				// only then shows the result popup.
				MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildDataClear();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildJoinPermitResult.eResultCode>(pKTGuildJoinPermitResult, pKTGuildJoinPermitResult.ResultCode, null, null, null);
				break;
			default:
				// Unlisted codes only show a popup and leave the request in the list.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildJoinPermitResult.eResultCode>(pKTGuildJoinPermitResult, pKTGuildJoinPermitResult.ResultCode, null, null, null);
				break;
			}
		}

		private void SendPkt_GuildJoinReject()
		{
			// Same shape as the permit packet, with the join request's account as the peer.
			PKTGuildJoinReject pKTGuildJoinReject = new PKTGuildJoinReject();
			pKTGuildJoinReject.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pKTGuildJoinReject.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pKTGuildJoinReject.PeerAccountSN = this._GuildJoinData.ACCOUNT_SN;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTGuildJoinReject, new Action<IPacket>(this.RecvPkt_GuildJoinReject));
		}

		private void RecvPkt_GuildJoinReject(IPacket pkt_)
		{
			PKTGuildJoinRejectResult pKTGuildJoinRejectResult = (PKTGuildJoinRejectResult)pkt_;
			switch (pKTGuildJoinRejectResult.ResultCode)
			{
			case PKTGuildJoinRejectResult.eResultCode.SUCCEED:
				// Success and the listed failures both remove the request from the list. Only the
				// popup differs.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildAdminDelete(this._eGuildAdmin, this._GuildJoinData);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20551), null, null, null);
				break;
			case PKTGuildJoinRejectResult.eResultCode.CANNOT_LOAD_GAME_DATA:
			case PKTGuildJoinRejectResult.eResultCode.CANNOT_DELETE_GUILD_JOIN:
			case PKTGuildJoinRejectResult.eResultCode.CANNOT_DELETE_GUILD_REQUEST:
			case PKTGuildJoinRejectResult.eResultCode.CANNOT_FIND_PEER_ACCOUNT_INFO:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildAdminDelete(this._eGuildAdmin, this._GuildJoinData);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildJoinRejectResult.eResultCode>(pKTGuildJoinRejectResult, pKTGuildJoinRejectResult.ResultCode, null, null, null);
				break;
			case PKTGuildJoinRejectResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
				// Same teardown as in the permit handler: data cleared in DataManager and on the
				// panel, then back one panel, then the popup.
				MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.GuildDataClear();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildJoinRejectResult.eResultCode>(pKTGuildJoinRejectResult, pKTGuildJoinRejectResult.ResultCode, null, null, null);
				break;
			default:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildJoinRejectResult.eResultCode>(pKTGuildJoinRejectResult, pKTGuildJoinRejectResult.ResultCode, null, null, null);
				break;
			}
		}

		private void SendPkt_GuildMemberGrade()
		{
			PKTGuildMemberGrade pKTGuildMemberGrade = new PKTGuildMemberGrade();
			pKTGuildMemberGrade.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pKTGuildMemberGrade.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pKTGuildMemberGrade.MemberAccountSN = this._GuildMemberData.ACCOUNT_SN;
			// Asks the server to set this row's member to Master, which is the handover started
			// from the left button in grade state.
			pKTGuildMemberGrade.MemberGrade = Packet.DataType.eGuildGrade.Master;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTGuildMemberGrade, new Action<IPacket>(this.RecvPkt_GuildMemberGrade));
		}

		private void RecvPkt_GuildMemberGrade(IPacket pkt_)
		{
			PKTGuildMemberGradeResult pKTGuildMemberGradeResult = (PKTGuildMemberGradeResult)pkt_;
			switch (pKTGuildMemberGradeResult.ResultCode)
			{
			case PKTGuildMemberGradeResult.eResultCode.SUCCEED:
				// The handover flag is cleared first. The panel refreshes that follow (tab, admin
				// tab, drop-out button, member reset) then see the normal state, and later clicks
				// take the normal paths.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.IsGuildMemberGradeState = false;
				MonoSingleton<DataManager, DontDestroyable>.inst.SetGuildMemberGrade(this._GuildMemberData);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetTabBtn(eGuildMain.Info);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildAdminTabBtn();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildDropOutBtn();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildMemberReset();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20575), null, null, null);
				// The history entry is sent last, using this row's member data.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SendPktGuildHistory(Packet.DataType.eGuildHistory.System, eGuildSystemMessage.GuildMasterGrade, this._GuildMemberData.ACCOUNT_SN, this._GuildMemberData.NICKNAME, this._GuildMemberData.LEVEL, this._GuildMemberData.COSTUME_INDEX, this._GuildMemberData.CHAR_GRADE);
				break;
			case PKTGuildMemberGradeResult.eResultCode.CANNOT_LOAD_GAME_DATA:
				// This failure also removes the member from the panel list.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.SetGuildMemberDelete(this._GuildMemberData);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildMemberGradeResult.eResultCode>(pKTGuildMemberGradeResult, pKTGuildMemberGradeResult.ResultCode, null, null, null);
				break;
			default:
				// Other codes leave the handover flag set, so the panel stays in handover state.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildMemberGradeResult.eResultCode>(pKTGuildMemberGradeResult, pKTGuildMemberGradeResult.ResultCode, null, null, null);
				break;
			}
		}

		private void SendPkt_GuildMemberVisit()
		{
			// Reuses the friend visit packet, with this member's account in FriendAccountSN.
			PKTFriendVisit pKTFriendVisit = new PKTFriendVisit();
			pKTFriendVisit.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pKTFriendVisit.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pKTFriendVisit.FriendAccountSN = this._GuildMemberData.ACCOUNT_SN;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTFriendVisit, new Action<IPacket>(this.RecvPkt_GuildMemberVisit));
		}

		private void RecvPkt_GuildMemberVisit(IPacket pkt_)
		{
			PKTFriendVisitResult pKTFriendVisitResult = (PKTFriendVisitResult)pkt_;
			switch (pKTFriendVisitResult.ResultCode)
			{
			case PKTFriendVisitResult.eResultCode.SUCCEED:
			{
				// The account and nickname are read from the row when the reply arrives, not from
				// the packet, and are passed with the reply to SetupVisitData before VisitMain
				// opens with no arguments.
				long friend_AccountSN = this._GuildMemberData.ACCOUNT_SN;
				string nickName = this._GuildMemberData.NICKNAME;
				MonoSingleton<DataManager, DontDestroyable>.inst.SetupVisitData(eVisitType.GuildMember, friend_AccountSN, nickName, pKTFriendVisitResult);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.VisitMain, new object[0]);
				break;
			}
			default:
				// Any non-success code only shows its popup, and no panel is opened.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTFriendVisitResult.eResultCode>(pKTFriendVisitResult, pKTFriendVisitResult.ResultCode, null, null, null);
				break;
			}
		}
	}
}
