/*
 * Shows one mission row. SetUp looks up the quest table rows for the given mission data, fills the
 * icon, title, description, progress bar and reward, and puts the reward button in one of three
 * states. The row keeps that mission data, and the button uses it to send a mission-complete
 * request. On success the reply updates the shared data store and the mission panel is refreshed;
 * on failure an error popup appears. Awake must run before SetUp because it caches the child
 * widgets that every setter writes to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DORTATIA
{
	public class UIEntry_MissionTask : UIControl
	{
		/// <summary>
		/// SetButton has cases only for the first three values; passing Max would leave the widgets
		/// unchanged.
		/// </summary>
		private enum eButtonState
		{
			Progress = 0,
			Receivable = 1,
			Complete= 2,
			Max = 3
		};
		/// <summary>
		/// Holds the child components cached in Awake. Because _MissionUI is a field and not a
		/// property, Awake can assign these struct members in place.
		/// </summary>
		private struct sMissionUI
		{
			public Image imgIcon;
			public Text txtName;
			public Text txtMsg;
			public Slider sbCurValue;
			public Text txtCurValue;
			public Image imgRewardIcon;
			public Text txtRewardValue;
			public Button btnReward;
			public Text txtReward;
			public Image imgShadow;
		};

		/// <summary>
		/// Set only when SetUp finds both table rows. It stays null until then, and the setters and
		/// the reward request read it.
		/// </summary>
		cMissionData _MissionData;
		UIEntry_MissionTask.sMissionUI _MissionUI = new UIEntry_MissionTask.sMissionUI();
		/// <summary>
		/// Only indices greater than -1 count as found; -1 or anything lower skips the whole setup.
		/// </summary>
		static readonly int EMPTY_QUEST_INDEX = -1;

		protected override void Awake()
		{
			base.Awake();

			_MissionUI.imgIcon = Find("Image_IconMission").GetComponent<Image>();
			_MissionUI.txtName = Find("Text_MissionTitle").GetComponent<Text>();
			_MissionUI.txtMsg = Find("Text_Objective").GetComponent<Text>();
			_MissionUI.sbCurValue = Find("Slider_MissionProgress").GetComponent<Slider>();
			_MissionUI.txtCurValue = Find("Slider_MissionProgress/Text_MissionProgress").GetComponent<Text>();
			_MissionUI.imgRewardIcon = Find("Image_IconRewardGoods").GetComponent<Image>();
			_MissionUI.txtRewardValue = Find("Text_RewardValue").GetComponent<Text>();
			_MissionUI.btnReward = Find("Button_ReceiveReward").GetComponent<Button>();
			_MissionUI.txtReward = Find("Button_ReceiveReward/Text").GetComponent<Text>();
			// The listener is added once per instance, here, so repeated SetUp calls do not stack
			// click handlers.
			_MissionUI.btnReward.onClick.AddListener(() => { OnClick_BtnReward(); });
			_MissionUI.imgShadow = Find("Image_Shadow").GetComponent<Image>();
		}

		public void SetUp(cMissionData MissionData_)
		{
			// If the index lookup or either table row fails, nothing changes, and the previous
			// mission data and widgets stay as they were.
			int nQuestIndex = MonoSingleton<DataManager>.inst.GetQuestIndex(MissionData_.MissionType, MissionData_.MissionIndex);

			if (nQuestIndex > EMPTY_QUEST_INDEX)
			{
				QuestInfoData questInfoData = MonoSingleton<TableManager>.inst.GetQuestInfoData(nQuestIndex, MissionData_.QuestStepID);
				Txt_QuestInfoData txt_questInfoData = MonoSingleton<TableManager>.inst.GetTxtQuestInfoData(nQuestIndex, MissionData_.QuestStepID);

				if (null != questInfoData && null != txt_questInfoData)
				{
					// Stored before the setters run, because SetCurValue and SetReward read this
					// value and clamp it.
					_MissionData = MissionData_;

					SetIcon(txt_questInfoData);
					SetName(txt_questInfoData);
					SetMsg(txt_questInfoData);
					// SetReward runs after SetCurValue, so its button state, which includes
					// Complete for an already claimed reward, is the one that remains.
					SetCurValue(questInfoData);
					SetReward(txt_questInfoData, questInfoData);
				}
			}
		}

		private void SetIcon(Txt_QuestInfoData txt_questInfoData_)
		{
			_MissionUI.imgIcon.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Reward(txt_questInfoData_.Quest_Icon);
		}

		private void SetName(Txt_QuestInfoData txt_questInfoData_)
		{
			_MissionUI.txtName.text = txt_questInfoData_.Quest_Title;
		}

		private void SetMsg(Txt_QuestInfoData txt_questInfoData_)
		{
			_MissionUI.txtMsg.text = txt_questInfoData_.Quest_Des;
		}

		private void SetCurValue(QuestInfoData questInfoData_)
		{
			// Clamps the value so the bar never goes past full and the label never shows more than
			// the target; for example, 12 of 10 becomes 10 of 10.
			if (_MissionData.Value > questInfoData_.Progress_Count)
				_MissionData.Value = questInfoData_.Progress_Count;

			// Scales to percent and back, so the slider gets value divided by target; for example,
			// 3 of 10 gives 30, then 0.3.
			float value = ((float)_MissionData.Value / (float)questInfoData_.Progress_Count) * 100f;
			_MissionUI.sbCurValue.value = value / 100f;

			// The format groups digits and always shows at least one digit, so 12345 gives
			// "12,345" (the separator depends on culture) and 0 gives "0".
			_MissionUI.txtCurValue.text = " ( " + _MissionData.Value.ToString("###,##0") + " / " + questInfoData_.Progress_Count.ToString("###,##0") + " ) ";

			if (_MissionData.Value < questInfoData_.Progress_Count)
				SetButton(eButtonState.Progress);
			else
				SetButton(eButtonState.Receivable);
		}

		private void SetReward(Txt_QuestInfoData txt_questInfoData_, QuestInfoData questInfoData_)
		{
			_MissionUI.txtRewardValue.text = txt_questInfoData_.Reward_Des;

			// An already claimed reward outranks progress. An unfinished mission stays in
			// Progress, and a finished but unclaimed one becomes Receivable.
			if (_MissionData.ReceivedReward)
				SetButton(eButtonState.Complete);
			else if (_MissionData.Value < questInfoData_.Progress_Count)
				SetButton(eButtonState.Progress);
			else
				SetButton(eButtonState.Receivable);

			_MissionUI.imgRewardIcon.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Reward(txt_questInfoData_.Reward_Icon);
		}

		private void SetButton(eButtonState state_)
		{
			// Only Receivable makes the button clickable and shows its image. The shadow appears
			// only for Complete. Labels come from text-table message IDs, and Complete clears the
			// label.
			switch (state_)
			{
				case eButtonState.Progress:
					_MissionUI.imgShadow.Hide();
					_MissionUI.btnReward.interactable = false;
					_MissionUI.btnReward.image.enabled = false;
					_MissionUI.txtReward.GetComponent<Gradient>().BottomColor = new Color32(255, 255, 255, 255);
					_MissionUI.txtReward.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20284);
					break;
				case eButtonState.Receivable:
					_MissionUI.imgShadow.Hide();
					_MissionUI.btnReward.interactable = true;
					_MissionUI.btnReward.image.enabled = true;
					_MissionUI.txtReward.GetComponent<Gradient>().BottomColor = new Color32(255, 255, 255, 255);
					_MissionUI.txtReward.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20285);
					break;
				case eButtonState.Complete:
					_MissionUI.imgShadow.Show();
					_MissionUI.btnReward.interactable = false;
					_MissionUI.btnReward.image.enabled = false;
					_MissionUI.txtReward.GetComponent<Gradient>().BottomColor = new Color32(255, 255, 255, 255);
					_MissionUI.txtReward.text = string.Empty;
					break;
			}
		}

		public void OnClick_BtnReward()
		{
			// Clicks are ignored while any request is in flight, so repeated taps cannot queue a
			// second claim.
			if (MonoSingleton<NetworkManager>.inst.IsSendingPacket) return;

			SendPkt_MissionComplete();
		}

		private void SendPkt_MissionComplete()
		{
			// Identifies the mission by type, index and step, together with the player's account
			// number and auth key.
			Packet.PKTMissionComplete packet = new Packet.PKTMissionComplete();
			packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			packet.MissionType = _MissionData.MissionType;
			packet.MissionIndex = _MissionData.MissionIndex;
			packet.QuestStepId = _MissionData.QuestStepID;
			MonoSingleton<NetworkManager>.inst.SendPacket(packet, RecvPkt_MissionComplete);
		}
		private void RecvPkt_MissionComplete(Packet.Base.IPacket pkt_)
		{
			// The cast relies on the network layer passing back the result type that matches this
			// request.
			Packet.PKTMissionCompleteResult result = (Packet.PKTMissionCompleteResult)pkt_;
			switch (result.ResultCode)
			{
				case Packet.PKTMissionCompleteResult.eResultCode.SUCCEED:
					{
						// The message is built from the title currently shown on this row,
						// followed by a table text.
						string str = _MissionUI.txtName.text + " " + MonoSingleton<TableManager>.inst.GetTxtMessage(20536);
						MonoSingleton<UIManager>.inst.CanvasLobby.PanelMissionMain.ShowMissionCompleteMsg(str);

						// Mail is updated first. Then the mission list is updated and sorted, so
						// the Refresh after it draws from the sorted data.
						MonoSingleton<DataManager>.inst.InitMailDataList(true, result.MailDataList, true);

						MonoSingleton<DataManager>.inst.SetMissionComplete(_MissionData, result.MissionDataList);
						MonoSingleton<DataManager>.inst.SetMissionSort();

						MonoSingleton<UIManager>.inst.CanvasLobby.PanelMissionMain.Refresh();
					}
					break;
				default:
					MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode);
					break;
			}
		}
	}
}
