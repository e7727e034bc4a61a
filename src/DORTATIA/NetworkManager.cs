/*
 * Manages the client's two server connections: an HTTP POST peer for game packets and a websocket
 * peer for chat. SendPacket starts a coroutine that waits while _isSendingPacket is set, then sets
 * the flag and posts the packet. Within this class, only Initialize and ResendPacket clear that
 * flag; the public property exposes it to other code. RecvPacket turns restart and force-close
 * results into popups, and otherwise passes the reply to the stored callback once. Chat sends that
 * carry a callback are gated in the same way by _isSendingChatPacket. A failed chat send rebuilds
 * the peer and marks the packet for retry. Connection errors schedule reconnects with a delay that
 * grows up to a cap. Update pumps chat receives on every frame.
 */
using System.Collections;

using UnityEngine;

using VELDANIA.Utility;
using Packet;
using Packet.Base;
using Packet.Utility;
using Network.Base;
using Network.Packet;
using ClientNetworkLib.Network;
using ClientNetworkLib.Utility;
using Base = Packet.Base;

namespace DORTATIA
{
    public class NetworkManager : MonoManager<NetworkManager, DontDestroyable>
    {
        /// <summary>
        /// Fallback endpoints, used when the configured URL list has no usable entry with the
        /// matching scheme.
        /// </summary>
        private readonly string CHAT_SERVER_PATH    = "ws://game-server.example:3010/api/PacketReceiver";        // 채팅 테스트 서버
        private readonly string WEB_SERVER_PATH     = "http://game-server.example:2010/PacketHandler";             // POST 테스트 서버

        /// <summary>
        /// Both registries are filled in Initialize and passed to the web peer and to the chat
        /// peer's Receive call.
        /// </summary>
        private IPacketManager _packetManager = new PacketManager();
        private IPacketHandlerManager _packetHandleManager = new PacketHandlerManager();
        private ChatPeer _chatPeer = null;
        private WebClientPeerBase _webPeer = null;
        private WebServerRequest _webServerRequest = null;

        /// <summary>
        /// Set to true by SendPacket and back to false by RecvPacket.
        /// </summary>
        [SerializeField]
        private bool _isShowWaitForConnection = false;
        /// <summary>
        /// Gate that lets only one SendPacketDelayed coroutine post at a time.
        /// </summary>
        [SerializeField]
        private bool _isSendingPacket = false;
        /// <summary>
        /// Callback for the pending game reply; RecvPacket invokes it once and then clears it.
        /// </summary>
        private System.Action<Base.IPacket> _recvCallback;

        private bool _isSendingChatPacket = false;
        private System.Action<Base.IPacket> _recvChatCallback;


        /// <summary>
        /// Last packet sent, other than security packets, kept so that ResendPacket can send it
        /// again.
        /// </summary>
        [SerializeField]
        private Base.IPacket _curSendingPacket = null;

        /// <summary>
        /// Saved by SetWebPeerCryptokey and applied to the chat peer by SetChatCryptoKey(false).
        /// </summary>
        private string _cryptoKey;
        /// <summary>
        /// Delay before the next chat reconnect; reset after a successful connect and multiplied
        /// after each wait.
        /// </summary>
        private float _curChatRetryTimeOutSec = Const.NET_CHAT_RETRY_CONNECT_TIME_RESET;
        private bool _isRetryChatPacket = false;
        private Base.IPacket _curChatSendingPacket = null;
        private Base.IPacket _retryChatSendPacket = null;
        private System.Action<Base.IPacket> _retryRecvChatCallback = null;
        private Coroutine _chatRetryCoroutine = null;

        public string UDW_SERVER_PATH { get; set; }
        public string UDW_CHAT_PATH { get; set; }

        public bool IsSendingPacket
        {
            get { return _isSendingPacket; }
            set { _isSendingPacket = value; }
        }

        /// <summary>
        /// The setter does nothing, so only ConnectServer assigns the request component.
        /// </summary>
        public WebServerRequest WebServerRequest
        {
            get { return _webServerRequest; }
            private set { return; }
        }

