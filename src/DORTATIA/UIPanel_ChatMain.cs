/*
 * Runs the chat window: it keeps a pool of chat-line entries for each chat group, sends incoming
 * say notifications to the Normal or Guild pool, and sends the player's typed text after
 * validation and flood checks. Incoming lines go through ChatMsgPool, which stores them in the
 * shared DataManager store and either creates a new entry or reuses one once the group's cap is
 * reached. The player's own messages are timestamped when the server echoes them back, and
 * CheckChatPaper reads those times to decide whether to block sending for a countdown that
 * MainUpdate ticks down. Show calls SetUp to pick the active tab from the guild state, while Hide
 * and Close clear the battle-stage chat flag.
 */
namespace DORTATIA
{
	using UnityEngine;
	using UnityEngine.UI;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class UIPanel_ChatMain : UIPanel
	{
		public bool IsAllChatMsg
		{
			get
			{
				return _isAllChatMsg;
			}
			private set
			{

			}
		}

		/// <summary>
		/// Cap on line entries per chat group, indexed by eChatGroup; once a group's list reaches
		/// it, ChatMsgPool reuses entries instead of creating new ones.
		/// </summary>
		private readonly static int[] MAX_CHAT_MSG = new int[] { 50, 50 };

		/// <summary>
		/// Flood thresholds: index 0 is the message count for the rapid-burst check and index 1 is
		/// the count for the repeated-text check. Each count pairs with the time window at the same
		/// index in CHAT_PAPER_TIME_CHECK, in seconds.
		/// </summary>
		private readonly static int[] CHAT_PAPER_COUNT_CHECK = new int[] { 10, 5 };
		private readonly static float[] CHAT_PAPER_TIME_CHECK = new float[] { 10.0f, 7.0f };
		/// <summary>
		/// Length in seconds of the send block that SetChatPaper starts and MainUpdate counts down.
		/// </summary>
		private readonly static float MAX_CHAT_BLOCK_TIME = 30.0f;

		/// <summary> 채팅 Group Transform </summary>
		private Transform[] _tmGroup = new Transform[(int)eChatGroup.Max];

		/// <summary> 채팅창 Content Transform </summary>
		private Transform[] _tmContent = new Transform[(int)eChatGroup.Max];

		/// <summary> 배경 </summary>
		private Image _imgBackground;

		/// <summary> 채팅창 닫기 버튼 </summary>
		private Button _btnClose;

		/// <summary> 채팅 입력창 </summary>
		private InputField _inputMsg;

		/// <summary> 채팅 입력 버튼 </summary>
		private Button _btnSend;

		/// <summary> 채팅창 스크롤바 </summary>
		private Scrollbar[] _Scrollbar = new Scrollbar[(int)eChatGroup.Max];

		/// <summary> 탭버튼 </summary>
		private Toggle[] _tgTabBtn = new Toggle[(int)eChatGroup.Max];

		/// <summary> 채널 입력 </summary>
		private Button _btnChannel;

		/// <summary> 채널 정보 </summary>
		private Text _txtChannel;

		/// <summary>
		/// Line entries created so far for each group. They are reused in rotation, so list order
		/// stops matching display order once reuse starts.
		/// </summary>
		private Dictionary<eChatGroup, List<UIEntry_ChatLine>> _dicEntryChat = new Dictionary<eChatGroup, List<UIEntry_ChatLine>>();

		/// <summary> 내가친 채팅 </summary>
		private struct sMyMsgInfo
		{
			public string message;
			public DateTime dtInputTime;
		}
		/// <summary>
		/// Scratch value that is filled and then added to the list; because the struct is a value
		/// type, each Add stores its own copy.
		/// </summary>
		private sMyMsgInfo _myMsgInfo = new sMyMsgInfo();

		/// <summary> 스팸 채팅 </summary>
		private List<sMyMsgInfo> _listMyMsgInputTime = new List<sMyMsgInfo>();

		/// <summary> 도배 정보 기록 </summary>
		private struct sPaperInfo
		{
			public bool isPaper;
			public float paperTime;
		}
		/// <summary>
		/// While isPaper is set, sends are refused and paperTime holds the remaining block seconds.
		/// </summary>
		private sPaperInfo _paperInfo = new sPaperInfo();
		/// <summary>
		/// Last whole second of realtimeSinceStartup seen by MainUpdate, used to decrement
		/// paperTime when the second changes.
		/// </summary>
		private float _oneSecondCheck = 0.0f;

		/// <summary> 채팅 Pool 인덱스 Max는 line pool 개수 </summary>
		private int[] _arrChatMsgPoolIdx = new int[(int)eChatGroup.Max]; // Default Value 0

		/// <summary> 엔트리 채팅 정보(보스/월드보스 랭커 클릭 후) </summary>
		private Packet.PKTSayNotifyResult _entryChatLineData;

		/// <summary> AllChatMsg 중일 때 스크롤바를 처음으로 올린다 </summary>
		private bool _isAllChatMsg;

		/// <summary>
		/// Finds child UI objects by hierarchy path and wires their listeners; the paths must match
		/// the prefab, and each array slot is filled at its eChatGroup index. Chat input starts
		/// disabled and is enabled later by SetUp when chat login is complete.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();

			_imgBackground = Find<Image>("Image_Background");

			// Group
			_tmGroup[(int)eChatGroup.Normal] = Find("Group_Chat/Mask_Chat/Normal");
			_tmGroup[(int)eChatGroup.Guild] = Find("Group_Chat/Mask_Chat/Guild");

			// Content
			_tmContent[(int)eChatGroup.Normal] = Find("Group_Chat/Mask_Chat/Normal/Grid/Content");
			_tmContent[(int)eChatGroup.Guild] = Find("Group_Chat/Mask_Chat/Guild/Grid/Content");

			// ScrollBar
			_Scrollbar[(int)eChatGroup.Normal] = Find("Group_Chat/Mask_Chat/Normal/Scrollbar").GetComponent<Scrollbar>();
			_Scrollbar[(int)eChatGroup.Guild] = Find("Group_Chat/Mask_Chat/Guild/Scrollbar").GetComponent<Scrollbar>();

			// Toggle Tab Btn
			_tgTabBtn[(int)eChatGroup.Normal] = Find("Group_Chat/ToggleGroup_ItemType/Toggle_ItemType_01").GetComponent<Toggle>();
			_tgTabBtn[(int)eChatGroup.Guild] = Find("Group_Chat/ToggleGroup_ItemType/Toggle_ItemType_02").GetComponent<Toggle>();

			// Each tab passes its own group to the shared handler, which ignores the deselect
			// event.
			_tgTabBtn[(int)eChatGroup.Normal].onValueChanged.AddListener((bool IsSelect_) =>
			{
				OnValueChanged_TabBtnChat(IsSelect_, eChatGroup.Normal);
			});

			_tgTabBtn[(int)eChatGroup.Guild].onValueChanged.AddListener((bool IsSelect_) =>
			{
				OnValueChanged_TabBtnChat(IsSelect_, eChatGroup.Guild);
			});

			// Close
			_btnClose = Find("Group_Chat/Button_Close").GetComponent<Button>();
			_btnClose.onClick.AddListener(OnClick_BtnClose);

			// Send
			_btnSend = Find("Group_Chat/Button_Enter").GetComponent<Button>();
			_btnSend.onClick.AddListener(OnClick_BtnSend);

			// Channel
			_txtChannel = Find("Group_Chat/Button_Channel/Text").GetComponent<Text>();
			_btnChannel = Find("Group_Chat/Button_Channel").GetComponent<Button>();
			_btnChannel.onClick.AddListener(OnClick_BtnChannel);

			// InputField
			_inputMsg = Find("Group_Chat/InputField").GetComponent<InputField>();
			_inputMsg.onEndEdit.AddListener(OnInputEndEdit);

			// Both groups need a list here because SetAllChatMsg and ChatMsgPool skip any group
			// missing from the dictionary.
			_dicEntryChat.Add(eChatGroup.Normal, new List<UIEntry_ChatLine>());
			_dicEntryChat.Add(eChatGroup.Guild, new List<UIEntry_ChatLine>());

			// 채팅 보내기 시도를 하더라도 Login전이면 채팅 막기
			EnableChatEventMethod(false);

			_inputMsg.characterLimit = 150;
		}

