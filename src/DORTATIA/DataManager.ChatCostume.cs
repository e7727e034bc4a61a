/*
 * Keeps the client-side state for chat and costumes and handles the chat-server packets. Chat
 * login goes through a chain of callbacks: a crypto-key request, then the chat login, then a guild
 * chat login if the account has a guild. Each step hands off to the next, and the chain ends with
 * `NetworkManager.RetrySendChatPacket`. Incoming chat lines go to the lobby chat panel if one
 * exists, otherwise to the battle chat panel. With neither panel, they are buffered per group in
 * `_dicChatMsg`. Costume data is kept in two lists: a master list with one entry per costume in
 * the shop table, and a list of only the costumes the player owns.
 */
#region USING

using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

#endregion // USING

namespace DORTATIA
{
    public partial class DataManager : MonoManager<DataManager, DontDestroyable>
    {
        //--------------------------------------------------
        #region [프로퍼티]

        public Dictionary<eChatGroup, List<Packet.PKTSayNotifyResult>> DIC_CHAT_MSG
        {
            // Returns the live dictionary itself, so callers reading or changing the per-group
            // lists work on the same buffer that `AddChatMsg` and `RemoveChatMsg` use.
            get { return _dicChatMsg; }
            private set { }
        }
        /// <summary>
        /// `Max` means no guild drop-out is pending. `InitChatMsgData` and a successful guild chat
        /// login reset it to `Max`. A notify packet reporting a guild destroy or forced drop-out
        /// overwrites it.
        /// </summary>
        public Packet.DataType.eGuildDropOutReason CurChatGuildStateType
        {
            get { return _curChatGuildStateType; }
            private set { }
        }
        public eChatGroup CurChatGroupType
        {
            get { return _curChatGroupType; }
            set { _curChatGroupType = value; }
        }

        public bool IsStageChat
        {
            get { return _isStageChat; }
            set { _isStageChat = value; }
        }

        /// <summary>
        /// Set true once the guild chat login succeeds. Until then, `SetGuildNoticeChatMsg` stores
        /// the notice text but does not deliver it.
        /// </summary>
        public bool IsGuildChatLogin { get; set; }
        public bool IsChatLogin { get; set; }
        public bool IsChatMessage { get; set; }
        public string ChatRoomName { get; set; }
        public string GuildChatRoomName { get; set; }

        #endregion // [프로퍼티]
        //--------------------------------------------------

        //--------------------------------------------------
        #region [함수]

        public void AddChatFriendRequest(long accountSN_, string nickName_)
        {
            // A duplicate account keeps the nickname from its first request; later calls for the
            // same account change nothing.
            if (!_dicChatFriendRequest.ContainsKey(accountSN_))
            {
                _dicChatFriendRequest.Add(accountSN_, nickName_);                
            }
        }
        public void RemoveChatFriendRequest(long accountSN_)
        {
            // Removing an account that is not present is a no-op.
            if (_dicChatFriendRequest.ContainsKey(accountSN_))
            {
                _dicChatFriendRequest.Remove(accountSN_);
            }
        }
        public bool IsExistChatFriendRequest(long accountSN_)
        {
            bool result = _dicChatFriendRequest.ContainsKey(accountSN_);
            return result;
        }

        public void AddChatBlock(long accountSN_, string nickName_)
        {
            // Only the key is read in this class, by `IsExistBlock`, which `RecvPkt_SayNotify`
            // uses to drop messages from blocked senders.
            if (!_dicChatBlock.ContainsKey(accountSN_))
            {
                _dicChatBlock.Add(accountSN_, nickName_);                
            }
        }
        public void RemoveChatBlock(long accountSN_)
        {
            if (_dicChatBlock.ContainsKey(accountSN_))
            {
                _dicChatBlock.Remove(accountSN_);
            }
        }
        public bool IsExistBlock(long accountSN_)
        {
            bool result = _dicChatBlock.ContainsKey(accountSN_);
            return result;
        }

        public void AddChatMsg(eChatGroup type_, Packet.PKTSayNotifyResult pkt_)
        {
            // After `InitChatMsgData`, only `Normal` and `Guild` have lists. A message for any
            // other group is silently dropped. Nothing here limits the size of a list.
            if (_dicChatMsg.ContainsKey(type_))
            {
                _dicChatMsg[type_].Add(pkt_);
            }
        }
        public void RemoveChatMsg(eChatGroup type_)
        {
            // Removes the oldest buffered message of the group, the one at index 0. The group's
            // list must hold at least one message, because the first entry is read before removal.
            if (_dicChatMsg.ContainsKey(type_))
            {
                _dicChatMsg[type_].Remove(_dicChatMsg[type_][0]);
            }
        }

