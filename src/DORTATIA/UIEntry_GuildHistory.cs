/*
 * Renders one guild history row, either a member's Talk message or a system notice, and lets the
 * player open that member's profile. SetUp stores the row data and then runs setters that each
 * read it, switching rich text, master mark, title and name on whether the row is a Talk. The info
 * button sends a friend-style visit request. The reply handler either stores visit data and opens
 * the visit panel, or shows an error popup.
 */
using System;
using UnityEngine;

namespace DORTATIA
{
	public class UIEntry_GuildHistory : UIControl
	{	
		/// <summary>
		/// Button paired with its label, so the label can be rewritten per row type.
		/// </summary>
		private struct sBtn
		{
			public UnityEngine.UI.Button	btn;
			public	UnityEngine.UI.Text		txt;
		}

		/// <summary>
		/// Child widget references cached once in Awake and reused by every SetUp.
		/// </summary>
		private struct sUIDAta
		{	
			public Transform 			tmGuildMark;
			// Costume Image
			public UnityEngine.UI.Image		imgIcon;
			// Character Grade Image
			public UnityEngine.UI.Image		imgCharGrade;

			public UnityEngine.UI.Text		txtTitle;

			public UnityEngine.UI.Text		txtName;

			public UnityEngine.UI.Text		txtSubTitle;
			// Time Text
			public UnityEngine.UI.Text		txtTime;

			public	sBtn	btnInfo;
		}
		// index
		private int _itemIdx = 0;
		private sUIDAta _UIData;
		
		private cGuildHistoryData _GuildHistoryData;

		/// <summary>
		/// Zero threshold for the day, hour and minute components in SetTime; a component must
		/// exceed it to be shown.
		/// </summary>
		private static readonly int	EMPTY_TIME = 0;
		/*---------------------------------------
        /   UI Unity Event
        /--------------------------------------*/
		protected override void Awake()
		{	
			base.Awake();

			_UIData.tmGuildMark = Find("Group_Name/Image_GuildMasterMark");
			_UIData.imgIcon = Find("Image_Illust").GetComponent<UnityEngine.UI.Image>();
			_UIData.imgCharGrade = Find("Image_Illust/Image_Rank").GetComponent<UnityEngine.UI.Image>();
			_UIData.txtTitle = Find("Group_Name/Text_Level").GetComponent<UnityEngine.UI.Text>();
			_UIData.txtName = Find("Group_Name/Text_Name").GetComponent<UnityEngine.UI.Text>();
			_UIData.txtSubTitle = Find("Text_History").GetComponent<UnityEngine.UI.Text>();
			_UIData.txtTime = Find("Text_Time").GetComponent<UnityEngine.UI.Text>();
			_UIData.btnInfo.btn = Find("Button_Icon").GetComponent<UnityEngine.UI.Button>();
			_UIData.btnInfo.txt = Find("Button_Icon/Text_Icon").GetComponent<UnityEngine.UI.Text>();
			_UIData.btnInfo.btn.onClick.AddListener(OnClick_BtnEvent);
		}
		
		public override void Show()
		{	
			base.Show();
			
			SetSizeDeltaToOne();
		}
		
		/*---------------------------------------
        /   외부에서 변경하는 함수
        /--------------------------------------*/
		public void SetUp(int itemIdx_, cGuildHistoryData GuildHistoryData_)
		{	
			_itemIdx = itemIdx_;
			_GuildHistoryData = GuildHistoryData_;

			// Every setter reads _GuildHistoryData, so it is assigned before them; a null argument
			// throws in SetRichText.
			SetRichText();
			SetGuildMasterMark();
			SetCostumeIcon();
			SetCharGrade();
			SetTitle();
			SetSubTitle();
			SetTime();
			SetButton();
			SetVisitBtn();
		}
		/*---------------------------------------
		/   내부에서 변경하는 함수
		/--------------------------------------*/
		private void SetRichText()
		{	// Talk
			// Both branches set the flags explicitly, so the previous row type's setting never
			// carries into this one.
			if (_GuildHistoryData.HISTORY_TYPE == Packet.DataType.eGuildHistory.Talk)
			{	// 가입 히스토리에 아무런 이상이 없지만 RichText가 Tag형태로 처리를 하도록 되어 있어서 막아둠
				_UIData.txtTitle.supportRichText = false;
				_UIData.txtSubTitle.supportRichText = false;
			}
			else
			{
				_UIData.txtTitle.supportRichText = true;
				_UIData.txtSubTitle.supportRichText = true;
			}
		}

