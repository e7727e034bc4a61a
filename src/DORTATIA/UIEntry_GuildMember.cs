/*
 * Renders one guild member row from a cGuildMemberData and lets the player visit that member's
 * profile. SetUp stores the member data and applies each field through its own setter; SetUserName
 * and SetVisitBtn read the stored data rather than a parameter. The visit button sends the same
 * friend-style visit request as history rows. The reply either opens the visit panel or shows an
 * error popup.
 */
using System;
using UnityEngine;

namespace DORTATIA
{
	public class UIEntry_GuildMember : UIControl
	{	
		/// <summary>
		/// Visit button grouped with its image and label, all looked up under Button_Visit in
		/// Awake.
		/// </summary>
		private struct sBtn
		{
			public UnityEngine.UI.Button 	btn;
			public 	UnityEngine.UI.Image	img;
			public UnityEngine.UI.Text		txt;
		}

		/// <summary>
		/// Child references cached once in Awake; every setter writes through them, so Awake must
		/// run before SetUp.
		/// </summary>
		private struct sUIData
		{	// Guild Master Mark
			public Transform				tmGuildMasterMark;
			// Attendance Image
			public UnityEngine.UI.Image		imgAttendance;
			// Costume Icon
			public UnityEngine.UI.Image		imgCostumeIcon;
			// Character Grade
			public UnityEngine.UI.Image		imgCharGrade;

			// User Level Text
			public UnityEngine.UI.Text		txtUserLevel;
			// User Name Text
			public UnityEngine.UI.Text		txtUserName;
			// Last Login Text
			public UnityEngine.UI.Text		txtLastLogin;

			public	sBtn							btnInfo;

			public UnityEngine.RectTransform rectUserName;
		}
		// index
		private int _itemIdx = 0;
		
		private sUIData _UIData;

		private cGuildMemberData _GuildMemberData;

		private static readonly int	EMPTY_TIME = 0;
		/*---------------------------------------
        /   UI Unity Event
        /--------------------------------------*/
		protected override void Awake()
		{	
			base.Awake();

			_UIData.tmGuildMasterMark = Find("Group_Name/Image_GuildMasterMark");
			_UIData.imgAttendance = Find("Image_Attend").GetComponent<UnityEngine.UI.Image>();
			_UIData.imgCostumeIcon = Find("Image_Illust").GetComponent<UnityEngine.UI.Image>();
			_UIData.imgCharGrade = Find("Image_Illust/Image_Rank").GetComponent<UnityEngine.UI.Image>();
			_UIData.txtUserLevel = Find("Text_Level").GetComponent<UnityEngine.UI.Text>();
			_UIData.txtUserName = Find("Group_Name/Text_Name").GetComponent<UnityEngine.UI.Text>();
			_UIData.txtLastLogin = Find("Text_Login").GetComponent<UnityEngine.UI.Text>();
			_UIData.btnInfo.txt = Find("Button_Visit/Text_Visit").GetComponent<UnityEngine.UI.Text>();
			_UIData.btnInfo.img = Find("Button_Visit").GetComponent<UnityEngine.UI.Image>();
			_UIData.btnInfo.btn = Find("Button_Visit").GetComponent<UnityEngine.UI.Button>();
			_UIData.btnInfo.btn.onClick.AddListener(OnClick_BtnRight);

			// Cached so SetUserName can move the name without looking it up again.
			_UIData.rectUserName = _UIData.txtUserName.GetComponent<UnityEngine.RectTransform>();
		}
		
		public override void Show()
		{	
			base.Show();
			
			SetSizeDeltaToOne();
		}
		
		/*---------------------------------------
        /   외부에서 변경하는 함수
        /--------------------------------------*/
		public void SetUp(int itemidx_, cGuildMemberData GuildMemberData_)
		{	
			_itemIdx				= itemidx_;
			_GuildMemberData		= GuildMemberData_;
			
			// _GuildMemberData is assigned first because later setters read the field; null data
			// throws on the first property read here.
			SetAttendance(_GuildMemberData.ATTENDANCE);
			SetGuildMasterMark(_GuildMemberData.GRADE);
			SetCostumeIcon(_GuildMemberData.COSTUME_INDEX);
			SetCharGrade(_GuildMemberData.CHAR_GRADE);
			SetUserLevel(_GuildMemberData.LEVEL);
			SetUserName(_GuildMemberData.NICKNAME);
			SetLastTime(_GuildMemberData.LAST_LOGIN_DATE_TIME);
			SetVisitBtn();
		}