		/// <summary>
		/// Builds line entries for every message already stored in DataManager, so the window opens
		/// with its history; _isAllChatMsg is raised only for the length of that call.
		/// </summary>
		protected override void Start()
		{
			base.Start();

			// Chat AddChat Pool Object Create
			_isAllChatMsg = true;
			SetAllChatMsg();
			_isAllChatMsg = false;
		}

		/// <summary>
		/// The chat-line entry asset must be loaded before use, because both SetAllChatMsg and
		/// ChatMsgPool instantiate it.
		/// </summary>
		public override IEnumerator Load(params object[] args_)
		{
			yield return StartCoroutine(MonoSingleton<AssetManager>.inst.LoadEntryAsync<UIEntry_ChatLine>());
		}

		public override void Show()
		{
			base.Show();

			SetSizeDeltaToOne();
			this.gameObject.Show();

			SetUp();
		}

		/// <summary>
		/// In battle, while the stage chat flag is set, the panel is not hidden, so hiding a parent
		/// panel cannot close an open stage chat. Otherwise it hides, updates the battle flag
		/// through SetChatState, and resets the input and scroll.
		/// </summary>
		public override void Hide()
		{
			if (MonoSingleton<UIManager>.inst.IsInstantScene(eSceneType.Battle) &&
				MonoSingleton<UIManager>.inst.CanvasBattle.IsInitBattlePanel &&
				MonoSingleton<DataManager>.inst.IsStageChat)
			{
				// 스테이지가 채팅중일 때는 상위 Panel들이 Hide될 수 있으므로 Hide하지 않는다.
				return;
			}

			this.gameObject.Hide();

			SetChatState(eChatState.Hide);
			Clear();
		}
		