        /// <summary>
        /// Incoming chat packets are processed here, once per frame, on the main thread.
        /// </summary>
        protected override void Update()
        {
            if(_chatPeer != null)
            {
                _chatPeer.Receive(_packetManager, _packetHandleManager);
            }
        }

        #region Manager Implement Methods ▶
        /// <summary>
        /// The registries must be initialized before ConnectServer, because the web peer is built
        /// with them.
        /// </summary>
        public override void Initialize()
        {
            _isSendingPacket = false;
            _isShowWaitForConnection = false;
            
            PacketManagerUtility.Initialize(ref _packetManager);
            PacketHandlerManagerUtility.Initialize(ref _packetHandleManager);
            ConnectServer();
        }

        public override void Terminate()
        {
            TerminateChatPeer();
        }

        #endregion

        /// <summary>
        /// The retry coroutine is stopped as well, so a pending reconnect cannot run against a peer
        /// that has been dropped.
        /// </summary>
        public void TerminateChatPeer()
        {
            if (_chatPeer != null)
            {
                _chatPeer.Disconnect();
                StopChatRetryConnect();
                _chatPeer = null;
            }
        }

        #region Method
        /// <summary>
        /// 기본 패킷 전송
        /// </summary>
        /// <param name="pkt_"></param>
        /// <param name="recvCallback_"></param>
        public void SendPacket(Base.IPacket pkt_, System.Action<Base.IPacket> recvCallback_ = null)
        {
            _isShowWaitForConnection = true;
            StartCoroutine(SendPacketDelayed(pkt_, recvCallback_));
        }

        /// <summary>
        /// 패킷 재전송
        /// </summary>
        public void ResendPacket()
        {
            // Clearing the gate lets the new coroutine pass its wait loop at once.
            // SendPacketDelayed stores the packet and callback again, so a second resend still has
            // them.
            _isSendingPacket = false;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(_curSendingPacket, _recvCallback);
        }