		/// <summary>
		/// Public, unlike the other setters, so it can be called alone to update the marker without
		/// touching the rest of the row.
		/// </summary>
		public void SetAttendance(bool IsAttendance_)
		{
			if (IsAttendance_)
			{	// Activate Attendance
				Extension.Show(_UIData.imgAttendance.gameObject);
			}
			else
			{	// Deactivate Attendance
				Extension.Hide(_UIData.imgAttendance.gameObject);
			}
		}
		/*---------------------------------------
		/   내부에서 변경하는 함수
		/--------------------------------------*/
		private void SetGuildMasterMark(Packet.DataType.eGuildGrade GuildGrade_)
		{
			if (GuildGrade_ == Packet.DataType.eGuildGrade.Master)
			{	// Activate Guild Master Mark
				Extension.Show(_UIData.tmGuildMasterMark.gameObject);
			}
			else
			{	// Deactivate Guild Master Mark
				Extension.Hide(_UIData.tmGuildMasterMark.gameObject);
			}
		}

		private void SetCostumeIcon(int CostumeIndex_)
		{	
			Sprite spIcon 	= MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Costume(CostumeIndex_);

			_UIData.imgCostumeIcon.sprite = spIcon;
		}

		/// <summary>
		/// Max hides the badge and loads no sprite; any other grade loads its icon and shows it.
		/// </summary>
		private void SetCharGrade(Packet.DataType.eCharacterGrade gradeType_)
		{
			if (gradeType_ == Packet.DataType.eCharacterGrade.Max)
			{	// 패치 전 사용했던 User의 경우 갱신될 때 까지 Max로 들어옴 the Dirty Fix
				Extension.Hide(_UIData.imgCharGrade.gameObject);
				return;
			}

			_UIData.imgCharGrade.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterGrade(gradeType_);

			Extension.Show(_UIData.imgCharGrade.gameObject);
		}

		private void SetUserLevel(int UserLevel_)
		{	// Levle Text
			_UIData.txtUserLevel.text = UserLevel_.ToStringLevel();
		}

		private void SetUserName(string UserName_)
		{
			// Master names sit at x 310, others at x 250, both at y 30; the grade test matches
			// SetGuildMasterMark, which shows the master mark for the same rows.
			if (_GuildMemberData.GRADE == Packet.DataType.eGuildGrade.Master)
				_UIData.rectUserName.anchoredPosition3D = new Vector3(310.00f, 30.00f, 0.00f);
			else
				_UIData.rectUserName.anchoredPosition3D = new Vector3(250.00f, 30.00f, 0.00f);

			_UIData.txtUserName.text = UserName_;
		}