		private void SetGuildMasterMark()
		{
			// Hidden first, so it stays hidden for non-Talk rows and for talkers not found as
			// master.
			Extension.Hide(_UIData.tmGuildMark.gameObject);

			if (_GuildHistoryData.HISTORY_TYPE == Packet.DataType.eGuildHistory.Talk)
			{
				long 	currentAccount	= _GuildHistoryData.ACCOUNT_SN;

				// Linear scan of the cached member list that skips null entries and stops at the
				// first entry matching the talker's account with Master grade; a talker absent
				// from the list gets no mark.
				for (int i = 0; i < MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA.Count; ++i)
				{	// currentAccount Index
					cGuildMemberData memberData = MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_MEMBER_DATA[i];
					
					if (memberData == null)
						continue;
	
					if (currentAccount == memberData.ACCOUNT_SN && memberData.GRADE == Packet.DataType.eGuildGrade.Master)
					{
						Extension.Show(_UIData.tmGuildMark.gameObject);						
						break;
					}
				}
			}
		}

		private void SetCostumeIcon()
		{	
			Sprite spIcon = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Costume(_GuildHistoryData.COSTUME_INDEX);

			_UIData.imgIcon.sprite = spIcon;
		}

		private void SetCharGrade()
		{
			// Max is treated as no grade: the badge is hidden and no sprite is loaded.
			if (_GuildHistoryData.CHAR_GRADE == Packet.DataType.eCharacterGrade.Max)
			{	// 패치 전 사용했던 User의 경우 갱신될 때 까지 Max로 들어옴 the Dirty Fix
				Extension.Hide(_UIData.imgCharGrade.gameObject);
				return;
			}

			_UIData.imgCharGrade.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterGrade(_GuildHistoryData.CHAR_GRADE);

			Extension.Show(_UIData.imgCharGrade.gameObject);
		}

		private void SetTitle()
		{
			// Talk rows show the level in the title slot and the nickname in a separate name text;
			// other rows put table message 20414 in the title and hide the name.
			if (_GuildHistoryData.HISTORY_TYPE == Packet.DataType.eGuildHistory.Talk)
			{	// 톡일 경우 Level 표시
				_UIData.txtTitle.text = _GuildHistoryData.CHARACTER_LEVEL.ToStringLevel();
				// 톡일 경우 닉네임 표시
				_UIData.txtName.text = _GuildHistoryData.NICKNAME;
				// Text_Name 오픈
				Extension.Show(_UIData.txtName.gameObject);
			}
			else
			{
				_UIData.txtTitle.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20414);
				// Text_Name 닫기
				Extension.Hide(_UIData.txtName.gameObject);
			}
		}

		private void SetSubTitle()
		{	// Content
			_UIData.txtSubTitle.text = _GuildHistoryData.CONTENT;
		}
		
