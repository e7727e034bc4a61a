/*
 * Builds an update-check request URL from fixed query fragments plus the client version, sends it
 * through the WWW_UDW singleton, and acts on the JSON reply. The reply is deserialized into
 * UDW_JSON_FORMAT, and its Code sets UDWState and picks a popup. Code 0 passes the check, 2 offers
 * the store link, and 1, -2 and any other code show a quit popup. OnHttpRequest is subscribed
 * before each request and unsubscribed after handling a non-null response. The parsed reply is
 * kept in _udwData, which URL, CDN and GotoAppStore read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using System.Text;

namespace DORTATIA
{
    public class UDW_JSON_FORMAT
    {
        public int Code { get; set; }
        public string Url { get; set; }
        public string Msg { get; set; }
        public string ext { get; set; }

        public Dictionary<string, string> data { get; set; }
    }

    public class FirstConnectionUDW : MonoBehaviour
    {

        UDW_JSON_FORMAT _udwData;

        /// <summary>
        /// URL and CDN dereference _udwData, which stays null until a reply has been parsed, so
        /// read them only after a successful response.
        /// </summary>
        public string URL { get { return _udwData.Url; } }
        public string CDN { get { return _udwData.ext; } }

        string udw_URL_head = "https://udw.example:10030/1/updatechecker.aspx?ssn=49";
        string BundleIdentify = "&bundleid=com.example.app";
        string Market = "&market=";
        string version = "&version=";
        string udw_URL_tail = "&filesetno=0";

        StringBuilder UrlStrbuilder = new StringBuilder();
        string result_UDW_Url;

        private void CreateURL()
        {
            // The builder is a reused field, so it is cleared first; otherwise a second call would
            // append a second URL onto the first.
            UrlStrbuilder.Remove(0, UrlStrbuilder.Length);
            UrlStrbuilder.Append(udw_URL_head);
            
            Market = "&market=12";
            
            UrlStrbuilder.Append(Market);
            UrlStrbuilder.Append(BundleIdentify);
            UrlStrbuilder.Append(version);

            // For a client version string of 1.2.3, the query continues with "&market=12", the
            // bundle id, "&version=1.2.3" and "&filesetno=0".
            var clientVersionText = GameVersion.ClientVersionString;
            UrlStrbuilder.Append(clientVersionText);
            UrlStrbuilder.Append(udw_URL_tail);

            result_UDW_Url = UrlStrbuilder.ToString();
        }

        public eUDWState UDWState;
        public bool isUDWCheck = true;
        public int versionStatus;

        public void UDW()
        {
            CreateURL();

            var udw = WWW_UDW.instace;
            udw.OnHttpRequest += OnHttpRequest;
            udw.GET(100, result_UDW_Url);
        }

        public IEnumerator UDW_Async()
        {
            // isUDWCheck is cleared here and set back to true only when the reply code is 0, so a
            // caller can poll it after the coroutine finishes.
            isUDWCheck = false;
            CreateURL();

            var udw = WWW_UDW.instace;
            udw.OnHttpRequest += OnHttpRequest;
            yield return StartCoroutine(udw.GET_Aync(100, result_UDW_Url));
        }

        void OnHttpRequest(int id, WWW input_www)
        {
            if(input_www == null)
            {
                return;
            }
            if(input_www.error != null)
            {
                // On a transport error, the popup offers Application.Quit or UDW as a retry, which
                // rebuilds the URL and subscribes again.
                MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowTwoButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtClientMessage(1007), null, null, Application.Quit, null, UDW);
                UDWState = eUDWState.Error;
            }
            else
            {
                _udwData = JsonReader.Deserialize<UDW_JSON_FORMAT>(input_www.text);
                switch(_udwData.Code)
                {
                    case 0:
                        UDWState = eUDWState.Normal;
                        isUDWCheck = true;
                        break;

                    case 1:
                        UDWState = eUDWState.Check;
                        MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Set_All_UI_Visible(false);
                        MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(_udwData.Msg, null, null, Application.Quit);
                        break;

                    case 2:
                        UDWState = eUDWState.Update;
                        MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Set_All_UI_Visible(false);
                        MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(_udwData.Msg, null, null, GotoAppStore);
                        break;

                    case -2:
                        UDWState = eUDWState.Error;
                        MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Set_All_UI_Visible(false);
                        MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(_udwData.Msg, null, null, Application.Quit);
                        break;

                    default:
                        UDWState = eUDWState.Error;
                        MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Set_All_UI_Visible(false);
                        MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(_udwData.Msg, null, null, Application.Quit);
                        break;
                }

                // The flag defaults to true, so a reply without a versionStatus entry leaves the
                // recommend shop open; only a value of 5 turns it off.
                bool recommendShopFlag = true;

                if (null != _udwData.data && 0 < _udwData.data.Count && true == _udwData.data.ContainsKey("versionStatus") )
                {
                    // int.Parse throws if the server sends a non-numeric versionStatus.
                    versionStatus = int.Parse(_udwData.data["versionStatus"]);

                    recommendShopFlag = (versionStatus != 5);
                }


                GameConfig.SetBool(eClientConfigTableTag_ClientConfig.OpenContents_RecommendShop, recommendShopFlag);

            }
            var udw = WWW_UDW.instace;
            udw.OnHttpRequest -= OnHttpRequest;
        }

        void GotoAppStore()
        {
            MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Set_All_UI_Visible(true);
            // The store URL is opened only when it is non-empty, but the app quits in either case.
            if (_udwData.Url.Length > 0)
            {
                Application.OpenURL(_udwData.Url);
            }
            Application.Quit();

        }

        /// <summary>
        /// True only after a reply with code 0, or after SetUDWState set Normal directly.
        /// </summary>
        public bool CheckUDW()
        {
            return (UDWState == eUDWState.Normal);
        }

        public void SetUDWState(eUDWState state)
        {
            UDWState = state;
        }
    }
}