		/// <summary>
		/// Counts the flood block down by one each time the whole-second value of
		/// realtimeSinceStartup changes. Example: with paperTime 30 and frames at 4.9s, 5.0s and
		/// 5.4s, only the step from 4 to 5 decrements, giving 29; the block lifts once paperTime
		/// reaches 0.
		/// </summary>
		public override void MainUpdate()
		{
			base.MainUpdate();

			if (_paperInfo.isPaper)
			{
				int iTime = (int)Time.realtimeSinceStartup;
				if (iTime != _oneSecondCheck)
				{
					_paperInfo.paperTime--;
					
					if (_paperInfo.paperTime <= 0)
					{
						_paperInfo.isPaper = false;
					}
				}

				_oneSecondCheck = iTime;
			}
		}

		/// <summary>
		/// Sends the notification to the guild pool for the three guild message types and to the
		/// normal pool for all others. When the sender is this account, plain Normal and Guild
		/// messages are logged with the local receipt time for the flood check, then the input is
		/// cleared.
		/// </summary>
		public void RecvPkt_SayNotify(Packet.PKTSayNotifyResult pkt_)
		{
			if (pkt_.ChatMessageType == Packet.DataType.eChatMessageType.Guild ||
				pkt_.ChatMessageType == Packet.DataType.eChatMessageType.GuildLink ||
				pkt_.ChatMessageType == Packet.DataType.eChatMessageType.GuildSystem)
			{
				// 길드 채팅 정보
				ChatMsgPool(eChatGroup.Guild, pkt_);
			}
			else
			{
				// 일반 전체 채팅 정보
				ChatMsgPool(eChatGroup.Normal, pkt_);
			}

			// 내가 보낸 채팅 정보
			if (pkt_.AccountSN == MonoSingleton<DataManager>.inst.AccountSN)
			{
				// Flood history is built from server echoes, not from the send button, so a
				// message counts only once the server sends it back.
				if (pkt_.ChatMessageType == Packet.DataType.eChatMessageType.Normal ||
					pkt_.ChatMessageType == Packet.DataType.eChatMessageType.Guild)
				{
					// Pkt로 받아본적이 없는 일반 채팅, 길드 채팅만 Input 정보 추가
					_myMsgInfo.message = pkt_.Message;
					_myMsgInfo.dtInputTime = DateTime.Now;
					_listMyMsgInputTime.Add(_myMsgInfo);
				}
				
				Clear();
			}
		}

