/*
 * Shows the record group rewards in a recycling scroll list, the player's record reward point
 * total, and a short completion message. Load loads both entry assets and sets up the scroll with
 * the group entry prefab. Show then sizes the list to DataManager's reward group count and
 * refreshes the point text. Each visible entry sets itself up from its own index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DORTATIA
{
	/// <summary>
	/// UIPopup record group reward.
	/// </summary>
	public class UIPopup_RecordGroupReward : UIPopup
	{
		//////////////////////////////////////////////////
		// Variables.
		//////////////////////////////////////////////////
		struct sCompleteMessage {
			public Transform TmRoot;
			public Text		TxtMsg;
		};

		private sCompleteMessage _completeMessage;
		private Text _txtRecordRewardPoint;
		private ReuseScroll _reuseScroll;
		/// <summary>
		/// Timer coroutine for the current message, kept so that a newer message can stop it.
		/// </summary>
		private IEnumerator _enumMissionCompleteMessage;
		
		//////////////////////////////////////////////////
		// UIPopup override methods.
		//////////////////////////////////////////////////
		protected override void Awake()
		{
			base.Awake();

			this._completeMessage.TmRoot = this.Find("UI_Popup_Mission");
			this._completeMessage.TxtMsg = this.Find<Text>("UI_Popup_Mission/Panel_Popup/Text_Body");
			this._completeMessage.TmRoot.Hide();

			this._txtRecordRewardPoint = this.Find<Text>("Panel_Popup/Text_GroupReward");
			this._reuseScroll = this.Find<ReuseScroll>("Panel_Popup/Group_Reward_List/Mask");
			
			Button btn = this.Find<Button>("Panel_Popup/Button_Close");
			btn.AddEvent(this.OnClick_BtnClose);
		}
		
		public override IEnumerator Load(params object[] args_)
		{
			// Load entry.
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_RecordGroupRewardSlot>());

			UIEntry_RecordGroupReward prfb = null;
			// prfb is set by the loader's callback and is used once loading has finished.
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_RecordGroupReward>((asset_) => {
				prfb = asset_;
			}));
			
			this._reuseScroll.Setup(
				prfb.gameObject,
				0,
				null,
				(rtmEntry_, entryIndex_) => {
					UIEntry_RecordGroupReward entry = rtmEntry_.GetComponent<UIEntry_RecordGroupReward>();
					entry.Setup(entryIndex_);
					return true;
				});
		}
		
		public override void Show()
		{
			base.Show();
			this.SetSizeDeltaToOne();

			this._reuseScroll.Apply(MonoSingleton<DataManager, DontDestroyable>.inst.ListRecordGroupRewardData.Count);

			this.UpdateRecordRewardPoint();
		}
		
		public override void Hide()
		{
			this._completeMessage.TmRoot.Hide();
			
			base.Hide();
		}

		//////////////////////////////////////////////////
		//
		//////////////////////////////////////////////////
		public void UpdateSlotButton()
		{
			// Only the entries the scroll currently holds are refreshed.
			for(int i=0; i<this._reuseScroll.ListEntryRectTM.Count; ++i) {
				UIEntry_RecordGroupReward entry = this._reuseScroll.ListEntryRectTM[i].GetComponent<UIEntry_RecordGroupReward>();
				entry.UpdateButton();
			}
		}

		public void UpdateRecordRewardPoint()
		{
			this._txtRecordRewardPoint.text = MonoSingleton<DataManager, DontDestroyable>.inst.RecordRewardPoint.ToStringMoney();
		}

		public void ShowMissionCompleteMsg(string msg_)
		{
			this._completeMessage.TxtMsg.text = msg_;
			// Hiding before showing enables the root again even when it is already visible.
			// Stopping the old timer keeps it from hiding the new message early.
			this._completeMessage.TmRoot.Hide();
			this._completeMessage.TmRoot.Show();
			
			if (this._enumMissionCompleteMessage != null) {
				StopCoroutine(this._enumMissionCompleteMessage);
			}
			this._enumMissionCompleteMessage = StartMissionCompleteMessage();
			StartCoroutine(this._enumMissionCompleteMessage);

			MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(1209);
		}
		
		IEnumerator StartMissionCompleteMessage()
		{
			// Waits for the length of the root's legacy animation clip, then hides the message.
			yield return new WaitForSeconds(this._completeMessage.TmRoot.animation.clip.length);
			
			this._completeMessage.TmRoot.Hide();
		}

		//////////////////////////////////////////////////
		// Event Listeners
		//////////////////////////////////////////////////
		public void OnClick_BtnClose()
		{
			Close();
		}
	}
}
