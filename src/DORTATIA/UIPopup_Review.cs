/*
 * A review-request popup whose buttons depend on PlatformManager's review state, which Awake
 * advances once for each popup created. In the Primary state it shows "Later" and moves to
 * Secondary; in any other state it shows "Close" and moves to Complete. Good and Bad both set
 * Complete: Good opens the market, and Bad closes this popup and opens the platform's review
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA {
	public class UIPopup_Review : UIControl {
		protected override void Awake() {
			base.Awake();

			var btnLater = Find<Button>("Panel_Popup/Button_Later");
			btnLater.AddEvent(OnClick_Later);

			var btnClose = Find<Button>("Panel_Popup/Button_Close");
			btnClose.AddEvent(OnClick_Close);

			if(MonoSingleton<PlatformManager>.inst.ReviewPopupState == eReviewPopupState.Primary) {
				MonoSingleton<PlatformManager>.inst.ReviewPopupState = eReviewPopupState.Secondary;
				btnClose.Hide();
				btnLater.Show();
			}
			else {
				MonoSingleton<PlatformManager>.inst.ReviewPopupState = eReviewPopupState.Complete;
				btnLater.Hide();
				btnClose.Show();
			}

			Find<Button>("Panel_Popup/Button_Bad").AddEvent(OnClick_Bad);
			Find<Button>("Panel_Popup/Button_Good").AddEvent(OnClick_Good);
		}

		protected override void Start() {
			base.Start();
		}

		public override void Init(params object[] args_) {
			base.Init(args_);
		}

		public override void Show() {
			base.Show();
			SetSizeDeltaToOne();
		}

		private void OnClick_Later() {
			// Later only closes the popup, leaving the state at Secondary so the next popup shows
			// Close.
			MonoSingleton<UIManager>.inst.ClosePopup();
		}
		private void OnClick_Bad() {
			MonoSingleton<PlatformManager>.inst.ReviewPopupState = eReviewPopupState.Complete;
			MonoSingleton<UIManager>.inst.ClosePopup();
			MonoSingleton<PlatformManager>.inst.Open_433ReviewPopup();

		}
		private void OnClick_Good() {
			MonoSingleton<PlatformManager>.inst.ReviewPopupState = eReviewPopupState.Complete;
			MonoSingleton<NativeManager>.inst.plugin.Goto_Market();
			MonoSingleton<UIManager>.inst.ClosePopup();
		}

		private void OnClick_Close () {
			MonoSingleton<UIManager>.inst.ClosePopup();
		}

	}
}