		/// <summary>
		/// A guild SN of 0 means no guild, so the Guild tab becomes non-interactive.
		/// </summary>
		public void CheckGuildJoin()
		{
			long GUILD_SN = MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;
			if (GUILD_SN == 0)
			{
				_tgTabBtn[(int)eChatGroup.Guild].interactable = false;
			}
			else
			{
				_tgTabBtn[(int)eChatGroup.Guild].interactable = true;
			}
		}

		/// <summary>
		/// Turns on the chosen tab and its group object, turns off the others, then refreshes the
		/// channel label. Setting isOn raises the tab listener when the value changes, and that
		/// listener updates CurChatGroupType if it differs.
		/// </summary>
		public void ChangeChatGroup(eChatGroup chatGroupType_)
		{
			for (int i = 0; i < (int)eChatGroup.Max; ++i)
			{
				bool isOn = i == (int)chatGroupType_;

				_tgTabBtn[i].isOn = isOn;
				_tmGroup[i].gameObject.SetActive(isOn);
			}

			ChannelChange(chatGroupType_);
		}

		/// <summary>
		/// The label shows the normal room name or the guild room name, followed by a table text.
		/// </summary>
		public void ChannelChange(eChatGroup chatGroupType_)
		{
			string chatRoomName = chatGroupType_ == eChatGroup.Normal ? MonoSingleton<DataManager>.inst.ChatRoomName : MonoSingleton<DataManager>.inst.GuildChatRoomName;
			_txtChannel.text = chatRoomName + " " + MonoSingleton<TableManager>.inst.GetTxtMessage(20608);
		}

		/// <summary>
		/// 로그인 Response 받기 전까지 Input, Btn 비활성화
		/// </summary>
		public void EnableChatEventMethod(bool isEnable_)
		{
			_inputMsg.enabled = isEnable_;
			_btnSend.enabled = isEnable_;
			_btnChannel.enabled = isEnable_;
		}

		/// <summary>
		/// Refreshes the label for normal chat and posts a local channel-change line into the
		/// normal pool.
		/// </summary>
		public void ChangeChannel()
		{
			ChannelChange(eChatGroup.Normal);
			SendChannelMsg(eChatGroup.Normal);
		}

		/// <summary>
		/// Empties the input and shows only the group that matches DataManager's CurChatGroupType,
		/// setting that group's scrollbar to 0. It reads the current group from DataManager, not
		/// from the tabs.
		/// </summary>
		public void Clear()
		{
			_inputMsg.text = string.Empty;

			for (int i = 0; i < _tmGroup.Length; ++i)
			{
				if (i == (int)MonoSingleton<DataManager>.inst.CurChatGroupType)
				{
					_tmGroup[i].gameObject.Show();
					_Scrollbar[(int)MonoSingleton<DataManager>.inst.CurChatGroupType].value = 0.0f;
				}
				else
					_tmGroup[i].gameObject.Hide();
			}
		}

		/// <summary>
		/// SetUp reopens the character-info popup with this stored packet when the panel is shown
		/// in the lobby while that popup is current.
		/// </summary>
		public void SetEntryChatLine(Packet.PKTSayNotifyResult pkt_)
		{
			_entryChatLineData = pkt_;
		}