        /// <summary>
        /// Builds one clickable link line and sends it to the normal chat, and also to guild chat
        /// when the account is in a guild. Only the `Skill` and `Item` info types look up a table
        /// row. Any other type leaves the row null, so nothing is sent. The link uses the row's own
        /// `index` field, not the `index_` argument.
        /// </summary>
        public void SetLinkMsg(eChatSystemMsg ChatSystemMsgType_, eChatInfo ChatInfoType_, int index_, string name_ = "")
        {
            ChatNoticeInfoData chatNoticeInfoData_ = null;
            if (ChatInfoType_ == eChatInfo.Skill)
            {
                chatNoticeInfoData_ = MonoSingleton<TableManager, DontDestroyable>.inst.CHAT_NOTICE_INFO.GetChatNoticeInfoData(eChatInfo.Skill, index_);
            }
            else if (ChatInfoType_ == eChatInfo.Item)
            {
                chatNoticeInfoData_ = MonoSingleton<TableManager, DontDestroyable>.inst.CHAT_NOTICE_INFO.GetChatNoticeInfoData(eChatInfo.Item, index_);
            }

            if (chatNoticeInfoData_ != null)
            {
                StringBuilder strBd = new StringBuilder();

                // The opening text is a table message for skill and item events, or the caller's
                // `name_` for shop, post and stage events. A system message type not listed here
                // adds no opening text, but the rest of the line is still built.
                switch (ChatSystemMsgType_)
                {
                    case eChatSystemMsg.Skill_Synthesis:
                        {
                            strBd.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12071));
                        }
                        break;
                    case eChatSystemMsg.Skill_Evolution:
                        {
                            strBd.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12089));
                        }
                        break;
                    case eChatSystemMsg.Skill_Craft:
                        {                            
                            strBd.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20097));
                        }
                        break;
                    case eChatSystemMsg.Item_Promotion:
                        {
                            strBd.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12117));
                        }
                        break;
                    case eChatSystemMsg.Item_Evolution:
                        {
                            strBd.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20194));
                        }
                        break;
                    case eChatSystemMsg.Shop:
                        {
                            strBd.Append(name_);
                        }
                        break;
                    case eChatSystemMsg.Post:
                        {
                            strBd.Append(name_);
                        }
                        break;
                    case eChatSystemMsg.Stage:
                        {
                            strBd.Append(name_);
                        }
                        break;
                }

                // The assembled text is: opening, text 20624, a space, `FIND_LINK_TEXT`, the skill
                // or item link type, the row index, `">"`, a space, and text 20625. For an item
                // row with index 5, the middle part reads `FIND_LINK_TEXT` + `ITEM_LINK_TYPE` +
                // "5>".
                strBd.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20624));

                strBd.Append(" ");
                strBd.Append(GameBaseDefine.FIND_LINK_TEXT);

                if (ChatInfoType_ == eChatInfo.Skill)
                {
                    strBd.Append(GameBaseDefine.SKILL_LINK_TYPE);
                }
                else if (ChatInfoType_ == eChatInfo.Item)
                {
                    strBd.Append(GameBaseDefine.ITEM_LINK_TYPE);
                }

                strBd.Append(chatNoticeInfoData_.index.ToString());
                strBd.Append(">");

                strBd.Append(" ");
                strBd.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20625));

                SendPkt_Say(strBd.ToString(), Packet.DataType.eChatMessageType.Link);

                // A guild serial of zero means the player has no guild, so the guild copy of the
                // link is sent only for a positive serial.
                if (_AccountGuildInfoData.GUILD_SN > 0)
                {
                    SendPkt_Say(strBd.ToString(), Packet.DataType.eChatMessageType.GuildLink);
                }
            }
        }

        /// <summary>
        /// Shows a local notice from the player's own account and nickname, without sending
        /// anything to the server. When `isChatServerConnectFailed_` is true and the player has a
        /// guild, the same packet object is switched to `GuildSystem` and routed a second time, so
        /// the guild channel shows it too.
        /// </summary>
        public void ChatServerConnectMsg(string msg_, bool isChatServerConnectFailed_)
        {
            Packet.PKTSayNotifyResult pktSayNotifyResult_ = new Packet.PKTSayNotifyResult();
            pktSayNotifyResult_.AccountSN = _accountSN;
            pktSayNotifyResult_.NickName = _nickName;
            pktSayNotifyResult_.Message = msg_;
            pktSayNotifyResult_.ChatMessageType = Packet.DataType.eChatMessageType.Notice;

            // The lobby panel takes precedence over the battle panel. Only when neither chat panel
            // exists is the message buffered for later display.
            if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Lobby, eUIPanelType.ChatMain))
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.RecvPkt_SayNotify(pktSayNotifyResult_);
            }
            else if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.ChatMain))
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.RecvPkt_SayNotify(pktSayNotifyResult_);
            }
            else
            {
                AddChatMsg(eChatGroup.Normal, pktSayNotifyResult_);
            }

            if (isChatServerConnectFailed_ && _AccountGuildInfoData.GUILD_SN > 0)
            {
                pktSayNotifyResult_.ChatMessageType = Packet.DataType.eChatMessageType.GuildSystem;

                if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Lobby, eUIPanelType.ChatMain))
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.RecvPkt_SayNotify(pktSayNotifyResult_);
                }
                else if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.ChatMain))
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.RecvPkt_SayNotify(pktSayNotifyResult_);
                }
                else
                {
                    AddChatMsg(eChatGroup.Guild, pktSayNotifyResult_);
                }
            }
        }

        /// <summary>
        /// Posts the guild notice as a `GuildSystem` line. A repeated, unchanged notice is skipped
        /// unless `isFirstMsg_` forces it. `RecvPkt_GuildChatLogin` passes true, so the stored
        /// notice is always reposted after a guild chat login.
        /// </summary>
        public void SetGuildNoticeChatMsg(string guildNotice_, bool isFirstMsg_)
        {
            if (!isFirstMsg_ && string.Equals(_guildNoticeMsg, guildNotice_))
                return;

            // The notice is prefixed with table text 20995 before it is wrapped in a packet.
            // `_guildNoticeMsg` keeps only the raw notice, so the next comparison is against
            // unprefixed text.
            string strGuildNotice = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20995) + guildNotice_;

            Packet.PKTSayNotifyResult pktSayNotifyResult = GetPktSayNotifyResult(Packet.DataType.eChatMessageType.GuildSystem, strGuildNotice);

            // Without a guild, the method returns before storing the notice. A later call with the
            // same text is therefore not treated as a repeat.
            if (pktSayNotifyResult == null || _AccountGuildInfoData.GUILD_SN == 0)
                return;

            _guildNoticeMsg = guildNotice_;

            // Storing the notice before this check means an undelivered notice still counts as
            // seen. Only the forced call after guild chat login will show it.
            if (IsGuildChatLogin)
            {
                if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Lobby, eUIPanelType.ChatMain))
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.RecvPkt_SayNotify(pktSayNotifyResult);
                }
                else if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.ChatMain))
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.RecvPkt_SayNotify(pktSayNotifyResult);
                }
                else
                {
                    AddChatMsg(eChatGroup.Guild, pktSayNotifyResult);
                }
            }
        }

        /// <summary>
        /// Builds a local chat packet from the current account serial and nickname with the given
        /// type and text. It is used for guild system lines that never go to the server.
        /// </summary>
        public Packet.PKTSayNotifyResult GetPktSayNotifyResult(Packet.DataType.eChatMessageType ChatMessageType_, string Message_)
        {
            Packet.PKTSayNotifyResult pktSayNotifyResult_ = new Packet.PKTSayNotifyResult();
            pktSayNotifyResult_.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pktSayNotifyResult_.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pktSayNotifyResult_.NickName = MonoSingleton<DataManager, DontDestroyable>.inst.NickName;
            pktSayNotifyResult_.ChatMessageType = ChatMessageType_;
            pktSayNotifyResult_.Message = Message_;

            return pktSayNotifyResult_;
        }

        /// <summary>
        /// Must run before any chat method that touches the dictionaries. `AddChatMsg`,
        /// `IsExistBlock` and the friend-request methods all read them without null checks.
        /// </summary>
        void InitChatMsgData()
        {
            _dicChatMsg = new Dictionary<eChatGroup, List<Packet.PKTSayNotifyResult>>();
            _dicChatMsg.Add(eChatGroup.Normal, new List<Packet.PKTSayNotifyResult>());
            _dicChatMsg.Add(eChatGroup.Guild, new List<Packet.PKTSayNotifyResult>());

            _dicChatFriendRequest = new Dictionary<long, string>();
            _dicChatBlock = new Dictionary<long, string>();

            _curChatGuildStateType = Packet.DataType.eGuildDropOutReason.Max;
        }
        /// <summary>
        /// Only stores the notice text. It is first shown when `RecvPkt_GuildChatLogin` calls
        /// `SetGuildNoticeChatMsg` with `isFirstMsg_` true.
        /// </summary>
        void MakeChatMsgData(string guildNotice_)
        {
            _guildNoticeMsg = guildNotice_;
        }
        /// <summary>
        /// Counts changes of the whole-second value of real time between calls while logged in.
        /// Every 120 changes it sends a chat ping, which is about once every two minutes when this
        /// runs every frame.
        /// </summary>
        void UpdateChatPingPacket()
        {
            if(false == CheckLogin())
            {
                return;
            }

            // Truncation to int gives whole seconds. For example, a previous call at 5.9 s stored
            // 5, and a call at 6.02 s gives 6. The values differ, so the counter rises by one.
            // Calls within the same second do not count.
            int currentTime_ = (int)Time.realtimeSinceStartup;

            // `_nextChatPingSecond` holds the second seen on the previous call. A gap of several
            // seconds between calls still counts only once.
            if (currentTime_ != _nextChatPingSecond)
            {
                _curChatPingSecond++;

                // When the counter reaches 120, it is reset to 0 before the ping is sent, so the
                // next ping needs another 120 second changes.
                if (_curChatPingSecond >= 120)
                {
                    _curChatPingSecond = 0;
                    SendPkt_ChatPing();
                }
            }

            // Recorded on every logged-in call, including the call that sent the ping, so the next
            // comparison is against this call's second.
            _nextChatPingSecond = currentTime_;
        }
        /// <summary>
        /// Sends a chat line with no reply callback. Any echo arrives through `RecvPkt_SayNotify`
        /// like other players' messages.
        /// </summary>
        public void SendPkt_Say(string Message_, Packet.DataType.eChatMessageType ChatMessageType_)
        {
            Packet.PKTSay pktSay = new Packet.PKTSay();
            pktSay.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pktSay.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pktSay.Message = Message_;
            pktSay.ChatMessageType = ChatMessageType_;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendChatPacket(pktSay, null);
        }
        /// <summary>
        /// Handles a broadcast chat packet. Its `GuildDropOutReason` decides whether it is a
        /// guild-membership event or an ordinary message. A packet of another type fails the cast
        /// and is ignored.
        /// </summary>
        public void RecvPkt_SayNotify(Packet.Base.IPacket pkt_)
        {
            Packet.PKTSayNotifyResult pktReceive = pkt_ as Packet.PKTSayNotifyResult;

            if (pktReceive == null)
                return;

            switch (pktReceive.GuildDropOutReason)
            {
                // A plain guild drop-out packet is neither shown nor buffered, and the state stays
                // unchanged.
                case Packet.DataType.eGuildDropOutReason.GuildDropOut:
                    break;
                // A destroyed guild or a forced removal records the reason first. The chat line
                // itself is not shown on this path.
                case Packet.DataType.eGuildDropOutReason.GuildDestroy:
                case Packet.DataType.eGuildDropOutReason.GuildForceDropOut:
                    {
                        _curChatGuildStateType = pktReceive.GuildDropOutReason;

                        // The popup appears only while the player is viewing the guild group and
                        // `ShowPanelChatting` returns true. Otherwise only the recorded state
                        // changes.
                        if (MonoSingleton<DataManager, DontDestroyable>.inst.CurChatGroupType == eChatGroup.Guild
                            && MonoSingleton<GameManager, DontDestroyable>.inst.ShowPanelChatting())
                        {
                            string msg = pktReceive.GuildDropOutReason == Packet.DataType.eGuildDropOutReason.GuildForceDropOut ?
                                            MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25277) : MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25276);

                            // The first message text is for a forced removal, the second for a
                            // destroyed guild.
                            MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_OneButton(msg, null, null, () =>
                            {
                                // After the player confirms the popup, guild data is cleared
                                // before the chat panel rechecks guild membership and switches
                                // back to the normal group.
                                MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(true);
                                
                                if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Lobby, eUIPanelType.ChatMain))
                                {
                                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.CheckGuildJoin();
                                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.ChangeChatGroup(eChatGroup.Normal);
                                }
                                else if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.ChatMain))
                                {
                                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.CheckGuildJoin();
                                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.ChangeChatGroup(eChatGroup.Normal);
                                }
                            });
                        }
                    }
                    break;
                // Ping packets and messages from blocked accounts are dropped before any panel or
                // buffer sees them.
                default:
                    {
                        if (pktReceive.ChatMessageType == Packet.DataType.eChatMessageType.Ping
                            || IsExistBlock(pktReceive.AccountSN))
                            return;

                        if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Lobby, eUIPanelType.ChatMain))
                        {
                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.RecvPkt_SayNotify(pktReceive);
                        }
                        else if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.ChatMain))
                        {
                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.RecvPkt_SayNotify(pktReceive);
                        }
                        else
                        {
                            // With no chat panel open, guild chat, guild link and guild system
                            // lines are buffered under `Guild`. Every other message type goes
                            // under `Normal`.
                            if (pktReceive.ChatMessageType == Packet.DataType.eChatMessageType.Guild || pktReceive.ChatMessageType == Packet.DataType.eChatMessageType.GuildLink || pktReceive.ChatMessageType == Packet.DataType.eChatMessageType.GuildSystem)
                                AddChatMsg(eChatGroup.Guild, pktReceive);
                            else
                                AddChatMsg(eChatGroup.Normal, pktReceive);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Each entry in the packet's message list is passed to `GlobalNoticeManager` in list
        /// order. A packet of another type is ignored.
        /// </summary>
        public void RecvPkt_SystemNotify(Packet.Base.IPacket pkt_)
        {
            Packet.PKTSaySystemNotifyResult pktSaySystemNotifyResult = pkt_ as Packet.PKTSaySystemNotifyResult;

            if (pktSaySystemNotifyResult != null)
            {
                for (int i = 0; i < pktSaySystemNotifyResult.MessageList.Count; i++)
                {
                    MonoSingleton<GlobalNoticeManager, DontDestroyable>.inst.ShowNoticeMessage(pktSaySystemNotifyResult.MessageList[i]);
                }
            }
        }
       
        /// <summary>
        /// Starts the chat connection chain. A successful reply leads to the chat login in
        /// `RecvPkt_ChatCryptoKey`.
        /// </summary>
        public void SendPkt_ChatCryptoKey()
        {
            Packet.PKTChatCryptoKeyCreate pkt = new Packet.PKTChatCryptoKeyCreate();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendChatPacket(pkt, RecvPkt_ChatCryptoKey);
        }
        /// <summary>
        /// Only `SUCCEED` moves the chain on. Any other result code leaves the chat logged out,
        /// with no retry here. The chat login request is sent before `SetChatCryptoKey(false)` is
        /// called.
        /// </summary>
        void RecvPkt_ChatCryptoKey(Packet.Base.IPacket pkt_)
        {
            Packet.PKTChatCryptoKeyCreateResult pktReceive = pkt_ as Packet.PKTChatCryptoKeyCreateResult;

            if (pktReceive != null)
            {
                switch (pktReceive.ResultCode)
                {
                    case Packet.PKTChatCryptoKeyCreateResult.eResultCode.SUCCEED:
                        {
                            MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatLogin();

                            MonoSingleton<NetworkManager, DontDestroyable>.inst.SetChatCryptoKey(false);
                        }
                        break;
                }
            }            
        }

        /// <summary>
        /// Sends the player's profile for the chat login. `CurCharacterData` must be set
        /// beforehand, because its grade is read directly.
        /// </summary>
        public void SendPkt_ChatLogin()
        {
            Packet.PKTChatLogin pkt = new Packet.PKTChatLogin();
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.NickName = MonoSingleton<DataManager, DontDestroyable>.inst.NickName;
            pkt.CharacterLevel = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterLevel;
            pkt.CostumeIndex = MonoSingleton<DataManager, DontDestroyable>.inst.CostumeIndex;
            pkt.CharacterGrade = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendChatPacket(pkt, RecvPkt_ChatLogin);
        }
        /// <summary>
        /// On success, marks chat as logged in, posts a local room-joined notice, and opens the
        /// normal channel on whichever chat panel exists. It then continues to the guild chat
        /// login, or, with no guild, finishes by retrying queued chat packets.
        /// </summary>
        void RecvPkt_ChatLogin(Packet.Base.IPacket pkt_)
        {
            Packet.PKTChatLoginResult pktReceive = pkt_ as Packet.PKTChatLoginResult;

            if (pktReceive != null)
            {
                switch (pktReceive.ResultCode)
                {
                    case Packet.PKTChatLoginResult.eResultCode.SUCCEED:
                        {
                            // `IsChatMessage` is reset on every successful login, whatever its
                            // previous value.
                            IsChatLogin = true;
                            IsChatMessage = false;
                            ChatRoomName = pktReceive.ChatRoomName;
                            // The notice is the room name followed by table text 20632. It is
                            // passed as not-failed, so it is shown only in the normal channel.
                            string msg_ = pktReceive.ChatRoomName + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20632);

                            MonoSingleton<DataManager, DontDestroyable>.inst.ChatServerConnectMsg(msg_, false);

                            if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Lobby, eUIPanelType.ChatMain))
                            {
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.ChannelChange(eChatGroup.Normal);
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.EnableChatEventMethod(true);
                            }
                            else if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.ChatMain))
                            {
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.ChannelChange(eChatGroup.Normal);
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.EnableChatEventMethod(true);
                            }

                            // A guild serial of zero ends the chain here. `RetrySendChatPacket` is
                            // then reached on this branch or at the end of the guild chat login.
                            long accountGuildSN_ = MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN;

                            if (accountGuildSN_ == 0)
                            {                                
                                MonoSingleton<NetworkManager, DontDestroyable>.inst.RetrySendChatPacket();
                            }
                            else
                            {
                                MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_GuildChatLogin(MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_NAME);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Second login step, made only for players with a guild. Its reply is handled by
        /// `RecvPkt_GuildChatLogin`.
        /// </summary>
        public void SendPkt_GuildChatLogin(string guildName_)
        {
            Packet.PKTGuildChatLogin pkt = new Packet.PKTGuildChatLogin();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.NickName = MonoSingleton<DataManager, DontDestroyable>.inst.NickName;
            pkt.GuildName = guildName_;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendChatPacket(pkt, RecvPkt_GuildChatLogin);                
        }
        /// <summary>
        /// On success, stores the guild room name, posts a local guild system line, and marks guild
        /// chat as logged in. It then clears any pending drop-out state, reposts the guild notice,
        /// and retries queued chat packets. Other result codes do nothing.
        /// </summary>
        void RecvPkt_GuildChatLogin(Packet.Base.IPacket pkt_)
        {
            Packet.PKTGuildChatLoginResult pktReceive = pkt_ as Packet.PKTGuildChatLoginResult;

            if (pktReceive != null)
            {
                switch (pktReceive.ResultCode)
                {
                    case Packet.PKTGuildChatLoginResult.eResultCode.SUCCEED:
                        {
                            GuildChatRoomName = pktReceive.ChatRoomName;
                            
                            Packet.PKTSayNotifyResult pktSayNotifyResult_ = GetPktSayNotifyResult(Packet.DataType.eChatMessageType.GuildSystem,
                                        MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20994));

                            if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Lobby, eUIPanelType.ChatMain))
                            {
                                // The panel switches to the guild group only on the first guild
                                // login, while `IsGuildChatLogin` is still false, and only if the
                                // panel object is active. A repeat login leaves the current group
                                // alone.
                                if (IsGuildChatLogin == false && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.gameObject.activeSelf)
                                {
                                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.ChangeChatGroup(eChatGroup.Guild);
                                }

                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.RecvPkt_SayNotify(pktSayNotifyResult_);
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.EnableChatEventMethod(true);
                            }
                            else if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.ChatMain))
                            {
                                if (IsGuildChatLogin == false && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.gameObject.activeSelf)
                                {
                                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.ChangeChatGroup(eChatGroup.Guild);
                                }

                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.RecvPkt_SayNotify(pktSayNotifyResult_);
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.EnableChatEventMethod(true);
                            }
                            else
                            {
                                AddChatMsg(eChatGroup.Guild, pktSayNotifyResult_);
                            }

                            // This is set after the joined line is routed, so the
                            // `IsGuildChatLogin` check above still sees the previous value. It
                            // must also be set before `SetGuildNoticeChatMsg`, which delivers only
                            // when guild chat is logged in.
                            IsGuildChatLogin = true;
                            _curChatGuildStateType = Packet.DataType.eGuildDropOutReason.Max;
                            SetGuildNoticeChatMsg(_guildNoticeMsg, true);
                            MonoSingleton<NetworkManager, DontDestroyable>.inst.RetrySendChatPacket();
                        }
                        break;
                }
            }            
        }
        /// <summary>
        /// Resends the same profile fields as the chat login, without a reply callback.
        /// `CurCharacterData` must be set, as for the chat login.
        /// </summary>
        public void SendPkt_ChatMemberInfomationChange()
        {
            Packet.PKTChatMemberInformationChange pkt = new Packet.PKTChatMemberInformationChange();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.NickName = MonoSingleton<DataManager, DontDestroyable>.inst.NickName;
            pkt.CharacterLevel = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterLevel;
            pkt.CostumeIndex = MonoSingleton<DataManager, DontDestroyable>.inst.CostumeIndex;
            pkt.CharacterGrade = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendChatPacket(pkt, null);
        }
        /// <summary>
        /// Keep-alive sent by `UpdateChatPingPacket`. Ping-type messages that come back through
        /// `RecvPkt_SayNotify` are discarded.
        /// </summary>
        void SendPkt_ChatPing()
        {
            Packet.PKTChatPing pkt = new Packet.PKTChatPing();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendChatPacket(pkt, null);
        }
        /// <summary>
        /// Each of these guild chat notices is sent without a reply callback. The other members
        /// learn of the change through notify packets handled in `RecvPkt_SayNotify`.
        /// </summary>
        public void SendPkt_ChatGuildDropOut()
        {
            Packet.PKTChatGuildDropOut pkt = new Packet.PKTChatGuildDropOut();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendChatPacket(pkt, null);
        }
        /// <summary>
        /// The guild name comes from the current account guild info, so this must be sent before
        /// that info is cleared.
        /// </summary>
        public void SendPkt_ChatGuildForceDropOut(long forceDropOutAccountSN_)
        {
            Packet.PKTChatGuildForceDropOut pkt = new Packet.PKTChatGuildForceDropOut();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.GuildName = _AccountGuildInfoData.GUILD_NAME;
            pkt.ForceDropOutAccontSN = forceDropOutAccountSN_;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendChatPacket(pkt, null);
        }
        public void SendPkt_ChatGuildDestroy()
        {
            Packet.PKTChatGuildDestroy pkt = new Packet.PKTChatGuildDestroy();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.GuildName = _AccountGuildInfoData.GUILD_NAME;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendChatPacket(pkt, null);
        }

        /// <summary>
        /// Linear search of the master list by costume index. Returns the first match, or null when
        /// the index is not in the shop table.
        /// </summary>
        public cCostumeData         FindCostumeData(int costumeIndex_) {
            return _listCostumeData.Find(
                                            (cCostumeData data) => {
                                                return data.CostumeIndex == costumeIndex_;
                                            }
                                        );
        }
        /// <summary>
        /// Marks a newly acquired costume as owned in the master list and adds an entry to the
        /// owned list. An index missing from the master list is ignored. The owned list is not
        /// checked for an existing entry, so a second call for the same index adds a second entry.
        /// </summary>
        public void                 AddCostumeData(Packet.Data.CostumeData rawData_) {
            cCostumeData costumeData = FindCostumeData(rawData_.CostumeIndex);
            if (costumeData == null)
                return;

            costumeData.Setup(rawData_);
            costumeData.IsHaving = true;

            // The owned list gets its own instance, filled by `Assign`, instead of the master-list
            // instance.
            cCostumeData newCostumeData = new cCostumeData();
            newCostumeData.Assign(costumeData);
            _listCostumeHaveData.Add(newCostumeData);
        }

        /// <summary>
        /// Takes the stats from the equipped costume's table data and makes it the current costume.
        /// `UpdateStatForCostume` later rebuilds the same stats from `CostumeIndex`.
        /// </summary>
        public void                 UpdateCostumeData(cCostumeData equipedCostumeData_) {
            HealthPointForCostume = equipedCostumeData_.CostumeInfoData.HealthPoint;
            AttackPointForCostume = equipedCostumeData_.CostumeInfoData.AttackPoint;
            DefencePointForCostume = equipedCostumeData_.CostumeInfoData.DefencePoint;

            CostumeIndex = equipedCostumeData_.CostumeIndex;
        }

        /// <summary>
        /// Sorts in place and returns the same list. With no list argument, it sorts the master
        /// list. A sort order other than `Desc` or `Asc` leaves the list unchanged.
        /// </summary>
        public List<cCostumeData>   SortCostumeStorageData(eSortOrderType sortOrderType_, List<cCostumeData> listCostumeData_ = null) {
            bool isMasterData = listCostumeData_ == null;

            if (isMasterData)
                listCostumeData_ = _listCostumeData;

            switch (sortOrderType_) {
                case eSortOrderType.Desc:
                    {
                        listCostumeData_.Sort(cCostumeData.SortDesc);
                    }
                    break;
                case eSortOrderType.Asc:
                    {
                        listCostumeData_.Sort(cCostumeData.SortAsc);
                    }
                    break;
            }

            if (isMasterData)
                _listCostumeData = listCostumeData_;

            return listCostumeData_;
        }

        /// <summary>
        /// Reloads the costume stats from the table row for the current `CostumeIndex`. If no row
        /// exists, the previous stat values stay in place.
        /// </summary>
        public void                 UpdateStatForCostume() {
            var costumeInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(CostumeIndex);
            if (costumeInfo != null) {
                HealthPointForCostume = costumeInfo.HealthPoint;
                AttackPointForCostume = costumeInfo.AttackPoint;
                DefencePointForCostume = costumeInfo.DefencePoint;
            }
        }

        /// <summary>
        /// Only the `Costume` category is checked, by testing the costume's sub-category. Every
        /// other category returns false.
        /// </summary>
        public bool           CheckCostumeCategory(cCostumeData data_)
        {
            switch (_itemCategory)
            {
                case eItemCategory.Costume:

                    return data_.CheckSubCategory(_itemSubCategory_Costume);
            }

            return false;
        }
        //세력 변수 - character index
        public int                  GetCharacterIndex(eCharacterType characterType_) {
            // Maps Ed, Siren, Cain and Rena to 1 to 4.
            switch (characterType_) {
                case eCharacterType.Ed:
                    return 1;
                case eCharacterType.Siren:
                    return 2;
                case eCharacterType.Cain:
                    return 3;
                case eCharacterType.Rena:
                    return 4;

                // Any other character type gets 4, the same value as Rena.
                default:
                    return 4;
            }            
        }
        /// <summary>
        /// Same mapping for the packet enum, but an unknown target gives -1 here instead of 4.
        /// </summary>
        public int                  GetCharacterIndex(Packet.DataType.eCharacterTarget characterTarget_) {
            switch (characterTarget_) {
                case Packet.DataType.eCharacterTarget.Ed:
                    return 1;
                case Packet.DataType.eCharacterTarget.Siren:
                    return 2;
                case Packet.DataType.eCharacterTarget.Cain:
                    return 3;
                case Packet.DataType.eCharacterTarget.Rena:
                    return 4;

                default:
                    return -1;
            }
        }

        /// <summary>
        /// Each character's costume indices start at a multiple of 1000: 1000 for Ed, up to 4000
        /// for Rena. Unknown types give -1.
        /// </summary>
        public int                  GetCostumeStartIndex(eCharacterType characterType_) {
            switch (characterType_) {
                case eCharacterType.Ed:
                    return 1000;
                case eCharacterType.Siren:
                    return 2000;
                case eCharacterType.Cain:
                    return 3000;
                case eCharacterType.Rena:
                    return 4000;

                default:
                    return -1;
            }
        }

        /// <summary>
        /// Must run before `MakeCostumeData`, which appends to both lists without creating them.
        /// </summary>
        void                        InitCostumeData() {
            _listCostumeData = new List<cCostumeData>();
            _listCostumeHaveData = new List<cCostumeData>();
        }

        /// <summary>
        /// Builds one not-owned master entry per shop row. Then, for each owned costume, it adds an
        /// entry to the owned list and copies it onto the matching master entry. Calling it twice
        /// without `InitCostumeData` would append a second set of master entries.
        /// </summary>
        void                        MakeCostumeData(Packet.Data.CostumeDataList costumeDataList_) {
            List<ShopInfo_CostumeData>  masterData = MonoSingleton<TableManager, DontDestroyable>.inst.SHOP_INFO_COSTUME.GetDataAll();
            // Each master entry is filled from the costume table row named by the shop row.
            for(int m = 0; m < masterData.Count; ++m) {
                CostumeInfoData costumeInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(masterData[m].CostumeIndex);
                cCostumeData newMasterData = new cCostumeData();
                newMasterData.Init();
                newMasterData.Setup(costumeInfoData);
                newMasterData.IsHaving = false;
                _listCostumeData.Add(newMasterData);
            }

            // With no owned costumes, the method returns before sorting, so the master list stays
            // in shop-table order.
            if (costumeDataList_ == null)
                return;

            // Each owned costume is built from the server data, not the table, and then merged
            // into the master list by costume index.
            foreach (var rawData in costumeDataList_) {
                cCostumeData costumeData = new cCostumeData();
                costumeData.Init();
                costumeData.Setup(rawData);
                costumeData.IsHaving = true;
                
                _listCostumeHaveData.Add(costumeData);
                // An owned costume with no shop entry leaves the result null, and it is kept only
                // in the owned list.
                cCostumeData masterData_ = _listCostumeData.Find(     
                                                                    (cCostumeData costume) => { 
                                                                        return costume.CostumeIndex == rawData.CostumeIndex; 
                                                                    }
                                                                );

                // The master entry keeps its own instance and takes the owned data through
                // `Assign`, then is marked as owned.
                if (masterData_ != null)
                {
                    masterData_.Assign(costumeData);
                    masterData_.IsHaving = true;
                }
            }

            // Both lists end up sorted in descending order. The master list is sorted in place,
            // and the owned list is sorted and assigned back.
            SortCostumeStorageData(eSortOrderType.Desc);
            _listCostumeHaveData = SortCostumeStorageData(eSortOrderType.Desc, _listCostumeHaveData);
        }

        //--------------------------------------------------
        #region [실시간 입장권 이벤트]

        public Packet.Data.RealTimeEventSystemDataList RealTimeEventList
        {
            // Exposes the stored event list itself, not a copy.
            get { return _realTimeEventList; }
            private set { }
        }
        public DateTime RealTimeEventLastSyncDateTime
        {
            get { return _realTimeEventLastSyncDateTime; }
            private set { }
        }

        /// <summary>
        /// Whether a sync request is due is decided entirely by `_realTimeEventInfo`. This method
        /// only sends the packet when it answers true.
        /// </summary>
        void UpdateRealTimeEvent()
        {
            if (_realTimeEventInfo.CheckRealTimeEventSyncPacket())
                SendPkt_RealTimeEventSyncCheck();
        }

        #endregion

        /// <summary>
        /// Sums the per-level upgrade bonuses for the first `reinforceLevel_` levels from the
        /// grade's table row. For example, with level 3 and weapon values 2, 3, 5 the result is 10.
        /// </summary>
        private int CalcItemStatUpgradeValue(Packet.DataType.eItemType itemType_, int reinforceLevel_, int grade_)
        {
            // A level of zero or below returns 0 before the table is read.
            if (reinforceLevel_ <= 0)
                return 0;

            int upgradePoint = 0;
            ItemContentsInfoData itemContentsInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemContentsInfoData(grade_);

            // The upgrade array for the item type must hold at least `reinforceLevel_` entries.
            // Types other than weapon, armor and accessories add nothing, so they return 0.
            for (int i = 0; i < reinforceLevel_; i++)
            {
                switch (itemType_)
                {
                    case Packet.DataType.eItemType.Weapon:
                        upgradePoint += itemContentsInfoData.Weapon_Upgrade[i];
                        break;
                    case Packet.DataType.eItemType.Armor:
                        upgradePoint += itemContentsInfoData.Armor_Upgrade[i];
                        break;
                    case Packet.DataType.eItemType.Accessories:
                        upgradePoint += itemContentsInfoData.Accessories_Upgrade[i];
                        break;
                }
            }

            return upgradePoint;
        }

        #endregion // [함수]
        //--------------------------------------------------
    }
}