		private void SetLastTime(DateTime dtTime)
		{	// Stirng 연결
			// The highest nonzero unit picks the format, then lower units follow with two-digit
			// padding; Hours and Minutes are remainders. Example: 1 day 2 hours 5 minutes gives
			// message 20212, a space, "01" plus 20307, " 02" plus 20308, " 05" plus 20309. Days of
			// 100 or more print all digits, since "00" only sets a minimum width.
			TimeSpan resutTime = DateTime.Now - dtTime;
			int 	days 		= resutTime.Days;
			int 	hours 		= resutTime.Hours;
			int 	minutes 	= resutTime.Minutes;

			if (days 	> EMPTY_TIME)
			{
				System.Text.StringBuilder _stringBuilder = new System.Text.StringBuilder();

				_stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20212));
				_stringBuilder.Append(" ");
				_stringBuilder.Append(days.ToString("00"));
				_stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20307));
				_stringBuilder.Append(" ");
				_stringBuilder.Append(hours.ToString("00"));
				_stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20308));
				_stringBuilder.Append(" ");
				_stringBuilder.Append(minutes.ToString("00"));
				_stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20309));

				_UIData.txtLastLogin.text = _stringBuilder.ToString();
			}
			else if (hours > EMPTY_TIME)
			{
				// With zero days the day part is dropped: 3 hours 7 minutes gives message 20212, "
				// 03" plus 20308, " 07" plus 20309.
				System.Text.StringBuilder _stringBuilder = new System.Text.StringBuilder();

				_stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20212));
				_stringBuilder.Append(" ");
				_stringBuilder.Append(hours.ToString("00"));
				_stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20308));
				_stringBuilder.Append(" ");
				_stringBuilder.Append(minutes.ToString("00"));
				_stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20309));

				_UIData.txtLastLogin.text = _stringBuilder.ToString();
			}
			else if (minutes > EMPTY_TIME)
			{
				System.Text.StringBuilder _stringBuilder = new System.Text.StringBuilder();

				_stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20212));
				_stringBuilder.Append(" ");
				_stringBuilder.Append(minutes.ToString("00"));
				_stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20309));

				_UIData.txtLastLogin.text = _stringBuilder.ToString();
			}
			else
			{
				// Under one minute, or a login time ahead of the local clock, prints "01" with the
				// minute text instead of zero.
				System.Text.StringBuilder _stringBuilder = new System.Text.StringBuilder();

				_stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20212));
				_stringBuilder.Append(" ");
				_stringBuilder.Append("01");
				_stringBuilder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20309));

				_UIData.txtLastLogin.text = _stringBuilder.ToString();
			}
		}
		
		private void SetVisitBtn()
		{
			// The own row gets a disabled button and every other member's is enabled again, so
			// state from earlier data does not carry over.
			if(_GuildMemberData.ACCOUNT_SN == MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN)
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
		// Button Right
		public void OnClick_BtnRight()
		{	// 중복 서버 요청 막음.
			if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
				return;
			
			// Clicks are also ignored while the guild main panel exists and reports its buff
			// direction as started.
			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.GuildMain) && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMain.IsBuffDirectionStart)
					return;

			SendPkt_GuildMemberVisit();
		}
		/*---------------------------------------
		/   Send Packet
		/--------------------------------------*/
		private void SendPkt_GuildMemberVisit()
		{	// 길드 멤버 Visit -> 친구 Visit과 동일 
			// Same friend visit packet as the history row: sender's serial and auth key, with the
			// member's serial as FriendAccountSN; the reply goes to RecvPkt_GuildMemberVisit.
			Packet.PKTFriendVisit _pktFriendVisit = new Packet.PKTFriendVisit();
			_pktFriendVisit.AccountSN 		= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			_pktFriendVisit.AuthKey 		= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			_pktFriendVisit.FriendAccountSN = _GuildMemberData.ACCOUNT_SN;
	
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(_pktFriendVisit, RecvPkt_GuildMemberVisit);
		} 
		/*---------------------------------------
		/   Recv Packet
		/--------------------------------------*/
		private void RecvPkt_GuildMemberVisit(Packet.Base.IPacket pkt_)
		{	// 길드 멤버 Visit -> 친구 Visit과 동일 
			// The cast assumes the reply is the friend visit result; another packet type throws.
			Packet.PKTFriendVisitResult _pktFriendVisitResult = (Packet.PKTFriendVisitResult)pkt_;

			switch (_pktFriendVisitResult.ResultCode)
			{
				case Packet.PKTFriendVisitResult.eResultCode.SUCCEED:
				{	// Visit 성공  
					// Read from the member data held when the reply arrives, which is the latest
					// SetUp's data, not necessarily the row that was clicked.
					long		_accountSN	= _GuildMemberData.ACCOUNT_SN;
					string		_nickName	= _GuildMemberData.NICKNAME;
				
					MonoSingleton<DataManager, DontDestroyable>.inst.SetupVisitData(eVisitType.GuildMember, 
																	_accountSN, 
																	_nickName, 
																	_pktFriendVisitResult);

					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.VisitMain);
				}
				break;

				default:
				{	
					// Any result other than SUCCEED shows a one-button popup built from the packet
					// and its code.
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(_pktFriendVisitResult, _pktFriendVisitResult.ResultCode);
				}
				break;
			}
		}
	}
}
