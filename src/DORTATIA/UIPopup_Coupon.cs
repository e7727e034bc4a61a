/*
 * Coupon entry popup that accepts a code of up to 16 characters. When editing ends, it replaces
 * matches of Util.emojiRegex in the input. On Enter it sends the code to the server with the
 * account serial and auth key. The reply callback closes the popup and shows the server's message
 * on success, or shows an error popup for any other result code.
 */
using System;
using UnityEngine;

namespace DORTATIA
{
    public class UIPopup_Coupon : UIControl
    {
	    private UnityEngine.UI.InputField _inputChannel;
        /// <summary>
        /// Applied as the input's characterLimit in Awake, so typed text stops at 16 characters.
        /// </summary>
        private static readonly int COUPONE_LENGTH = 16;

        protected override void Awake() {
            base.Awake();

            this.Find<UnityEngine.UI.Button>($"{PreDef.GameObjectName.Panel_Popup}/{PreDef.GameObjectName.Button_Cancel}").AddEvent(OnClick_Cancel);
            this.Find<UnityEngine.UI.Button>($"{PreDef.GameObjectName.Panel_Popup}/{PreDef.GameObjectName.Button_Enter}").AddEvent(OnClick_Enter);
            _inputChannel = this.Find<UnityEngine.UI.InputField>($"{PreDef.GameObjectName.Panel_Popup}/{PreDef.GameObjectName.InputField}");
            _inputChannel.onEndEdit.AddListener(OnInputEndEdit);
	        _inputChannel.characterLimit = COUPONE_LENGTH;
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

		    // The field is cleared on each Show, so a previous code does not reappear when the
		    // popup reopens.
		    _inputChannel.text = string.Empty;
	    }

        private void OnClick_Cancel() {
            UIManager.inst.ClosePopup();
        }

	    private void OnInputEndEdit(string value)
	    {
		    // Each match of Util.emojiRegex is replaced by Util.replaceEmoji, and the result is
		    // written back into the field.
		    value = Util.emojiRegex.Replace(value, Util.replaceEmoji);
		    _inputChannel.text = value;
	    }

        private void OnClick_Enter() {
            // Empty input is ignored and no packet is sent.
            if (Extension.IsNullOrEmptyString(_inputChannel.text))
                return;

            SendPkt_CouponUse(_inputChannel.text);
        }

        // ------------------------------------------------------------------------
        private void SendPkt_CouponUse(string couponValue) {
            Packet.PKTCouponUse send = new Packet.PKTCouponUse();

            send.AccountSN = DataManager.inst.AccountSN;
            send.AuthKey = DataManager.inst.AuthKey;
            send.Coupon = couponValue;

            NetworkManager.inst.SendPacket(send, RecvPkt_CouponUse);
        }

        // ------------------------------------------------------------------------
        private void RecvPkt_CouponUse(Packet.Base.IPacket pkt_) {
            // The callback expects a PKTCouponUseResult; any other packet type makes this cast
            // throw.
            Packet.PKTCouponUseResult recv = (Packet.PKTCouponUseResult)pkt_;

            switch (recv.ResultCode) {
                case Packet.PKTCouponUseResult.eResultCode.SUCCEED:
                    UIManager.inst.ClosePopup();
                    // On success the popup closes first, then the result's ErrorMessage text is
                    // shown in a one-button popup on the current canvas.
                    UIManager.inst.CurCanvas.ShowOneButtonPopup(recv.ErrorMessage);
                    break;
                default:
                    UIManager.inst.CurCanvas.ShowOneButtonPopup(recv, recv.ResultCode);
                    break;
            }
        }
    }
}