		private void SetTime()
		{	// Reg_Time
			// Only the largest nonzero unit is shown, and Hours and Minutes are remainders, not
			// totals. Example: 2 days 5 hours gives "2" plus message 20213; 3 hours 40 minutes
			// gives "3" plus message 20214.
			TimeSpan resultTime = DateTime.Now - _GuildHistoryData.REG_TIME;
			int 	days 		= resultTime.Days;
			int 	hours 		= resultTime.Hours;
			int 	minutes 	= resultTime.Minutes;

			if (days 	> EMPTY_TIME)
			{
				string sDays = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20213);
				_UIData.txtTime.text = days.ToString() + sDays;
			}
			else if (hours > EMPTY_TIME)
			{
				string sHours = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20214);
				_UIData.txtTime.text = hours.ToString() + sHours;
			}
			else if (minutes > EMPTY_TIME)
			{
				string sMinutes = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20215);
				_UIData.txtTime.text = minutes.ToString() + sMinutes;
			}
			else
			{
				// Under one minute, or a registration time later than the local clock (all
				// components zero or negative), shows "1" plus the minute text.
				string sMinutes = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20215);
				_UIData.txtTime.text = "1" + sMinutes;
			}
		}
		
		private void SetButton()
		{	// Btn Talk
			// Talk rows label the button with message 20422 and System rows clear it; any other
			// type leaves the label as it was.
			if (_GuildHistoryData.HISTORY_TYPE == Packet.DataType.eGuildHistory.Talk)
			{
				_UIData.btnInfo.txt.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20422);
			}
			else if (_GuildHistoryData.HISTORY_TYPE == Packet.DataType.eGuildHistory.System)
			{
				_UIData.btnInfo.txt.text = string.Empty;
			}
		}

		private void SetVisitBtn()
		{
			// Compared by account serial number against the logged-in account.
			if (_GuildHistoryData.ACCOUNT_SN ==  MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN)
			{	// 본인이  Visit 하려고하면 막음
				_UIData.btnInfo.btn.DisableEx();
			}
			else
			{	// 타인에게 Visit은 풀어줌
				_UIData.btnInfo.btn.EnableEx();
			}
		}
		/*---------------------------------------
		/   Event
		/--------------------------------------*/

		// Button Profile Visit
		public void OnClick_BtnEvent()
		{	// 중복 서버 요청 막음.
			if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
				return;

			// Repeats SetVisitBtn's check at click time, so the player's own row never sends a
			// request.
			if (_GuildHistoryData.ACCOUNT_SN != MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN)
			{	// Send Packet
				SendPkt_GuildMemberVisit();
			}
		}
		/*---------------------------------------
		/   Send Packet
		/--------------------------------------*/
		private void SendPkt_GuildMemberVisit()
		{	// 길드 멤버 Visit -> 친구 Visit과 동일 
			// Reuses the friend visit packet: own serial and auth key identify the sender,
			// FriendAccountSN the member to visit, and RecvPkt_GuildMemberVisit is registered as
			// the reply handler.
			Packet.PKTFriendVisit _pktFriendVisit = new Packet.PKTFriendVisit();
			_pktFriendVisit.AccountSN 		= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			_pktFriendVisit.AuthKey 		= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			_pktFriendVisit.FriendAccountSN = _GuildHistoryData.ACCOUNT_SN;
			
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(_pktFriendVisit, RecvPkt_GuildMemberVisit);
		} 
		/*---------------------------------------
		/   Recv Packet
		/--------------------------------------*/
		private void RecvPkt_GuildMemberVisit(Packet.Base.IPacket pkt_)
		{	// 길드 멤버 Visit -> 친구 Visit과 동일 
			// The cast assumes the reply is the friend visit result; any other packet type throws
			// here.
			Packet.PKTFriendVisitResult _pktFriendVisitResult = (Packet.PKTFriendVisitResult)pkt_;

			switch (_pktFriendVisitResult.ResultCode)
			{
				case Packet.PKTFriendVisitResult.eResultCode.SUCCEED:
				{	// Visit 성공  
					// Account and nickname come from the row data held when the reply arrives, so
					// a SetUp in between changes whose visit is recorded.
					long		_accountSN	= _GuildHistoryData.ACCOUNT_SN;
					string		_nickName	= _GuildHistoryData.NICKNAME;
				
					MonoSingleton<DataManager, DontDestroyable>.inst.SetupVisitData(eVisitType.GuildMember, 
																	_accountSN, 
																	_nickName, 
																	_pktFriendVisitResult);

					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.VisitMain);
				}
				break;

				default:
				{	
					// Every result code other than SUCCEED goes to a one-button popup built from
					// the result packet and its code.
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(_pktFriendVisitResult, _pktFriendVisitResult.ResultCode);
				}
				break;
			}
		}
	}
}