		/// <summary>
		/// Order matters: tab interactivity is set before the group is chosen. A guild member on
		/// the Guild tab without guild chat login only triggers a login request and no group
		/// switch. Input is enabled only when chat login is complete; otherwise it stays disabled
		/// from Awake.
		/// </summary>
		private void SetUp()
		{
			if (MonoSingleton<UIManager>.inst.IsInstantScene(eSceneType.Lobby) == true)
				_imgBackground.SetColor(0x00, 0x00, 0x00, 0xFF);
			else if (MonoSingleton<UIManager>.inst.IsInstantScene(eSceneType.Battle) == true)
				_imgBackground.SetColor(0x00, 0x00, 0x00, 0x96);

			// 길드 가입 여부에 따라 탭 여부 설정.
			CheckGuildJoin();
			long GUILD_SN = MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;
			if (GUILD_SN == 0)
			{
				// 길드 미가입자 = 길드 채팅탭 Block
				ChangeChatGroup(eChatGroup.Normal);
			}
			else if (MonoSingleton<DataManager>.inst.CurChatGroupType == eChatGroup.Guild &&
					MonoSingleton<DataManager>.inst.IsGuildChatLogin == false)
			{
				MonoSingleton<DataManager>.inst.SendPkt_GuildChatLogin(MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_NAME);
			}
			else
			{
				ChangeChatGroup(MonoSingleton<DataManager>.inst.CurChatGroupType);
			}

			if (MonoSingleton<DataManager>.inst.IsChatLogin == true)
			{
				EnableChatEventMethod(true);
			}

			if (_entryChatLineData != null &&
				MonoSingleton<UIManager>.inst.IsInstantScene(eSceneType.Lobby) &&
				MonoSingleton<UIManager>.inst.CanvasLobby.CurPopupType == eUIPopupType.ChatCharacterInfo)
			{
				MonoSingleton<UIManager>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ChatCharacterInfo, new object[] { _entryChatLineData });
			}

