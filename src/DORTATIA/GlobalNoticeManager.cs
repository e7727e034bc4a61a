/*
 * Shows global notice messages one at a time in a popup, each for five seconds, and queues any
 * message that arrives while another is displayed. Initialize creates the queue and starts an
 * asynchronous popup load. Messages posted before the load finishes are kept, and the first of
 * them is shown as soon as the popup exists. Update times the head message, drops it once its time
 * is up, shows the next one and hides the popup when the queue is empty. Terminate clears the
 * queue reference, so ShowNoticeMessage then ignores new messages.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DORTATIA;

namespace DORTATIA
{
    public class GlobalNoticeManager : MonoManager<GlobalNoticeManager, DontDestroyable>
    {
        public GlobalNoticeManager() { }

        /// <summary>
        /// Stays null until LoadPopup finishes; until then Update returns immediately, so no timing
        /// happens.
        /// </summary>
        Transform _tmGlobalNotice = null;
        private Text _txtNoticeMessage = null;
        private List<string> _messageList = null;

        /// <summary>
        /// Display time per message in seconds, set to 5 by Initialize; _fCrtTime counts how long
        /// the current head message has been visible.
        /// </summary>
        private float _fShowTime;
        private float _fCrtTime;

        private void Update()
        {
            // 활성화 상태일 경우에만 보여진 시간 체크
            if (_tmGlobalNotice == null) return;

            // The head of _messageList is the message on screen. With three messages queued at
            // once, the last one disappears about 15 seconds after the first appeared.
            if (_messageList.Count > 0)
            {
                _fCrtTime += Time.deltaTime;

                if (_fCrtTime >= _fShowTime)
                {
                    _fCrtTime = 0f;

                    _messageList.RemoveAt(0);

                    if (_messageList.Count > 0)
                        _txtNoticeMessage.text = _messageList[0];
                }
            }
            else
            {
                // The popup is hidden on every frame in which the queue is empty.
                _tmGlobalNotice.gameObject.SetActive(false);
            }
        }

        public override void Initialize()
        {
            _messageList = new List<string>();
            _fShowTime = 5f;
            _fCrtTime = 0f;

            StartCoroutine(LoadPopup());
        }

        IEnumerator LoadPopup()
        {
            // The asset bundle path is built from the part of the prefab entry before its first
            // slash, and the asset name is the entry's file name without its extension.
            string url = Const.PATH_ROOT_UI_PREFAB + Const.URL_POPUP_PREFAB[eUIPopupType.GlobalNotice].Split('/')[0];
            string subAssetName = Path.GetFileNameWithoutExtension(Const.URL_POPUP_PREFAB[eUIPopupType.GlobalNotice]);
            Canvas prfb = null;
            yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadAsync<Canvas>(url, (asset_) =>
            {
                prfb = asset_;
            }, subAssetName));
            Canvas popup = MonoSingleton<AssetManager, DontDestroyable>.inst.Instant<Canvas>(url, subAssetName);
            _tmGlobalNotice = popup.transform;
            _tmGlobalNotice.SetParent(this.transform);
            _tmGlobalNotice.name = Path.GetFileNameWithoutExtension(Const.URL_POPUP_PREFAB[eUIPopupType.GlobalNotice]);
            _tmGlobalNotice.gameObject.SetActive(false);

            // The label found here is the one that every message is written into.
            _txtNoticeMessage = _tmGlobalNotice.Find<Text>("Panel_Popup/Text_Title");

            // Shows any messages that were queued while the load was still running.
            if (_messageList != null && _messageList.Count > 0)
            {
                _tmGlobalNotice.gameObject.SetActive(true);
                _fCrtTime = 0f;
                _txtNoticeMessage.text = _messageList[0];
            }
        }

        public override void Terminate()
        {
            _tmGlobalNotice = null;
            _messageList = null;
            _fCrtTime = 0f;
            _txtNoticeMessage = null;
        }

        #region Method

        public void ShowNoticeMessage(string message)
        {
            if (_messageList != null)
            {
                _messageList.Add(message);

                // Only a message entering an empty queue is shown directly, and only once the
                // popup exists; later messages wait until Update reaches them.
                if (_messageList.Count == 1 && _tmGlobalNotice != null)
                {
                    // 꺼져 있을때만 보여준다.
                    _tmGlobalNotice.gameObject.SetActive(true);
                    _fCrtTime = 0f;
                    _txtNoticeMessage.text = message;
                }
            }
        }

        #endregion
    }
}