        public void RecvPacket(Base.IPacket pkt_)
        {
            // Each reply passed here is expected to be a JSONResultPacketBase; the as-cast yields
            // null for any other type.
            Packet.Base.JSONResultPacketBase jsonPacket = pkt_ as Packet.Base.JSONResultPacketBase;
            // Restart and force-close results show a popup and return before the callback runs.
            // Message 104 is used when the auth key update time has expired and 103 otherwise. An
            // invalid auth key quits the application; every other force close restarts the scene.
            if (jsonPacket.IsRestart() == true)
            {
                string msg = string.Empty;

                if (jsonPacket.IsExpiredAuthKeyUpdateTime())
                {
                    msg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(104);
                }
                else
                {
                    msg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(103);
                }
                MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(msg, null, null, MonoSingleton<SceneManager, DontDestroyable>.inst.Restart);
                return;
            }
            
            if (jsonPacket.IsForceClose() == true)
            {
                if (jsonPacket.IsInvalidAuthKey() == true)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(102), null, null, Application.Quit);
                }
                else
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(103), null, null, MonoSingleton<SceneManager, DontDestroyable>.inst.Restart);
                }
                return;
            }

            // The callback is one-shot: it is cleared after a single reply.
            if(_recvCallback != null)
            {
                _recvCallback(pkt_);
                _recvCallback = null;
            }
            
            if(null != MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.HideWaitingPopup(false);
            }
            _isShowWaitForConnection = false;
        }

        /// <summary>
        /// A pending key-creation packet is discarded rather than retried, and all retry state is
        /// cleared. Any other pending packet is resent once.
        /// </summary>
        public void RetrySendChatPacket()
        {
            if(_retryChatSendPacket != null && _retryChatSendPacket is PKTChatCryptoKeyCreate)
            {
                _isSendingChatPacket = false;
                _isRetryChatPacket = false;
                _retryRecvChatCallback = null;
                _curChatSendingPacket = _retryChatSendPacket = null;                
                return;
            }

            if (_isRetryChatPacket)
            {
                // It is sent without a callback, so it goes straight to CheckChatPeerSend. Its
                // saved callback in _retryRecvChatCallback is run by RecvChatPacket while
                // _curChatSendingPacket still equals _retryChatSendPacket.
                SendChatPacket(_retryChatSendPacket);
                _isRetryChatPacket = false;
            }
        }

        public void SendChatPacket(Base.IPacket pkt_, System.Action<Base.IPacket> recvChatCallback_ = null)
        {
            // Does nothing when no chat peer exists. Packets without a callback skip the
            // _isSendingChatPacket gate.
            if(_chatPeer != null)
            {
                if (recvChatCallback_ == null)
                {
                    CheckChatPeerSend(pkt_);
                }
                else
                {
                    StartCoroutine(SendChatPacketDelayed(pkt_, recvChatCallback_));
                }
            }
        }

        public void RecvChatPacket(Base.IPacket pkt_)
        {
            // This is a reference comparison; it matches when the reply follows a retried send,
            // and also when both fields are null.
            if(_curChatSendingPacket == _retryChatSendPacket)
            {
                if (_retryRecvChatCallback != null)
                {
                    _retryRecvChatCallback(pkt_);
                    _retryRecvChatCallback = null;
                    _isSendingChatPacket = false;
                }
                _curChatSendingPacket = _retryChatSendPacket = null;                
            }            
            else if (_recvChatCallback != null)
            {
                // _recvChatCallback is not cleared here, so it also receives later replies until
                // another send replaces it.
                _recvChatCallback(pkt_);            
                _isSendingChatPacket = false;                
            }
        }

        /// <summary>
        /// A peer is created only when none exists. Each new peer starts with the default key and
        /// reports its results through ChatPostError and ChatPostConnect.
        /// </summary>
        public void ActivateChatPeer()
        {
            if (_chatPeer == null)
            {
                var marshaller = new JSONMarshaller();
                marshaller.SetCryptoConverter(new TripleDESConverter());

                _chatPeer = new ChatPeer(marshaller, UDW_CHAT_PATH);
                _chatPeer.PeerId = System.Convert.ToString(MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN);
                _chatPeer.CryptoKey = "YOUR_DEFAULT_ENCRYPTION_KEY";
                _chatPeer.PostErrorFunc += ChatPostError;
                _chatPeer.PostConnectionFunc += ChatPostConnect;
                _chatPeer.Connect();
            }
        }

        /// <summary>
        /// true sets the default key, as ChatPostConnect does right after connecting; false
        /// switches to the saved key when one exists. Both branches assume _chatPeer is not null.
        /// </summary>
        public void SetChatCryptoKey(bool isFirst)
        {
            if (isFirst == false)
            {
                if (!string.IsNullOrEmpty(_cryptoKey))
                {
                    _chatPeer.CryptoKey = _cryptoKey;
                }
            }
            else
            {
                _chatPeer.CryptoKey = "YOUR_DEFAULT_ENCRYPTION_KEY";
            }
        }

        /// <summary>
        /// Does nothing until ConnectServer has created the peer and the request. It resets the
        /// packet sequence, stores the account serial number and writes it as the peer id on both
        /// peer references.
        /// </summary>
        public void SetWebPeerId(long accountSN_)
        {
            if (null != _webServerRequest && null != _webPeer)
            {
                _webPeer.InitializePacketSequenceNo();
                MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN = accountSN_;
                WebClientPeerBase peer = _webServerRequest.Peer;
                string accountSNStr = System.Convert.ToString(accountSN_);
                _webPeer.PeerId = accountSNStr;
                peer.PeerId = accountSNStr;
            }
        }

        /// <summary>
        /// The key is also saved so that SetChatCryptoKey(false) can later apply it to chat.
        /// </summary>
        public void SetWebPeerCryptokey(string cryptoKey_)
        {
            if (null != _webServerRequest && null != _webPeer)
            {
                WebClientPeerBase peer = _webServerRequest.Peer;

                _cryptoKey = cryptoKey_;
                string secKey = cryptoKey_;
                _webPeer.CryptoKey = secKey;
                peer.CryptoKey = secKey;
            }
        }

        public void InitializePacketSequenceNo()
        {
            if(_webPeer != null)
            {
                _webPeer.InitializePacketSequenceNo();
            }
        }

        #endregion

        #region Implement Methods ▶

        /// <summary>
        /// 서버 접속
        /// </summary>
        private void ConnectServer()
        {
            // The configured URL is a comma-separated list: the first entry is used for web
            // requests and the second for chat. Each entry is checked with Contains, not
            // StartsWith, for its scheme. An empty entry, an entry without the scheme, a missing
            // second entry or a null URL falls back to the constant endpoints.
            IMarshaller marshaller = new JSONMarshaller();
            marshaller.SetCryptoConverter(new TripleDESConverter());
            string connectUrl = MonoSingleton<GameMain, DontDestroyable>.inst.UDW_CONNET.URL;

            if (connectUrl != null)
            {
                string[] serverUrls = connectUrl.Split(',');

                UDW_SERVER_PATH = serverUrls[0];
                if(UDW_SERVER_PATH.Length > 0)
                {
                    if(UDW_SERVER_PATH.Contains("http://") == false && UDW_SERVER_PATH.Contains("https://") == false)
                    {
                        UDW_SERVER_PATH = WEB_SERVER_PATH;
                    }
                }
                else
                {
                    UDW_SERVER_PATH = WEB_SERVER_PATH;
                }

                if (serverUrls.Length > 1)
                {
                    UDW_CHAT_PATH = serverUrls[1];
                    if (UDW_CHAT_PATH.Length > 0)
                    {
                        if (UDW_CHAT_PATH.Contains("ws://") == false && UDW_CHAT_PATH.Contains("wss://") == false)
                        {
                            UDW_CHAT_PATH = CHAT_SERVER_PATH;
                        }
                    }
                    else
                    {
                        UDW_CHAT_PATH = CHAT_SERVER_PATH;
                    }
                }
                else
                {
                    UDW_CHAT_PATH = CHAT_SERVER_PATH;
                }
            }
            else
            {
                UDW_SERVER_PATH = WEB_SERVER_PATH;
                UDW_CHAT_PATH = CHAT_SERVER_PATH;
            }
            _webPeer = new WebPeerForPost(marshaller, _packetManager, _packetHandleManager, UDW_SERVER_PATH);

            if (null == _webPeer)
                return;

            _webPeer.CryptoKey = "YOUR_DEFAULT_ENCRYPTION_KEY";
            // SendPacketDelayed posts every packet through this component.
            _webServerRequest = gameObject.AddComponent<WebServerRequest>();
            _webServerRequest.Peer = _webPeer;
        }

        /// <summary>
        /// 패킷 전송 제어 코루틴
        /// </summary>
        /// <param name="packet">전송할 패킷</param>
        IEnumerator SendPacketDelayed(Base.IPacket packet, System.Action<Base.IPacket> recvCallback_ = null)
        {
            // Waits one frame per pass until the previous send releases the gate.
            while (_isSendingPacket)
            {
                yield return null;
            }

            _isSendingPacket = true;

            // Security packets leave _curSendingPacket, _recvCallback and the waiting popup
            // untouched, so the pending reply's callback survives; they still take the gate.
            if (packet.GetPacketId() != ePacketId.PKTGameSecurity)
            {
                _curSendingPacket = packet;
                if (null != MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowWaitingPopup(false);
                }
                // A no-op delegate is stored when no callback is given, so RecvPacket still clears
                // the slot.
                _recvCallback = (null == recvCallback_) ? delegate (Base.IPacket pkt) { } : recvCallback_;
            }

            if (Time.timeScale == 0 || packet.GetPacketId() == ePacketId.PKTGameSecurity)
            {
                // 불꽃놀이 연출중에 CE가 발생할 경우(exp : 용의 분노)에 대한 예외처리
                _webServerRequest.SendForPost(packet);
            }
            else
            {
                // In all other cases the post is deferred to the end of the current frame.
                yield return new WaitForEndOfFrame();

                _webServerRequest.SendForPost(packet);
            }
        }

        /// <summary>
        /// Any exception marks the packet for retry, releases the send gate, drops the peer
        /// reference without disconnecting it and builds a new peer. The packet is resent only when
        /// RetrySendChatPacket is called.
        /// </summary>
        void CheckChatPeerSend(Base.IPacket pkt_, System.Action<Base.IPacket> recvChatCallback_ = null)
        {
            try
            {
                _curChatSendingPacket = pkt_;                
                _chatPeer.Send(pkt_);
            }
            catch (System.Exception)
            {
                _isSendingChatPacket = false;

                _isRetryChatPacket = true;
                _retryChatSendPacket = pkt_;
                _retryRecvChatCallback = recvChatCallback_;

                _chatPeer = null;
                ActivateChatPeer();
            }
        }

        /// <summary>
        /// The callback is stored before the send, so a reply that arrives quickly still finds it.
        /// </summary>
        IEnumerator SendChatPacketDelayed(Base.IPacket pkt_, System.Action<Base.IPacket> recvChatCallback_)
        {
            while (_isSendingChatPacket)
            {
                yield return null;
            }

            _isSendingChatPacket = true;
            _recvChatCallback = recvChatCallback_;
            
            CheckChatPeerSend(pkt_, recvChatCallback_);
        }

        /// <summary>
        /// Any earlier reconnect coroutine is stopped before a new one starts, so only one runs at
        /// a time.
        /// </summary>
        void ChatPostError()
        {
            if(_chatPeer != null)
            {
                ChatServerConnectException();
                _chatPeer.Disconnect();
                StopChatRetryConnect();
                _chatRetryCoroutine = StartCoroutine(ChatRetryConnect());
            }
        }

        void StopChatRetryConnect()
        {
            if (_chatRetryCoroutine != null)
            {
                StopCoroutine(_chatRetryCoroutine);
                _chatRetryCoroutine = null;
            }
        }

        /// <summary>
        /// The disconnect chat message is posted only while IsChatMessage is false, and that flag
        /// is then set. Chat input is disabled on the lobby panel if one exists, otherwise on the
        /// battle panel. Chat login is then marked as false.
        /// </summary>
        void ChatServerConnectException()
        {
            //클라이언트는 채팅서버와 비접속으로 판단 시 채팅 메시지를 출력한다.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.IsChatMessage == false)
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.ChatServerConnectMsg(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25261), true);
                MonoSingleton<DataManager, DontDestroyable>.inst.IsChatMessage = true;
            }
                        
            if(MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Lobby, eUIPanelType.ChatMain) == true)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.EnableChatEventMethod(false);
            }
            else if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.ChatMain) == true)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.EnableChatEventMethod(false);
            }

            MonoSingleton<DataManager, DontDestroyable>.inst.IsChatLogin = false;
        }

        /// <summary>
        /// Waits the current delay, then multiplies it for the next attempt and clamps it to the
        /// cap. For example, with a reset of 2 s, a factor of 2 and a cap of 30 s, the waits run 2,
        /// 4, 8, 16, 30 and 30 s.
        /// </summary>
        IEnumerator ChatRetryConnect()
        {
            yield return new WaitForSeconds(_curChatRetryTimeOutSec);
            _curChatRetryTimeOutSec *= Const.NET_CHAT_RETRY_CONNECT_TIME;
            if(_curChatRetryTimeOutSec > Const.NET_CHAT_RETRY_CONNECT_TIME_OUT_SEC)
            {
                _curChatRetryTimeOutSec = Const.NET_CHAT_RETRY_CONNECT_TIME_OUT_SEC;
            }
            _chatRetryCoroutine = null;
            _chatPeer.InitializeWebsocket();
            _chatPeer.Connect();
        }

        /// <summary>
        /// After a connect, the backoff is reset and the default key is set before the key-creation
        /// request is sent.
        /// </summary>
        void ChatPostConnect()
        {
            if (_chatPeer != null)
            {
                _curChatRetryTimeOutSec = Const.NET_CHAT_RETRY_CONNECT_TIME_RESET;
                SetChatCryptoKey(true);
                MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatCryptoKey();
            }
        }
        #endregion ◀
    }
}
