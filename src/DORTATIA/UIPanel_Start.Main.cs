/*
 * Runs the start screen and its login sequence. During patching it shows a download bar and notice
 * text, and it drives a native CDN loading view whose image and BGM rotate on a timer in Update.
 * After that it shows the login buttons. Each sign-in path ends in ConnectServer, which starts a
 * chain of request/response packets: crypto key, game login, account check, account data, record
 * data, then in-app restore, and finally the lobby scene. Each callback moves the chain on only
 * for SUCCEED and otherwise shows a one-button popup. Later packets read AccountId, AuthKey and
 * AccountSN from DataManager, so the steps must run in this order.
 */
using Packet;
using Packet.Base;
using Packet.DataType;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPanel_StartMain : UIPanel
    {
        /// <summary>
        /// Update writes this back into the placeholder on every frame the account field is not
        /// focused.
        /// </summary>
        private string _msgAccountPlaceholder = "계정 ID를 입력해주세요.";

        private InputField _inputAccountId;
        private Text _txtAccountPlaceholder;
        private Slider _sldDownloadBar;
        private Text _txtDownloadProgress;
        private Text _txtNotice;

        private Transform _tmStartRoot;
        private bool _isClickBtnStart;
        private Transform _tmStartGameBI;

        private Transform _tmGameInfoRoot;
        private Text _txtVersion;

        private Transform _tmCdnImageBg;
        private RectTransform _rtmCdnImage;
        private bool _isCdnLoading;
        /// <summary>
        /// Row index into TXT_CDN_LOADING_INFO for the image on show; Update wraps it back to 0
        /// after the last row.
        /// </summary>
        private int _cdnSpriteCrtIndex;
        /// <summary>
        /// Seconds gathered since the last image change, compared against the current row's time
        /// value.
        /// </summary>
        private float _cdnSpriteChangeTime;
        /// <summary>
        /// Current loading-table row; while it is null, Update does not rotate images.
        /// </summary>
        private Txt_CdnLoadingInfoData _txtCdnLoadingData;
        /// <summary>
        /// Name of the BGM now playing, so that moving to a row with the same BGM does not restart
        /// the music.
        /// </summary>
        private string _cdnPlayBGMName = string.Empty;

        private Button _btnStart;
        private Button _btnFacebook;
        private Button _btnGoogle;
        private Button _btnGameCenter;
        private Button _btnGuest;

        /// <summary>
        /// Finds child widgets by their hierarchy paths. It hides the account field, the download
        /// bar and the start group until later calls show them.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _tmCdnImageBg = Find("Group_CDN/Image_BG");
            _rtmCdnImage = Find<RectTransform>("Group_CDN/Image_CDN");

            _inputAccountId = Find<InputField>("InputField_Name");
            // Emoji are stripped from the account ID each time editing ends.
            _inputAccountId.onEndEdit.AddListener(OnEndEdit_InputAccountID);
            _txtAccountPlaceholder = Find<Text>("InputField_Name/Placeholder");
            _inputAccountId.Hide();

            _sldDownloadBar = Find<Slider>("Slider_Progress");
            _sldDownloadBar.value = 0f;
            _txtDownloadProgress = Find<Text>("Slider_Progress/Text_Progress");
            _txtDownloadProgress.text = "0%";
            _sldDownloadBar.Hide();

            _txtNotice = Find<Text>("Text_Notice");
            _txtNotice.text = string.Empty;

            _tmStartRoot = Find("Group_Start");
            _tmStartGameBI = _tmStartRoot.Find("Group_BI");

            _btnStart = _tmStartRoot.Find<Button>("Button_TouchScreen/Button_Start");
            _btnStart.SetEvent(OnClick_BtnStart);
            _btnFacebook = _tmStartRoot.Find<Button>("Button_Facebook");
            _btnGoogle = _tmStartRoot.Find<Button>("Button_Google");
            _btnGameCenter = _tmStartRoot.Find<Button>("Button_Apple");
            _btnGuest = _tmStartRoot.Find<Button>("Button_Guest");
            _btnFacebook.AddEvent(OnClick_BtnFacebook);
            _btnGoogle.AddEvent(OnClick_BtnGoogle);
            _btnGameCenter.AddEvent(OnClick_BtnGameCenter);
            _btnGuest.AddEvent(OnClick_BtnGuest);
            _tmStartRoot.Hide();

            _tmGameInfoRoot = Find("Group_GameInfo");
            _txtVersion = _tmGameInfoRoot.Find<Text>("Text_Version");
        }

        void Update()
        {
            // The placeholder is cleared only while the field is focused and the text is still
            // non-empty, so it is not rewritten every frame. The placeholder message comes back as
            // soon as focus leaves.
            if (_inputAccountId.isFocused && string.IsNullOrEmpty(_txtAccountPlaceholder.text) == false)
            {
                _txtAccountPlaceholder.text = string.Empty;
            }
            else if (_inputAccountId.isFocused == false)
            {
                _txtAccountPlaceholder.text = _msgAccountPlaceholder;
            }

            if (_isCdnLoading && _txtCdnLoadingData != null)
            {
                _cdnSpriteChangeTime += Time.deltaTime;
                // With a row time of 3 and 3.1 seconds gathered, the modulo keeps the extra 0.1 s,
                // so the next change still comes about 3 s later. Only one step is taken per
                // frame.
                if (_cdnSpriteChangeTime > _txtCdnLoadingData.time)
                {
                    _cdnSpriteChangeTime %= _txtCdnLoadingData.time;
                    ++_cdnSpriteCrtIndex;
                    // Wraps around after the last row. With 4 rows, the index goes 3, then 4, and
                    // is reset to 0.
                    if (_cdnSpriteCrtIndex >= TableManager.inst.TXT_CDN_LOADING_INFO.Count())
                    {
                        _cdnSpriteCrtIndex = 0;
                    }

					ChangeLoadingCDNImage(_cdnSpriteCrtIndex);
                }
            }
        }

        public void DisableGameBI()
        {
            _tmStartGameBI.gameObject.Hide();
        }

        /// <summary>
        /// Has GameVersion build its client version first, then shows the UI version string in the
        /// game info group.
        /// </summary>
        public void ShowClientVersion()
        {
            GameVersion.SetupClientVersion();
            _txtVersion.text = GameVersion.UIVersionString;
        }

        public void SetNoticeText(string text_)
        {
            _txtNotice.text = text_;
        }

        /// <summary>
        /// The game info group is hidden while the download bar is visible, and ShowInputUI shows
        /// it again.
        /// </summary>
        public void ShowDownloadBar()
        {
            _sldDownloadBar.Show();
            _tmGameInfoRoot.Hide();
        }

        public void HideDownloadBar()
        {
            _sldDownloadBar.Hide();
        }

        /// <summary>
        /// Shows the version info and start group, then plays the sound with ID 1117.
        /// </summary>
        public void ShowInputUI()
        {
            _tmGameInfoRoot.Show();
            _tmStartRoot.Show();

            StartCoroutine(SoundManager.inst.PlaySFX(1117, 0f));
            
            // If the platform-ID check fails and this is not the first login, the Facebook and
            // Google buttons replace the single start button. In any other case the visibility is
            // left as it was.
            if (NativeManager.inst.IsPlatformAllID() == false && GameConfig.GameSystem_IsFirstLogin == false)
            {
                _btnFacebook.Show();
                _btnGoogle.Show();
                _btnStart.Hide();
            }
        }

        /// <summary>
        /// Shows curSize_ as a fraction of totalSize_. For example, 250 of 1000 puts the slider at
        /// 0.25 with the text "25.00%". url_ is not read.
        /// </summary>
        public void ProcessDownloadBar(string msg_, long totalSize_, long curSize_, int totalCount_ = -1, int curIndex_ = -1, string url_ = "")
        {
            float progress = curSize_ / (float)totalSize_;
            _sldDownloadBar.value = progress;
            _txtDownloadProgress.text = (progress * 100.0f).ToString("F2") + "%";

            // The notice text is replaced only when the caller gives both a count and an index,
            // that is, when neither is left at the -1 default.
            if (totalCount_ != -1 && curIndex_ != -1)
            {
                _txtNotice.text = msg_;
            }
        }

        /// <summary>
        /// Coroutine that shows the background, waits for the end of the frame, then creates the
        /// native loading view and places it over the Image_CDN rect. Rotation in Update starts
        /// only once the first image has been set.
        /// </summary>
        public IEnumerator StartLoadingCDNImage()
        {
            _tmCdnImageBg.Show();

            yield return new WaitForEndOfFrame();
            NativeManager.inst.plugin.Init_LoadingView();

            var canvasScaler = UIManager.inst.CurCanvas.GetComponent<CanvasScaler>();
            Vector2 screenScale;
            // Pixels per canvas unit on each axis: the current resolution divided by the canvas
            // size.
            screenScale.x = GameOptions.inst.GetCurrentResolution().width / UIManager.inst.CurCanvas.GetComponent<RectTransform>().sizeDelta.x;
            screenScale.y = GameOptions.inst.GetCurrentResolution().height / UIManager.inst.CurCanvas.GetComponent<RectTransform>().sizeDelta.y;

            // Turns the image rect into a pixel rectangle measured from the top-left corner. The
            // anchored position is measured from the centre, so half the resolution is added, and
            // y is negated because UI y grows upward. For a 1920x1080 screen on a 1280x720 canvas
            // (scale 1.5), a 400x200 image at (0,0) gives w=600, h=300, x=660 and y=263.
            int w = (int)(_rtmCdnImage.rect.width * screenScale.x);
            int h = (int)(_rtmCdnImage.rect.height * screenScale.y);
            int x = (int)(_rtmCdnImage.anchoredPosition.x * screenScale.x) - (w / 2);
            int y = (int)(-(_rtmCdnImage.anchoredPosition.y + 85f) * screenScale.y) - (h / 2);
            x += GameOptions.inst.GetCurrentResolution().width / 2;
            y += GameOptions.inst.GetCurrentResolution().height / 2;
            // Passes x and y plus the gaps to the right and bottom edges. For the example above
            // these are 660, 263, 660 and 517.
            NativeManager.inst.plugin.Set_LoadingView_Margin(x, y, GameOptions.inst.GetCurrentResolution().width - (x + w), GameOptions.inst.GetCurrentResolution().height - (y + h));

            ChangeLoadingCDNImage(_cdnSpriteCrtIndex);
            _isCdnLoading = true;
        }

        /// <summary>
        /// Loads row idx, restarts the BGM only when its name differs from the one playing, and
        /// sends the image URL to the native view. The URL is the CDN root, then "/Loading/", then
        /// the row's image name.
        /// </summary>
        public void ChangeLoadingCDNImage(int idx)
        {
            _txtCdnLoadingData = TableManager.inst.TXT_CDN_LOADING_INFO.GetData(idx);
            if(_cdnPlayBGMName.Equals(_txtCdnLoadingData.BgmName) == false)
            {
                _cdnPlayBGMName = _txtCdnLoadingData.BgmName;
                SoundManager.inst.StartBGM(_cdnPlayBGMName, 0f);
            }

            string url = string.Format("{0}{1}{2}", Const.CDN_URL_ROOT, "/Loading/", _txtCdnLoadingData.ImageName);
            NativeManager.inst.plugin.Change_LoadingView(url);
        }

        /// <summary>
        /// Clears all rotation state so that a later StartLoadingCDNImage begins again from row 0.
        /// It shows the parent group but hides only the background, then destroys the native view
        /// and switches to the title BGM.
        /// </summary>
        public void StopLoadingCDNImage()
        {
            _isCdnLoading = false;
            _cdnSpriteCrtIndex = 0;
            _cdnSpriteChangeTime = 0f;
            _txtCdnLoadingData = null;
            _cdnPlayBGMName = string.Empty;

            _tmCdnImageBg.parent.Show();
            _tmCdnImageBg.Hide();

            NativeManager.inst.plugin.Destroy_LoadingView();

            SoundManager.inst.StartBGM(Const.PATH_SND_BGM_TITLE, 0f);
        }

        /// <summary>
        /// Does nothing while the parent CDN group is inactive. Otherwise it sets the native view's
        /// visibility and the Update rotation flag together, so they stay in step.
        /// </summary>
        public void PauseLoadingCDNImage(bool isPause)
        {
            if (_tmCdnImageBg.parent.gameObject.activeSelf == false)
            {
                return;
            }

            NativeManager.inst.plugin.Visible_LoadingView(!isPause);
            _isCdnLoading = !isPause;
        }

        public void ShowLoadingCDNImage()
        {
            // Returns only when both the group and its background are inactive.
            if(_tmCdnImageBg.parent.gameObject.activeSelf == false && _tmCdnImageBg.gameObject.activeSelf == false)
            {
                return;
            }

            // The group is shown first, since PauseLoadingCDNImage does nothing while it is hidden.
            _tmCdnImageBg.parent.Show();
            PauseLoadingCDNImage(false);
        }

        public void HideLoadingCDNImage()
        {
            // Returns in the state StopLoadingCDNImage leaves behind, with the parent active and
            // the background hidden.
            if (_tmCdnImageBg.parent.gameObject.activeSelf == true && _tmCdnImageBg.gameObject.activeSelf == false)
            {
                return;
            }

            // Pauses before hiding the parent, because PauseLoadingCDNImage returns early once the
            // parent is inactive.
            PauseLoadingCDNImage(true);
            _tmCdnImageBg.parent.Hide();
        }

        /// <summary>
        /// Stores the account ID that SendPkt_GameLogin later puts in its packet. It sets an
        /// initial web peer crypto key, which a successful crypto-key reply replaces, and then
        /// starts the packet chain.
        /// </summary>
        public void ConnectServer(string accountId_)
        {
            DataManager.inst.AccountId = accountId_;
            NetworkManager.inst.SetWebPeerCryptokey("YOUR_PUBLIC_CRYPTO_KEY");
            SendPkt_CryptoKeyCreate();
        }

        public void OnClick_BtnStart()
        {
            UIManager.inst.CanvasStart.RequestPlatformSignIn();
        }

        private void OnClick_BtnGoogle()
        {
            // Google sign-in first sends a cookie-seed request through PlatformManager, which
            // receives the canvas's StartGoogleSignIn as a callback.
            PlatformManager.inst.Send_XignCodeCookieSeedCreate(UIManager.inst.CanvasStart.StartGoogleSignIn, false);
        }

        private void OnClick_BtnGameCenter()
        {
            // The platform account sign-in goes straight to the native plugin, which reports back
            // to the canvas's RecvAccountSignIn.
            NativeManager.inst.plugin.Account_SignIn(UIManager.inst.CanvasStart.RecvAccountSignIn);
        }

        private void OnClick_BtnFacebook()
        {
            // Shows the waiting popup, then takes the same cookie-seed path as Google, with
            // StartFaceookSignIn as the callback.
            UIManager.inst.ShowPopup_Waiting(false);
            PlatformManager.inst.Send_XignCodeCookieSeedCreate(UIManager.inst.CanvasStart.StartFaceookSignIn, false);
        }

        private void OnClick_BtnGuest()
        {
            // Guest login skips any platform sign-in and hands true straight to RecvAccountSignIn.
            UIManager.inst.CanvasStart.RecvAccountSignIn(true);
        }

        private void OnEndEdit_InputAccountID(string value)
        {
            value = Util.emojiRegex.Replace(value, Util.replaceEmoji);
            _inputAccountId.text = value;
        }

        /// <summary>
        /// Sends AccountSN as 0, since the server-made SN first arrives in the crypto-key reply.
        /// The account ID and access token come from the native plugin.
        /// </summary>
        public void SendPkt_PlatformAuthenticate()
        {
            PKTPlatformAuthenticate pkt = new PKTPlatformAuthenticate();
            pkt.AccountSN = 0L;
            pkt.DeviceType = GameUtil.GetDeviceType();
            pkt.PlatformType = NativeManager.inst.GetPlatformType();
            pkt.AccountId = NativeManager.inst.plugin.GetAccountId();
            pkt.AccessToken = NativeManager.inst.plugin.GetAccountToken();
            NetworkManager.inst.SendPacket(pkt, RecvPkt_PlatformAuthenticate);
        }

        private void RecvPkt_PlatformAuthenticate(IPacket pkt)
        {
            PKTPlatformAuthenticateResult recvPkt = (PKTPlatformAuthenticateResult)pkt;
            PKTPlatformAuthenticateResult.eResultCode resultCode = recvPkt.ResultCode;
            if (resultCode == Packet.PKTPlatformAuthenticateResult.eResultCode.SUCCEED)
            {
                // On success, connects using the platform ID stored for the current platform type.
                ConnectServer(NativeManager.inst.GetPlatformID(NativeManager.inst.GetPlatformType()));
            }
            else
            {
                // On failure, resets to the full set of login buttons before showing the server's
                // result popup.
                ShowAllLoginButton();
                UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt, recvPkt.ResultCode, null, null, null);
            }
        }

        /// <summary>
        /// The guest platform ID is read before Account_ClearAuth and written back afterwards, so
        /// clearing the auth keeps the guest ID. The start button component is enabled again, but
        /// the button stays hidden.
        /// </summary>
        public void ShowAllLoginButton()
        {
            var guestPlatformid = NativeManager.inst.GetPlatformID(Packet.DataType.ePlatformType.Guest);
            NativeManager.inst.plugin.Account_ClearAuth();
            NativeManager.inst.SetPlatformID(Packet.DataType.ePlatformType.Guest, guestPlatformid);

            _btnStart.enabled = true;
            _btnFacebook.Show();
            _btnGoogle.Show();
            _btnStart.Hide();
        }

        /// <summary>
        /// Asks for a session crypto key, sending SN 0 together with the plugin's account ID and
        /// platform type.
        /// </summary>
        private void SendPkt_CryptoKeyCreate()
        {
            PKTCryptoKeyCreate pkt = new PKTCryptoKeyCreate();
            pkt.AccountSN       = 0L;
            pkt.AccountId       = NativeManager.inst.plugin.GetAccountId();
            pkt.PlatformType    = NativeManager.inst.GetPlatformType();
            NetworkManager.inst.SendPacket(pkt, RevcPkt_CryptoKeyCreate);
        }

        private void RevcPkt_CryptoKeyCreate(IPacket pkt_)
        {
            Packet.PKTCryptoKeyCreateResult recvPkt = (Packet.PKTCryptoKeyCreateResult)pkt_;
            Packet.PKTCryptoKeyCreateResult.eResultCode resultCode = recvPkt.ResultCode;
            if (resultCode == Packet.PKTCryptoKeyCreateResult.eResultCode.SUCCEED)
            {
                // 암호화 key
                NetworkManager.inst.SetWebPeerCryptokey(recvPkt.CryptoKey);
                NetworkManager.inst.SetWebPeerId(recvPkt.AccountSN);

                DataManager.inst.LinkedPlatformList = recvPkt.LinkedPlatformList;

                // Only a guest with no stored guest ID adopts the account ID issued by the server.
                // It is saved both in DataManager, which GameLogin reads, and as the guest
                // platform ID.
                if (NativeManager.inst.GetPlatformType() == ePlatformType.Guest && NativeManager.inst.GetPlatformID(ePlatformType.Guest).Equals(string.Empty) == true)
                {
                    // 비로그인 인경우 서버에서 계정id를 받아옴.
                    DataManager.inst.AccountId = recvPkt.AccountId;
                    NativeManager.inst.SetPlatformID(ePlatformType.Guest, recvPkt.AccountId);
                }

                SendPkt_GameLogin(recvPkt.AccountSN);
            }
            else
            {
                UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, recvPkt.ResultCode, null, null, null);
            }
        }

        /// <summary>
        /// Builds the login packet from device, locale and push data and sends it under the given
        /// SN. The account ID comes from DataManager, so ConnectServer or the crypto-key reply must
        /// have set it first.
        /// </summary>
        private void SendPkt_GameLogin(long accountSN_)
        {
            PKTGameLogin pkt = new PKTGameLogin();
            pkt.AccountSN = accountSN_;     // 서버에서 만들어진 sn
            pkt.DeviceType = GameUtil.GetDeviceType();
            pkt.PhoneNumber = NativeManager.inst.plugin.Get_Phone_Number();

            string advertisingId = NativeManager.inst.plugin.Get_AD_ID();
            // The advertising ID is set only when it is non-empty; otherwise the packet keeps its
            // own default.
            if (Extension.IsNullOrEmptyString(advertisingId) == false)
            {
                pkt.AdvertisingId = advertisingId;
            }

            pkt.AccountId = DataManager.inst.AccountId;

            pkt.DeviceInfo = NativeManager.inst.plugin.GetDeviceCode();
            pkt.OSInfo = NativeManager.inst.plugin.GetDeviceOSversion();
            
            pkt.MarketType = eMarketType.GoogleStore;
            pkt.CountryType = NativeManager.inst.plugin.GetLocaleCode();

            string pushToken = NativeManager.inst.plugin.GetPushId();
            // A null or empty push ID is always sent as an empty string.
            if (Extension.IsNullOrEmptyString(pushToken) == true)
            {
                pushToken = string.Empty;
            }
            pkt.PushToken = pushToken;

            // Only the OFF and ON options set PushAlarm; any other option leaves the packet's
            // default.
            switch (GameOptions.inst.PUSH_NOTY)
            {
                case GAME_OPTION_PUSH_NOTY.OFF:             pkt.PushAlarm = ePushAlarm.Deny; break;
                case GAME_OPTION_PUSH_NOTY.ON:              pkt.PushAlarm = ePushAlarm.Always; break;
                default: break;
            }

            pkt.PlatformType = NativeManager.inst.GetPlatformType();

            // 통신
            NetworkManager.inst.SendPacket(pkt, RevcPkt_GameLogin);
        }

        private void RevcPkt_GameLogin(IPacket pkt_)
        {
            var recv = (Packet.PKTGameLoginResult)pkt_;

            switch (recv.ResultCode)
            {
                case PKTGameLoginResult.eResultCode.SUCCEED:
                    {
                        // The auth key is stored before SendPkt_AccountCheck, because that request
                        // and every later one read it from DataManager.
                        DataManager.inst.AuthKey = recv.AuthKey;
                        SendPkt_AccountCheck();
                        break;
                    }

                case PKTGameLoginResult.eResultCode.TERMINATE_MEMBERSHIP:
                    {
                        DateTime dropoutDate    = recv.DropOutDateTime;
                        DateTime nowDate        = DateTime.Now;

                        TimeSpan dateSpan       = nowDate - dropoutDate;
                        // 604800 seconds is seven days. For a member who left three days ago
                        // (259200 s), the two-button popup offers a choice. One button clears the
                        // native auth. The other stores the auth key and sends a
                        // withdraw-secession request, which reads that key. After seven days only
                        // the result popup is shown.
                        if(dateSpan.TotalSeconds <= 604800d)
                        {
                            UIManager.inst.CurCanvas.ShowTwoButtonPopup(
                                        TableManager.inst.GetTxtMessage(20905),
                                        TableManager.inst.GetTxtMessage(20904),
                                        TableManager.inst.GetTxtMessage(12095),
                                        () =>
                                        {
                                            NativeManager.inst.plugin.Account_ClearAuth();
                                        },
                                        TableManager.inst.GetTxtMessage(20911),
                                        () =>
                                        {
                                            DataManager.inst.AuthKey    = recv.AuthKey;
                                            SendPkt_WithdrawSecession();
                                        });
                        }
                        else
                        {
                            UIManager.inst.CurCanvas.ShowOneButtonPopup(recv, recv.ResultCode, null, null, null);
                        }
                        break;
                    }

                case PKTGameLoginResult.eResultCode.PERMANENT_EXPULSION:
                    {
                        // Shows the server's restriction message directly instead of a result-code
                        // popup.
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(recv.RestrictMsg, null, null, null);
                        break;
                    }

                case PKTGameLoginResult.eResultCode.SANCTIONS:
                    {
                        // The sanction time goes on the first line, followed by the server's
                        // restriction message.
                        StringBuilder builder   = new StringBuilder();
                        builder.AppendLine(recv.PlaySanctionDateTime.ToString());
                        builder.Append(recv.RestrictMsg);
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(builder.ToString(), null, null, null);
                        break;
                    }


                default:
                    UIManager.inst.CurCanvas.ShowOneButtonPopup(recv, recv.ResultCode, null, null, null);
                    break;
            }
        }

        /// <summary>
        /// Sends the stored SN and the auth key saved by the game login reply.
        /// </summary>
        private void SendPkt_AccountCheck()
        {
            PKTAccountCheck pkt = new PKTAccountCheck();
            pkt.AccountSN = DataManager.inst.AccountSN;
            pkt.AuthKey = DataManager.inst.AuthKey;
            NetworkManager.inst.SendPacket(pkt, RecvPkt_AccountCheck);
        }

        private void RecvPkt_AccountCheck(IPacket pkt_)
        {
            var recv = (PKTAccountCheckResult)pkt_;
            PKTAccountCheckResult.eResultCode resultCode = recv.ResultCode;
            switch (resultCode)
            {
                case PKTAccountCheckResult.eResultCode.SUCCEED:
                    {
                        // Branches on the account state: an empty nickname opens nickname
                        // creation, an account without a character loads the character-create
                        // scene, and only a complete account goes on to load its data. The first
                        // two branches end this packet chain here.
                        DataManager.inst.NickName = recv.NickName;
                        // 닉네임
                        if (Extension.IsNullOrEmptyString(recv.NickName) == true)
                        {
                            UIManager.inst.OpenPopup(eUIPopupType.NickNameCreate);
                        }
                        else
                        {
                            if (recv.CharacterEnabled == false)
                            {
                                SceneManager.inst.LoadScene(eSceneType.CharacterCreate);
                            }
                            else
                            {
                                SendPkt_AccountDataLoad();
                            }
                        }
                    }
                    break;

                default:
                {
                    UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, recv.ResultCode, null, null, null);
                }
                break;
            }
        }

        /// <summary>
        /// Requests the full account data, with the market type fixed to GoogleStore as in game
        /// login.
        /// </summary>
        private void SendPkt_AccountDataLoad()
        {
            PKTAccountDataLoad pkt = new PKTAccountDataLoad();
            pkt.AccountSN = DataManager.inst.AccountSN;
            pkt.AuthKey = DataManager.inst.AuthKey;
            pkt.MarketType = eMarketType.GoogleStore;
            NetworkManager.inst.SendPacket(pkt, RecvPkt_AccountDataLoad);
        }

        private void RecvPkt_AccountDataLoad(IPacket pkt_)
        {
            var recv = (PKTAccountDataLoadResult)pkt_;
            PKTAccountDataLoadResult.eResultCode resultCode = recv.ResultCode;
            switch (resultCode)
            {
                case PKTAccountDataLoadResult.eResultCode.SUCCEED:
                    {
                        // Builds all account data from the reply before requesting the record
                        // data.
                        DataManager.inst.MakeDataAll(recv);
                        SendPkt_RecordAllDataLoad();
                    }
                    break;

                default:
                    {
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, recv.ResultCode, null, null, null);
                    }
                    break;
            }
        }

        private void SendPkt_RecordAllDataLoad()
        {
            PKTRecordAllDataLoad pkt = new PKTRecordAllDataLoad();
            pkt.AccountSN           = DataManager.inst.AccountSN;
            pkt.AuthKey             = DataManager.inst.AuthKey;

            NetworkManager.inst.SendPacket(pkt, RecvPkt_RecordAllDataLoad);
        }

        private void RecvPkt_RecordAllDataLoad(IPacket pkt_)
        {
            var recv = (PKTRecordAllDataLoadResult)pkt_;

            PKTRecordAllDataLoadResult.eResultCode resultCode = recv.ResultCode;
            switch (resultCode)
            {
                case PKTRecordAllDataLoadResult.eResultCode.SUCCEED:
                    {
                        // After the record reward data is built, the chat peer is activated and
                        // the in-app restore check runs as the last step before the lobby.
                        DataManager.inst.MakeRecordRewardData(recv);
                        NetworkManager.inst.ActivateChatPeer();
                        CheckRestore();
                    }
                    break;

                default:
                    {
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, recv.ResultCode, null, null, null);
                    }
                    break;
            }
        }

        private void SendPkt_WithdrawSecession()
        {
            PKTWithdrawSecession pkt = new PKTWithdrawSecession();
            pkt.AccountSN   = DataManager.inst.AccountSN;
            pkt.AuthKey     = DataManager.inst.AuthKey;
            NetworkManager.inst.SendPacket(pkt, RecvPkt_WithdrawSecession);
        }

        /// <summary>
        /// On success, shows a message whose confirm button restarts the game through SceneManager.
        /// </summary>
        private void RecvPkt_WithdrawSecession(IPacket pkt_)
        {
            var recv = (PKTWithdrawSecessionResult)pkt_;
            PKTWithdrawSecessionResult.eResultCode resultCode = recv.ResultCode;

            switch (resultCode)
            {
                case PKTWithdrawSecessionResult.eResultCode.SUCCEED:
                    {
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(
                            TableManager.inst.GetTxtMessage(20907),
                            TableManager.inst.GetTxtMessage(20904),
                            null,
                            () => {
                            SceneManager.inst.Restart();
                            });
                    }
                    break;

                default:
                    {
                        UIManager.inst.CurCanvas.ShowOneButtonPopup(pkt_, recv.ResultCode, null, null, null);
                    }
                    break;
            }
        }


        void CheckRestore()
        {
            // 이어하기 & 구매복원 리스트 갱신
            NativeManager.inst.plugin.Request_InApp_Restore(RecvCheckRestore);
        }

        /// <summary>
        /// Receives the in-app restore result. A null packet or any result other than SUCCEED skips
        /// every update, but the lobby is loaded in every case.
        /// </summary>
        void RecvCheckRestore(IPacket pkt_)
        {
            if (pkt_ != null)
            {
                var recv = (PKTCustomGoodsBuyResult)pkt_;

                PKTCustomGoodsBuyResult.eResultCode resultCode = recv.ResultCode;
                switch (resultCode)
                {
                    // Applies the restored purchase: shop buffs, buy limits, popup buy data,
                    // currencies, missions and storage slots.
                    case PKTCustomGoodsBuyResult.eResultCode.SUCCEED:
                        {
                            // 샵 버프 정보 갱신
                            DataManager.inst.UpdateShopBuffData(recv.GoodsFuncDataList);
                            // 재화구매 정보 갱신
                            DataManager.inst.AddBuyLimitData(recv.BuyLimitData);
                            DataManager.inst.AddPopupBuyData(recv.PopupBuyInfo);
                            // 재화 갱신
                            GameManager.inst.UpdateGold(recv.PropertyData.Gold);
                            GameManager.inst.UpdateCash(recv.PropertyData.Cash);
                            GameManager.inst.UpdateStagePower(recv.PropertyData.StagePowerDataList);
                            GameManager.inst.UpdateArenaPoint(recv.PropertyData.ArenaPoint);
                            GameManager.inst.UpdateGuildPoint(recv.PropertyData.GuildContributePoint);
                            GameManager.inst.UpdateFriendShipPoint(recv.PropertyData.FriendshipPoint);

                            // 미션 정보 갱신
                            DataManager.inst.SetMissionData(recv.UpdateMissionDataList);

                            // 데이터 갱신
                            var max = recv.SkillStorageSlotDataList.Count;
                            for (int i = 0; i < max; i++)
                            {
                                // Only slots with an ID of 0 or above are applied; entries with -1
                                // or lower are skipped.
                                if (-1 < recv.SkillStorageSlotDataList[i].SkillStorageSlotId)
                                {
                                    GameManager.inst.UpdateSkillStorage(recv.SkillStorageSlotDataList[i]);
                                }
                            }
                            max = recv.ItemStorageSlotDataList.Count;
                            for (int i = 0; i < max; i++)
                            {
                                if (-1 < recv.ItemStorageSlotDataList[i].ItemStorageSlotId)
                                {
                                    GameManager.inst.UpdateItemStorage(recv.ItemStorageSlotDataList[i]);
                                }
                            }
                        }
                        break;

                    default:
                        break;
                }
            }

            // The lobby opens on its main panel.
            UIManager.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
            SceneManager.inst.LoadScene(eSceneType.Lobby);
        }
    }
}
