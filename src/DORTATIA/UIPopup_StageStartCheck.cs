/*
 * Confirmation popup for starting a stage. Init receives the stage, title, body text and confirm
 * action in that order, fills the texts and cost label, and wires the confirm button; cancel
 * closes the popup and restores lobby music. For guild race stages the cost is recomputed on every
 * MainUpdate, so a live discount change shows while the popup stays open.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	/****** UIPopup ******/
	public class UIPopup_StageStartCheck : UIControl
	{
		#region Variable
		private StageInfoData _stageInfoData;
		#endregion
		#region Variable Text
		private Text _txtTitle;
		private Text _txtContent;
		private Text _txtMoney;
		private Button _btnStart;
		#endregion
		
		#region Behavior Event
		protected override void Awake()
		{
			base.Awake();
			
			_txtTitle = Find<Text>("Panel_Popup/Text_Title");
			_txtContent = Find<Text>("Panel_Popup/Text_Body");
			_txtMoney = Find<Text>("Panel_Popup/Button_Confirm/Text_Cost");
			_btnStart = Find<Button>("Panel_Popup/Button_Confirm");
			
			Find<Button>("Panel_Popup/Button_Cancel").AddEvent(OnClick_BtnClose);
		}
		#endregion
		
		#region Override
		public override void Init(params object[] args_)
		{
			base.Init(args_);
			UIManager.inst.CurCanvas.HideWaitingPopup(false);
			
			// args_ must hold at least four entries of these types in this order, as
			// OpenPopup_StageStartCheck passes them. A shorter array or another type throws here.
			_stageInfoData = (StageInfoData)args_[0];
			string title = (string)args_[1];
			string content = (string)args_[2];
			Action actStart = (Action)args_[3];
			
			SetTitle(title);
			SetContent(content);
			SetMoney();
			
			// SetEvent installs the confirm action first, then AddEvent adds the click sound as a
			// further handler.
			_btnStart.SetEvent(actStart);
			_btnStart.AddEvent(() => {
				_btnStart.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
			});
		}
		
		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();
		}
		
		public override void MainUpdate()
		{
			base.MainUpdate();
			
			// * 임시로 계속 갱신 (이벤트 할인 실시간 처리)
			if(_stageInfoData != null && _stageInfoData.Stage_Type == STAGE_TYPE.GuildRace) {
				SetMoney();
			}
		}
		#endregion
		
		private void SetTitle(string titleMsg_)
		{
			_txtTitle.text = titleMsg_;
		}
		
		private void SetContent(string contentMsg_)
		{
			_txtContent.text = contentMsg_;
		}
		
		/// <summary>
		/// * 비용 설정
		/// </summary>
		private void SetMoney()
		{
			// No cost is written until Init has stored a stage.
			if(_stageInfoData == null)
				return;
			
			int tempPrice = _stageInfoData.RePlay_Price;
			if(_stageInfoData.Stage_Type == STAGE_TYPE.GuildRace) {
				tempPrice = DataManager.inst.GetEventDiscountCost(Packet.Define.eRealTimeEventType.CostChange_GuildRaceCashDiscount, _stageInfoData.RePlay_Price);
			}
			_txtMoney.text = tempPrice.ToStringMoney();
		}
		
		#region Event
		private void OnClick_BtnClose()
		{
			UIManager.inst.CanvasLobby.ClosePopup();
			SoundManager.inst.StartBGM(Const.PATH_SND_BGM_LOBBY);
		}		
		#endregion
	}
}