			SetChatState(eChatState.Show);
		}

		/// <summary>
		/// Copies every stored message onto line entries, reusing entry i when it exists and
		/// creating one when i is past the end of the list. Example: 3 entries and 5 stored
		/// messages reuse entries 0–2 and create 2 more. Groups missing from _dicEntryChat are
		/// skipped.
		/// </summary>
		private void SetAllChatMsg()
		{
			var it = MonoSingleton<DataManager>.inst.DIC_CHAT_MSG.GetEnumerator();
			while (it.MoveNext())
			{
				eChatGroup chatGroupType = it.Current.Key;
				var listPktMsg = it.Current.Value;
				for (int i = 0; i < listPktMsg.Count; ++i)
				{
					if (_dicEntryChat.ContainsKey(chatGroupType))
					{
						if (i > _dicEntryChat[chatGroupType].Count - 1)
						{
							var entry = MonoSingleton<AssetManager>.inst.InstantEntry<UIEntry_ChatLine>();
							entry.transform.SetParent(_tmContent[(int)chatGroupType]);
							entry.transform.ResetRotation();
							entry.transform.ResetScale();
							_dicEntryChat[chatGroupType].Add(entry);
						}
						_dicEntryChat[chatGroupType][i].SetUp(listPktMsg[i]);
					}
				}
			}
		}

		/// <summary>
		/// Builds a local Channel-type packet and adds it to the normal pool; nothing is sent to
		/// the server.
		/// </summary>
		private void SendChannelMsg(eChatGroup type_)
		{
			string name = type_ == eChatGroup.Normal ? MonoSingleton<DataManager>.inst.ChatRoomName : MonoSingleton<DataManager>.inst.GuildChatRoomName;
			string msg = name + MonoSingleton<TableManager>.inst.GetTxtMessage(20632);//로 채널 변경!
			ChatMsgPool(eChatGroup.Normal, GetPktSayNotifyResult(Packet.DataType.eChatMessageType.Channel, msg));
		}

		/// <summary>
		/// Stores the packet in DataManager, then shows it. Below the cap a new entry is created
		/// and appended. At the cap, the entry at the rotating pool index gets the new text and
		/// moves to the last sibling so it appears at the end, and a stored message is removed.
		/// Example: with 50 entries and index 49, entry 49 is reused and the index wraps to 0.
		/// </summary>
		private void ChatMsgPool(eChatGroup chatGroupType_, Packet.PKTSayNotifyResult pktLastMsg_)
		{
			MonoSingleton<DataManager>.inst.AddChatMsg(chatGroupType_, pktLastMsg_);

			if (_dicEntryChat.ContainsKey(chatGroupType_))
			{
				List<UIEntry_ChatLine> listEntryChat = _dicEntryChat[chatGroupType_];

				if (listEntryChat.Count < MAX_CHAT_MSG[(int)chatGroupType_])
				{
					var entry = MonoSingleton<AssetManager>.inst.InstantEntry<UIEntry_ChatLine>();
					entry.transform.SetParent(_tmContent[(int)chatGroupType_]);
					entry.transform.ResetRotation();
					entry.transform.ResetScale();
					entry.SetUp(pktLastMsg_);
					listEntryChat.Add(entry);
				}
				else
				{
					int idx = _arrChatMsgPoolIdx[(int)chatGroupType_];
					if (idx < listEntryChat.Count)
					{
						MonoSingleton<DataManager>.inst.RemoveChatMsg(chatGroupType_);
						UIEntry_ChatLine entryChat = listEntryChat[idx];
						entryChat.SetUp(pktLastMsg_);
						entryChat.SetAsLastSibling();

						_arrChatMsgPoolIdx[(int)chatGroupType_]++;
						if (_arrChatMsgPoolIdx[(int)chatGroupType_] >= listEntryChat.Count)
						{
							_arrChatMsgPoolIdx[(int)chatGroupType_] = 0;
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a local packet that looks as if this account sent it, used for system lines such
		/// as channel changes and flood warnings; these never pass through RecvPkt_SayNotify, so
		/// they do not enter the flood history.
		/// </summary>
		private Packet.PKTSayNotifyResult GetPktSayNotifyResult(Packet.DataType.eChatMessageType ChatMessageType_, string Message_)
		{
			var pkt = new Packet.PKTSayNotifyResult();
			pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			pkt.NickName = MonoSingleton<DataManager>.inst.NickName;
			pkt.ChatMessageType = ChatMessageType_;
			pkt.Message = Message_;

			return pkt;
		}
		
		/// <summary>
		/// Rejects blank or whitespace-only input. On the Guild tab, if the guild was destroyed or
		/// the player was forced out, it shows a notice whose button clears guild data, locks the
		/// Guild tab and switches to Normal, then returns false.
		/// </summary>
		private bool CheckChatMsg()
		{
			var strMsg = _inputMsg.text.Trim();

			if (strMsg.IsNullOrEmptyString())
			{
				return false;
			}
			
			if (MonoSingleton<DataManager>.inst.CurChatGroupType == eChatGroup.Guild)
			{
				switch (MonoSingleton<DataManager>.inst.CurChatGuildStateType)
				{
					case Packet.DataType.eGuildDropOutReason.GuildDestroy:
					case Packet.DataType.eGuildDropOutReason.GuildForceDropOut:
						string desc = MonoSingleton<DataManager>.inst.CurChatGuildStateType == Packet.DataType.eGuildDropOutReason.GuildDestroy ? MonoSingleton<TableManager>.inst.GetTxtMessage(25277) : MonoSingleton<TableManager>.inst.GetTxtMessage(25276);
						MonoSingleton<UIManager>.inst.ShowPopup_OneButton(desc, actOnClickBtn_:() =>
						{
							MonoSingleton<DataManager>.inst.GuildDataClear(true);
							CheckGuildJoin();
							ChangeChatGroup(eChatGroup.Normal);
						});
						return false;
				}
			}
			
			return true;
		}


		/// <summary>
		/// Returns false when already blocked, or when a check trips. The burst check trips when
		/// the last 10 logged messages span at most 10 seconds by DateDiff in seconds. The repeat
		/// check trips when the last 5 span at most 7 seconds and the entries from the first of
		/// those five up to, but not including, the last one all match the first one's text.
		/// Example: matching messages at 0, 1, 2, 3 and 6 seconds span 6, so sending is refused.
		/// </summary>
		private bool CheckChatPaper()
		{
			if (_paperInfo.isPaper)
			{
				ChatPaperSystemMsg();
				return false;
			}

			int iListCount = _listMyMsgInputTime.Count;

			// 10개 이상
			if (iListCount >= CHAT_PAPER_COUNT_CHECK[0])
			{
				// start indexes the oldest of the last ten logged messages and end indexes the
				// newest.
				int start = iListCount - CHAT_PAPER_COUNT_CHECK[0];

				if (start >= 0)
				{
					int end = _listMyMsgInputTime.Count - 1;
					DateTime dtStart = _listMyMsgInputTime[start].dtInputTime;
					DateTime dtEnd = _listMyMsgInputTime[end].dtInputTime;

					double dif = VELDANIA.DateUtility.DateDiff(VELDANIA.DateUtility.eDatePart.Second, dtStart, dtEnd);

					// 좁은 시간에 많이 이루어 질 때
					if (dif <= CHAT_PAPER_TIME_CHECK[0])
					{
						return false;
					}
				}
			}

			// 5개 이상
			if (iListCount >= CHAT_PAPER_COUNT_CHECK[1])
			{
				int start = iListCount - CHAT_PAPER_COUNT_CHECK[1];

				if (start >= 0)
				{
					int end = _listMyMsgInputTime.Count - 1;
					DateTime dtStart = _listMyMsgInputTime[start].dtInputTime;
					DateTime dtEnd = _listMyMsgInputTime[end].dtInputTime;

					double dif = VELDANIA.DateUtility.DateDiff(VELDANIA.DateUtility.eDatePart.Second, dtStart, dtEnd);
					if (dif <= CHAT_PAPER_TIME_CHECK[1])
					{
						// 좁은 시간에 같은 말을 많이 할 때
						bool isSame = true;
						string str = _listMyMsgInputTime[start].message;
						for (int i = start; i < end; ++i)
						{
							if (string.Equals(str, _listMyMsgInputTime[i].message) == false)
							{
								isSame = false;
								break;
							}
						}

						if (isSame)
							return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Starts the block only if none is running. It clears the history so counting starts fresh
		/// after the block, and posts the warning line.
		/// </summary>
		private void SetChatPaper()
		{
			if (_paperInfo.isPaper == false)
			{
				_paperInfo.isPaper = true;
				_paperInfo.paperTime = MAX_CHAT_BLOCK_TIME;

				_listMyMsgInputTime.Clear();

				ChatPaperSystemMsg();
			}
		}

		/// <summary>
		/// Posts a local warning with the remaining seconds into the current group's pool, clears
		/// the input, and sets that group's scrollbar to 0.
		/// </summary>
		private void ChatPaperSystemMsg()
		{
			string msg = MonoSingleton<TableManager>.inst.GetTxtMessage(20984) + _paperInfo.paperTime + MonoSingleton<TableManager>.inst.GetTxtMessage(20985);
			ChatMsgPool(MonoSingleton<DataManager>.inst.CurChatGroupType, GetPktSayNotifyResult(Packet.DataType.eChatMessageType.Channel, msg));
			_inputMsg.text = string.Empty;

			_Scrollbar[(int)MonoSingleton<DataManager>.inst.CurChatGroupType].value = 0.0f;
		}

		/// <summary>
		/// 채팅창을 보이거나 숨겨진 상태(Scence 로딩중 채팅창 사라짐 검사)
		/// </summary>
		private void SetChatState(eChatState chatStateType_)
		{
			switch (chatStateType_)
			{
				case eChatState.Show:

					if (MonoSingleton<UIManager>.inst.IsInstantScene(eSceneType.Battle))
					{
						MonoSingleton<DataManager>.inst.IsStageChat = true;

						if (MonoSingleton<UIManager>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.StageResultClear))
						{
							MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageResultClear.ShowCameraUIFX(false);
						}
					}
					break;

				case eChatState.Hide:
					
					// 초기 채팅을 급하게 열고 닫을 수 있는 이슈
					if (null != MonoSingleton<UIManager>.inst.CanvasBattle
						&& MonoSingleton<UIManager>.inst.CanvasBattle.IsBackBtnProcess)
					{
						MonoSingleton<DataManager>.inst.IsStageChat = false;

						if (MonoSingleton<UIManager>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.StageResultClear))
						{
							MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageResultClear.ShowCameraUIFX(true);
						}
					}
					break;

				case eChatState.Close:

					if (MonoSingleton<UIManager>.inst.IsInstantScene(eSceneType.Battle))
					{
						MonoSingleton<DataManager>.inst.IsStageChat = false;
						if (MonoSingleton<UIManager>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.StageResultClear))
						{
							MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageResultClear.ShowCameraUIFX(true);
						}
					}
					break;
			}


		}

		/// <summary>
		/// Acts only on selection and only when the group really changes. Normal switches at once.
		/// Guild first checks for a destroyed guild or forced dropout, then either requests guild
		/// chat login or, if already logged in, switches.
		/// </summary>
		private void OnValueChanged_TabBtnChat(bool IsSelect_, eChatGroup chatGroupType_)
		{
			if (IsSelect_ == false)
				return;

			if (MonoSingleton<DataManager>.inst.CurChatGroupType != chatGroupType_)
			{// 탭버튼 변경

				MonoSingleton<DataManager>.inst.CurChatGroupType = chatGroupType_;
				if (MonoSingleton<DataManager>.inst.CurChatGroupType == eChatGroup.Normal)
				{
					ChangeChatGroup(MonoSingleton<DataManager>.inst.CurChatGroupType);
				}
				else if (MonoSingleton<DataManager>.inst.CurChatGroupType == eChatGroup.Guild)
				{
					switch (MonoSingleton<DataManager>.inst.CurChatGuildStateType)
					{
						case Packet.DataType.eGuildDropOutReason.GuildDestroy:
						case Packet.DataType.eGuildDropOutReason.GuildForceDropOut:
							string desc = MonoSingleton<DataManager>.inst.CurChatGuildStateType == Packet.DataType.eGuildDropOutReason.GuildDestroy ? MonoSingleton<TableManager>.inst.GetTxtMessage(25277) : MonoSingleton<TableManager>.inst.GetTxtMessage(25276);
							MonoSingleton<UIManager>.inst.ShowPopup_OneButton(desc, actOnClickBtn_:() =>
							{
								MonoSingleton<DataManager>.inst.GuildDataClear(true);
								CheckGuildJoin();
								ChangeChatGroup(eChatGroup.Normal);
							});
							break;
						default:
							if (MonoSingleton<DataManager>.inst.IsGuildChatLogin == false)
							{
								MonoSingleton<DataManager>.inst.SendPkt_GuildChatLogin(MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_NAME);
							}
							else
							{
								ChangeChatGroup(MonoSingleton<DataManager>.inst.CurChatGroupType);
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// 채팅 채널 변경
		/// </summary>
		private void OnClick_BtnChannel()
		{
			// Channel choice applies only to normal chat, so the popup does not open on the Guild
			// tab. The panel passes itself, so the popup can call ChangeChannel and Clear.
			if (MonoSingleton<DataManager>.inst.CurChatGroupType == eChatGroup.Guild)
				return;

			MonoSingleton<UIManager>.inst.OpenPopup(eUIPopupType.ChatChannel, this);
		}

		/// <summary>
		/// Sends only when both checks pass; the text is filtered first, and the message type
		/// follows the current tab. A failed flood check starts the block instead, and an invalid
		/// message just clears the input.
		/// </summary>
		private void OnClick_BtnSend()
		{
			if (CheckChatMsg())
			{
				if (CheckChatPaper())
				{
					// Pkt Message 요청
					string strMsg = MonoSingleton<TableManager>.inst.GetFilteredText_Chat(_inputMsg.text);
					Packet.DataType.eChatMessageType ChatMessageType_ = MonoSingleton<DataManager>.inst.CurChatGroupType == eChatGroup.Normal ? Packet.DataType.eChatMessageType.Normal : Packet.DataType.eChatMessageType.Guild;
					MonoSingleton<DataManager>.inst.SendPkt_Say(strMsg, ChatMessageType_);
					// 도배 Paper 정보도 Pkt Message가 성공할 때 진행함.
					_inputMsg.text = string.Empty;
				}
				else
				{
					SetChatPaper();
				}
			}
			else
			{
				Clear();
			}
		}

		/// <summary>
		/// 채팅창 나가기
		/// </summary>
		private void OnClick_BtnClose()
		{
			if (MonoSingleton<UIManager>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.StageBoss))
			{
				// 보스스테이지에서 Boss팝업창이 열려있을 때 채팅창 보스Panel처럼 내려가는 문제 발생
				if (MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageBoss.IsShow == true)
				{
					return;
				}
			}

			SetChatState(eChatState.Close);
			MonoSingleton<UIManager>.inst.BackwardPanel();
		}

		/// <summary>
		/// Replaces emoji in the finished input using the shared regex before the text can be sent.
		/// </summary>
		private void OnInputEndEdit(string value)
		{
			value = Util.emojiRegex.Replace(value, Util.replaceEmoji);
			_inputMsg.text = value;
		}
	}
}
