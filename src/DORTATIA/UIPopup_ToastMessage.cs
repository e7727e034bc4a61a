/*
 * Shows a short toast. Setup sets the body text and an optional completion callback. Show starts a
 * coroutine that plays the attached Animation and a sound effect, waits for the clip to finish,
 * runs the callback and hides the popup.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPopup_ToastMessage :
        UIPopup
    {
        // Fields
        private Text _txtMessage;

        private Animation _animShowPopup;

        private System.Action _actOnComplete = null;


        // Methods
        protected override void Awake()
        {
            base.Awake();
            _txtMessage = Find<Text>("Panel_Popup/Text_Body");
            _animShowPopup = GetComponent<Animation>();
            // Stopped here so the clip plays only when Show starts it.
            _animShowPopup.Stop();
        }

        // Methods
        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
            StartCoroutine(WaitAnimComplete());
        }

        public void Setup(string message_, System.Action actOnComplete_ = null)
        {
            if (message_.IsNullOrEmptyString())
            {
                _txtMessage.text = string.Empty;
            }
            else
            {
                _txtMessage.text = message_;
            }

            _actOnComplete = actOnComplete_;
        }

        private IEnumerator WaitAnimComplete()
        {
            _animShowPopup.Play();

            SoundManager.inst.PlaySFX(1209);

            // Waits the clip's length plus 0.2 s, so a 1.5 s clip hides after 1.7 s. The callback
            // is read after the wait, so a Setup during the wait still takes effect.
            yield return new WaitForSeconds(_animShowPopup[_animShowPopup.clip.name].length + 0.2f);
            
            if(null != _actOnComplete)
            {
                _actOnComplete();
            }

            Hide();

            yield break;
        }
    }

}
