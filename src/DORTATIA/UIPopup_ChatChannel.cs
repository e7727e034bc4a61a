/*
 * Asks for a numeric chat channel, checks it locally and sends a room-change packet, then reports
 * the result. Init takes the owning chat panel as its first argument. On success, the new room
 * name is saved in DataManager, and the panel refreshes its label and posts a channel line.
 * _isPacket blocks repeat sends until a response arrives.
 */
namespace DORTATIA
{
	using UnityEngine;
	using UnityEngine.UI;

	public class UIPopup_ChatChannel : UIPopup
	{
		/// <summary> 최대시 CHANNEL INPUT </summary>
		private readonly static int UI_INPUT_CHANNEL_LIMIT = 8;

		private readonly static int MIN_CHANNEL_INDEX = 1;

		private UIPanel_ChatMain _panelChatMain;
		private InputField _inputChannel;

		/// <summary>
		/// Set while a room-change request is pending; cleared when a result packet arrives.
		/// </summary>
		private bool _isPacket = false;

		protected override void Awake()
		{
			base.Awake();

			_inputChannel = Find<InputField>("Panel_Popup/InputField");
			_inputChannel.onEndEdit.AddListener(OnInputEndEdit);
			_inputChannel.characterLimit = UI_INPUT_CHANNEL_LIMIT;

			Find<Button>("Panel_Popup/Button_Cancel").AddEvent(OnClick_BtnCancel);
			Find<Button>("Panel_Popup/Button_Enter").AddEvent(OnClick_BtnChange);
		}

		/// <summary>
		/// Resets the input and the pending flag only when the first argument is the chat panel;
		/// with no arguments, the earlier panel reference and state are kept.
		/// </summary>
		public override void Init(params object[] args_)
		{
			base.Init(args_);

			if (false == args_.IsNullOrEmpty())
			{
				_panelChatMain = args_[0] as UIPanel_ChatMain;
				if (null == _panelChatMain)
					return;

				_inputChannel.text = string.Empty;

				_isPacket = false;
			}
		}

		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();
		}

		/// <summary>
		/// Parses the input into ChangeChannel_. It returns false with a notice for empty,
		/// non-numeric or below-1 input, or for the channel already in use. The same-channel check
		/// applies only when the current room name parses as an integer.
		/// </summary>
		private bool CheckChannelChange(ref int ChangeChannel_)
		{
			// 입력하지 않았을 경우
			{
				if (_inputChannel.text.IsNullOrEmptyString())
				{
					MonoSingleton<UIManager>.inst.ShowPopup_OneButton(MonoSingleton<TableManager>.inst.GetTxtMessage(20849));
					return false;
				}

				if (false == int.TryParse(_inputChannel.text, out ChangeChannel_))
				{
					MonoSingleton<UIManager>.inst.ShowPopup_OneButton(MonoSingleton<TableManager>.inst.GetTxtMessage(20626));
					return false;
				}

				if (ChangeChannel_ < MIN_CHANNEL_INDEX)
				{
					MonoSingleton<UIManager>.inst.ShowPopup_OneButton(MonoSingleton<TableManager>.inst.GetTxtMessage(20627));
					return false;
				}
			}

			// 채널 변경시 동일한 채널 거르기
			{
				int iCurrentChannel = -1;
				if (int.TryParse(MonoSingleton<DataManager>.inst.ChatRoomName, out iCurrentChannel))
				{   // 파싱 가능함.
					if (ChangeChannel_ == iCurrentChannel)
					{
						MonoSingleton<UIManager>.inst.ShowPopup_OneButton(MonoSingleton<TableManager>.inst.GetTxtMessage(20628));
						return false;
					}
				}
			}

			return true;
		}

		private void OnInputEndEdit(string value)
		{
			value = Util.emojiRegex.Replace(value, Util.replaceEmoji);
			_inputChannel.text = value;
		}

		private void OnClick_BtnCancel()
		{
			MonoSingleton<UIManager>.inst.ClosePopup();
		}

		/// <summary>
		/// Ignores taps while a request is pending; invalid input is cleared so the player can type
		/// again.
		/// </summary>
		private void OnClick_BtnChange()
		{
			if (_isPacket)
				return;

			int iChangeChannel = -1;
			if (CheckChannelChange(ref iChangeChannel))
			{
				_isPacket = true;
				SendPkt_ChatRoomChange(iChangeChannel);
			}
			else
			{
				_inputChannel.text = string.Empty;
			}
		}

		private void SendPkt_ChatRoomChange(int ChangeChannel_)
		{
			var pkt = new Packet.PKTChatRoomChange();
			pkt.AccountSN			= MonoSingleton<DataManager>.inst.AccountSN;
			pkt.AuthKey				= MonoSingleton<DataManager>.inst.AuthKey;
			pkt.NewChatRoomName		= ChangeChannel_.ToString();

			MonoSingleton<NetworkManager>.inst.SendChatPacket(pkt, RecvPkt_ChatRoomChange);
		}

		/// <summary>
		/// On success, it stores the room name, updates the chat panel, closes this popup and shows
		/// a confirmation; other result codes go to a generic error popup. In both cases the
		/// pending flag is cleared and the panel input is reset. A response of another packet type
		/// is ignored.
		/// </summary>
		private void RecvPkt_ChatRoomChange(Packet.Base.IPacket pkt_)
		{
			var pkt = pkt_ as Packet.PKTChatRoomChangeResult;
			if (pkt != null)
			{

				switch (pkt.ResultCode)
				{
					case Packet.PKTChatRoomChangeResult.eResultCode.SUCCEED:
						{
							// 기존 기록이 남아있으면 안됨 - 채널 변경 완료 패킷에 다른 정보 담기 보다는 채팅 내용 기억하지 않기로 함. UIPanel_ChatMain 참고
							MonoSingleton<DataManager>.inst.ChatRoomName = pkt.NewChatRoomName;

							if (null != _panelChatMain)
							{
								_panelChatMain.ChangeChannel();
							}

							MonoSingleton<UIManager>.inst.ClosePopup();

							string strMsg = MonoSingleton<DataManager>.inst.ChatRoomName + MonoSingleton<TableManager>.inst.GetTxtMessage(20632);
							MonoSingleton<UIManager>.inst.ShowPopup_OneButton(strMsg);
						}
						break;
					default:
						MonoSingleton<UIManager>.inst.ShowPopup_OneButton(pkt, pkt.ResultCode);
						break;
				}

				_isPacket = false;

				// 변경 사항 초기화
				_inputChannel.text = string.Empty;
				if (null != _panelChatMain)
				{
					_panelChatMain.Clear();
				}
			}
		}
	}
}
