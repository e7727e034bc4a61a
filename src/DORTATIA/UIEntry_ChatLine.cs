/*
 * Renders one chat message as a row of six text slots plus a grade image, and handles clicks on
 * the sender's nickname and on an item or skill link. SetUp stores the packet and then, in a fixed
 * order, sets the nickname button state, the colours, the texts, the nickname layout width, a
 * tooltip snapshot and finally the visibility of the guild role slot. Link messages are cut at
 * GameBaseDefine.FIND_LINK_TEXT into a leading text, a link name, a grade and a trailing text. The
 * link itself is resolved through the chat notice table. The stored packet and the resolved link
 * data are what the click handlers later act on.
 */
using Packet.DataType;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace DORTATIA
{
    public class UIEntry_ChatLine : UIControl
    {
        /// <summary>
        /// Added to the measured width of the link-related blocks in SetMessageFirstWidth,
        /// SetLinkFirstWidth and SetLinkLastWidth, and nowhere else.
        /// </summary>
        private static readonly float TEXT_BLANK_WIDTH = 10.0f;    // 글자사이 공백크기
        /// <summary>
        /// Separator used by SetChannelNotice to split a guild system message into the part before
        /// it and the part after it.
        /// </summary>
        private static readonly char CHECK_GUILD_NOTICE = ':';

        /// <summary>
        /// Every loop and index in the class relies on this order and on the length 6, including
        /// the tooltip arrays allocated in Awake.
        /// </summary>
        private Text[] _arrTxtChatMsg = new Text[6]; // 0: NickName, 1: GuildRole, 2: MessageFirst, 3: LinkFirst, 4: LinkLast, 5: MessageLast

        private LayoutElement _layoutNickName;
        private Button _btnNickName;
        private Image _imgGrade;

        // 데이터
        private Packet.PKTSayNotifyResult _pktSayNotifyResult = null;
        /// <summary>
        /// Reused on every skill link click: Setup refills this one instance before it is handed to
        /// the SkillSpec panel.
        /// </summary>
        private cSkillData _linkSkilData = new cSkillData();
        /// <summary>
        /// Reused the same way for item links: Apply refills it before the ItemSpec popup opens.
        /// </summary>
        private cItemData _linkItemData = new cItemData();
        /// <summary>
        /// Written by SetLinkText when a link resolves and read by OnClick_BtnLink; it stays null
        /// until a link is found in the table.
        /// </summary>
        private ChatNoticeInfoData _ChatNoticeInfoData = null;

        private sToolTipInfo _toolTipInfo;                         // ToolTip 하는 데 필요한 정보들

        /// <summary>
        /// Four parallel arrays with the same slot order as _arrTxtChatMsg; SetChatToolTip fills
        /// them and passes them on together.
        /// </summary>
        private struct sToolTipInfo                                // 툴팁 정보
        {
            public Color[] arrColor;
            public string[] arrMessage;
            public float[] arrWidth;
            public float[] arrPosX;
        }

        /// <summary>
        /// Looks up the child components by name; the nickname Text, its LayoutElement and its
        /// Button all sit on the same "Text_NickName" object. The tooltip arrays must be allocated
        /// here because the struct's array fields start out null and SetChatToolTip writes into
        /// them.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // 컴포넌트 연결
            _arrTxtChatMsg[0] = Find<Text>("Text_NickName");
            _arrTxtChatMsg[1] = Find<Text>("Text_GuildSystem");
            _arrTxtChatMsg[2] = Find<Text>("Text_MessageFirst");
            _arrTxtChatMsg[3] = Find<Text>("Text_LinkFirst");
            _arrTxtChatMsg[4] = Find<Text>("Text_LinkLast");
            _arrTxtChatMsg[5] = Find<Text>("Text_MessageLast");

            _layoutNickName = Find<LayoutElement>("Text_NickName");
            _btnNickName = Find<Button>("Text_NickName");
            // Clicking the nickname goes to OnClick_BtnAccountId; SetNickNameBtn later decides
            // whether the button responds at all.
            _btnNickName.AddEvent(OnClick_BtnAccountId);
            _imgGrade = Find<Image>("Image_Grade");

            _toolTipInfo.arrColor = new Color[6];      // 툴팁 정보 초기화
            _toolTipInfo.arrMessage = new string[6];
            _toolTipInfo.arrWidth = new float[6];
            _toolTipInfo.arrPosX = new float[6];


        }

        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
        }

        /// <summary>
        /// Entry point for showing a packet. A null packet makes SetData return false, so nothing
        /// is touched and the row keeps whatever it showed before. The order matters: SetLayout and
        /// SetChatToolTip read texts written by SetText, and SetTextActive runs last so its choice
        /// for slot 1 overrides the Show or Hide calls inside SetText.
        /// </summary>
        public void SetUp(Packet.PKTSayNotifyResult pkt_)
        {
            if (SetData(pkt_))
            {
                SetNickNameBtn();
                SetTextColor();
                SetText();
                SetLayout();
                SetChatToolTip();
                SetTextActive();
            }
        }

        /// <summary>
        /// Only this method assigns _pktSayNotifyResult; until it succeeds once, the click handlers
        /// return early because of their null checks.
        /// </summary>
        private bool SetData(Packet.PKTSayNotifyResult pkt_)
        {
            if (pkt_ == null)
            {
                return false;
            }
            _pktSayNotifyResult = pkt_;
            return true;
        }

        private void SetTextActive()                                      // 길드시스템이 아니면 :기준 2번째 문장 끔.
        {
            // Only a GuildSystem message containing ':' keeps the role slot visible. Every other
            // type, link types included, ends with slot 1 hidden even though SetLinkActive showed
            // it.
            if( _pktSayNotifyResult.ChatMessageType == eChatMessageType.GuildSystem && _pktSayNotifyResult.Message.Contains(":"))
            {
                _arrTxtChatMsg[1].Show();
            }
            else
            {
                _arrTxtChatMsg[1].Hide();
            }
        }

        /// <summary>
        /// Disabling the Button component stops the nickname from reacting to clicks. Messages with
        /// no player behind them, and the viewer's own messages, therefore cannot open the
        /// character popup.
        /// </summary>
        private void SetNickNameBtn()          // 길드시스템, 채널, 공지이면 닉네임버튼 이벤트 off, 자신의 계정이면 버튼 이벤트 off
        {
            if ( _pktSayNotifyResult.ChatMessageType == eChatMessageType.GuildSystem 
                || _pktSayNotifyResult.ChatMessageType == eChatMessageType.Channel
                || _pktSayNotifyResult.ChatMessageType == eChatMessageType.Notice
                || _pktSayNotifyResult. AccountSN == MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN)
            {
                _btnNickName.enabled = false;
            }
            else
            {
                _btnNickName.enabled = true;
            }
        }

        private void SetTextColor()                      // 채팅 종류에 따라 색상 변경
        {
            // Only the default branch recolours slot 1. The Normal, Guild, Link and GuildLink
            // branches change the nickname colour and nothing else.
            switch(_pktSayNotifyResult.ChatMessageType)
            {
                case eChatMessageType.Normal:
                case eChatMessageType.Guild:
                    // The viewer's own lines are told apart by comparing the packet's AccountSN
                    // with the one held by DataManager.
                    if (_pktSayNotifyResult.AccountSN == MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN)
                    {
                        _arrTxtChatMsg[0].color = new Color32(255, 125, 25, 255);     // 귤색                 
                    }
                    else
                    {
                        _arrTxtChatMsg[0].color = new Color32(255, 255,255, 255);     // 흰색
                    }
                    break;
                case eChatMessageType.Link:
                case eChatMessageType.GuildLink: 
                    _arrTxtChatMsg[0].color = new Color32(255, 215, 15, 255);          // 노란색                  
                    break;
                // Reached by GuildSystem, Channel, Notice and any other type not listed above.
                default:
                    _arrTxtChatMsg[0].color = new Color32(150, 150, 150, 255);        // 회색
                    _arrTxtChatMsg[1].color = new Color32(150, 150, 150, 255);
                    break;
            }
        }

        private void SetText()                         // 채팅 메시지 종류에 따라 텍스트 설정, Link 재분류 안 함(어플리케이션 챗 링크로만 분류 됨)
        {
            // These three types skip link parsing entirely; the whole message is laid out by
            // SetChannelNotice.
            if ( _pktSayNotifyResult.ChatMessageType == eChatMessageType.GuildSystem
                || _pktSayNotifyResult.ChatMessageType == eChatMessageType.Channel
                || _pktSayNotifyResult.ChatMessageType == eChatMessageType.Notice)
            {
                SetChannelNotice(_pktSayNotifyResult.Message);
            }
            else
            {
                int find_index = _pktSayNotifyResult.Message.IndexOf(GameBaseDefine.FIND_LINK_TEXT);

                // A plain chat line has no marker and is not a link type. The nickname gets " : "
                // appended and the whole message goes into slot 2.
                if (find_index < 0 && _pktSayNotifyResult.ChatMessageType != eChatMessageType.Link && _pktSayNotifyResult.ChatMessageType != eChatMessageType.GuildLink)
                {
                    SetAccountIdText(_pktSayNotifyResult.NickName);
                    SetLinkActive(_pktSayNotifyResult.Message, false);
                }
                else
                {
                    // Link layout: the nickname keeps only a trailing space, since the message
                    // text follows directly.
                    _arrTxtChatMsg[0].text = _pktSayNotifyResult.NickName + " ";

                    // A Link or GuildLink message without the marker puts all of its text in the
                    // first slot and clears the last. The link slots are not written in this case.
                    if (find_index < 0)
                    {
                        SetMessageFirstText(_pktSayNotifyResult.Message, _pktSayNotifyResult.Message.Length);
                        SetMessageLastText(string.Empty);
                    }
                    else
                    {
                        // Worked example: for "look " + FIND_LINK_TEXT + "T105>nice", find_index
                        // is 5 and slot 2 gets the table prefix plus "look ". The part after the
                        // marker is "T105>nice", which split on '>' gives "T105" as the link code
                        // and "nice" as the tail. Only the piece between the first and second '>'
                        // becomes the tail.
                        SetMessageFirstText(_pktSayNotifyResult.Message, find_index);

                        string remainder = _pktSayNotifyResult.Message.Substring(find_index);
                        string open_tag = remainder.Substring(GameBaseDefine.FIND_LINK_TEXT.Length);
                        string[] link_text = open_tag.Split('>');
                        string text = link_text[0];

                        SetLinkText(text);

                        string messageLast = link_text.Length > 1 ? link_text[1] : string.Empty;
                        SetMessageLastText(messageLast);
                    }

                    // Whether the link slots end up shown depends on the message type checked
                    // inside SetLinkActive. For a Normal or Guild message that merely contains the
                    // marker, slot 2 is overwritten with the raw message and the link slots are
                    // hidden.
                    SetLinkActive(_pktSayNotifyResult.Message, true);
                }
            }
        }

        private void SetAccountIdText(string NickName_)           // 계정 닉네임 텍스트 설정
        {
            _arrTxtChatMsg[0].text = NickName_ + " : ";    
        }

        /// <summary>
        /// Slot 2 always starts with table text 20623 and a space, followed by the first FindIndex_
        /// characters of the message. Passing the full length copies the whole message after the
        /// prefix.
        /// </summary>
        private void SetMessageFirstText(string Message_, int FindIndex_)     // 계정 닉 <은 기준 메시지 앞문장 텍스트 설정
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20623));
            sb.Append(" ");

            string MessageFirst = sb.ToString() + Message_.Substring(0, FindIndex_);
            _arrTxtChatMsg[2].text = MessageFirst;                                     
        }

        private void SetLinkText(string Link_)                                        // 채팅에 스킬이나 아이템만 출력 하므로 스킬이나 아이템만 색 체크
        {
            if (string.IsNullOrEmpty(Link_))
            {
                return;
            }

            // Precondition: Link_ has at least one character, which the check above ensures. Any
            // first character other than SKILL_LINK_TYPE is treated as an item.
            string Type = Link_.Substring(0, 1);                                      // Link의 앞 단어로 스킬인지 아이템인지 분류
            eChatInfo ChatType = Type == GameBaseDefine.SKILL_LINK_TYPE ? eChatInfo.Skill : eChatInfo.Item;
            int index = -1;

             // The rest of the code must parse as an int; "T" alone or "Tabc" fails. In that case
             // the link slots and _ChatNoticeInfoData are left as they were.
             if (int.TryParse(Link_.Substring(1), out index))
            {
                _ChatNoticeInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.CHAT_NOTICE_INFO.GetChatNoticeInfoData(ChatType, index);
                if (_ChatNoticeInfoData != null)
                {
                    // Slot 3 shows the table entry's name and slot 4 its grade text. When the
                    // table has no entry, both slots keep their earlier text.
                    _arrTxtChatMsg[3].text = _ChatNoticeInfoData.name;
                    _arrTxtChatMsg[4].text = _ChatNoticeInfoData.grade; 
                }
            }                     
            else
            {
                return;
            }
        }

        private void SetMessageLastText(string MessageLast_)    // 링크 뒷 문장 텍스트 설정
        {
            _arrTxtChatMsg[5].text = MessageLast_;      
        }

        private void SetLinkActive(string Message_, bool IsLink_)                          // Link 컬러체크, 일반 메시지 포맷과 링크 메시지 포맷을 구분
        {
            // Link types show every slot except the nickname, which is handled elsewhere, along
            // with the grade image. Slot 1 is settled afterwards by SetTextActive.
            if (_pktSayNotifyResult.ChatMessageType == eChatMessageType.Link || _pktSayNotifyResult.ChatMessageType == eChatMessageType.GuildLink)
            {
                for (int i = 0; i < _arrTxtChatMsg.Length; i++)
                {
                    if (i == 0)                                                            // 닉네임은 링크 텍스트 블럭인지와 상관 없이 언제나 출력
                        continue;
                    _arrTxtChatMsg[i].gameObject.Show();
                }
                _imgGrade.gameObject.Show();
            }
            else
            {
                // Non-link types reduce the row to nickname plus one message block holding the raw
                // message.
                _arrTxtChatMsg[2].text = Message_;
                _arrTxtChatMsg[2].gameObject.Show();
                _arrTxtChatMsg[3].gameObject.Hide();
                _arrTxtChatMsg[4].gameObject.Hide();
                _arrTxtChatMsg[5].gameObject.Hide();
                _imgGrade.gameObject.Hide();
            }
        }

        private void SetChannelNotice(string Message_)                                  // 채널공지인 경우 닉네임 적용
        {
            // Only the nickname slot stays visible, and it is reused to carry the whole notice
            // text.
            _imgGrade.gameObject.Hide();
            for (int i = 0; i < _arrTxtChatMsg.Length; i++)
            {
                if (i == 0)
                {
                    _arrTxtChatMsg[i].gameObject.Show();
                }
                else
                {
                    _arrTxtChatMsg[i].gameObject.Hide();
                }
            }

            bool noTitle = false;
            if (_pktSayNotifyResult.ChatMessageType == eChatMessageType.GuildSystem && Message_.Contains(":")) // 길드시스템 짤라주는 : 가 있으면
            {
                // Example: "Nick: Leader" splits into "Nick" and " Leader", giving slot 0 "Nick: "
                // and slot 1 "Leader". Substring(1) drops the first character after the colon, and
                // anything after a second ':' is not shown.
                string[] data = Message_.Split(CHECK_GUILD_NOTICE);      // 각각 닉네임, 역할로 짤라줌
                if(data.Length > 1)
                {
                    noTitle = true;
                    _arrTxtChatMsg[0].text = data[0] + ": ";                       // 닉네임설정
                    _arrTxtChatMsg[1].text = data[1].Substring(1);                 // 역할(멤버, 리더, 장로 등) 설정
                }
            }
            // Channel messages, Notice messages and GuildSystem messages without ':' put the full
            // text into slot 0.
            if(noTitle == false)
            {
                _arrTxtChatMsg[0].text = Message_;
            }
        }

        /// <summary>
        /// All blocks take the nickname's current rect height. Each width comes from the text's
        /// preferredWidth, so the texts must be set before this runs. Slot 1 is not resized.
        /// </summary>
        private void SetTextWidth()                               // 텍스트 블록크기 설정
        {
            float height = _arrTxtChatMsg[0].rectTransform.rect.height;

            SetAccountIdWidth(height);
            SetMessageFirstWidth(height);
            SetLinkFirstWidth(height);
            SetLinkLastWidth(height);
            SetMessageLastWidth(height);
        }

        private void SetAccountIdWidth(float height)               // 계정 닉네임 블록 텍스트 블록크기 설정
        {
            _arrTxtChatMsg[0].rectTransform.sizeDelta = new Vector2(_arrTxtChatMsg[0].preferredWidth, height);          
        }

        private void SetMessageFirstWidth(float height)            // 메시지 블록크기 텍스트 블록크기 설정
        {                                                               // 링크 메시지는 공백 블록 적용
            // For link types the leading text gets the extra blank width so the link name does not
            // touch it; plain messages use the exact preferred width.
            if (_pktSayNotifyResult.ChatMessageType == eChatMessageType.Link || _pktSayNotifyResult.ChatMessageType == eChatMessageType.GuildLink)
            {
                float width = _arrTxtChatMsg[2].preferredWidth + TEXT_BLANK_WIDTH;
                _arrTxtChatMsg[2].rectTransform.sizeDelta = new Vector2(width, height);
            }
            else
            {
                _arrTxtChatMsg[2].rectTransform.sizeDelta = new Vector2(_arrTxtChatMsg[2].preferredWidth, height);
            }
        }

        private void SetLinkFirstWidth(float height)            // 링크 블록크기 텍스트 블록크기 설정
        {
            float width = _arrTxtChatMsg[3].preferredWidth + TEXT_BLANK_WIDTH;
            _arrTxtChatMsg[3].rectTransform.sizeDelta = new Vector2(width, height);
        }

        private void SetLinkLastWidth(float height)            // 링크 md 블록크기 텍스트 블록크기 설정
        {
            float width = _arrTxtChatMsg[4].preferredWidth + TEXT_BLANK_WIDTH;
            _arrTxtChatMsg[4].rectTransform.sizeDelta = new Vector2(width, height);
        }

        private void SetMessageLastWidth(float height)            // 메시지last 블록크기 텍스트 블록크기 설정
        {
            _arrTxtChatMsg[5].rectTransform.sizeDelta = new Vector2(_arrTxtChatMsg[5].preferredWidth, height);
        }

        /// <summary>
        /// Lays the blocks out left to right from their current rect widths, so it depends on
        /// widths already being set, for example by SetTextWidth. With widths nickname 80, first
        /// 120, link 60, grade image 20, link last 30 and message last 50, the message starts at
        /// 80+120+7=207. The link goes at 267, the grade image at 287, the link last at 317 and the
        /// message last at 367.
        /// </summary>
        private void SetTextPos()                                 // 텍스트 블록 위치 설정
        {
            SetAccountIdPos();
            float MessageFirst_X = _arrTxtChatMsg[0].rectTransform.rect.width + _arrTxtChatMsg[2].rectTransform.rect.width + 7;
            SetMessageFirstPos(MessageFirst_X);
            float Link_X = MessageFirst_X + _arrTxtChatMsg[3].rectTransform.rect.width;            
            SetLinkFirstPos(Link_X);
            SetGradePos();
            // Runs after SetGradePos, because it reads the grade image position that call has just
            // written.
            float MsgLast_X = _imgGrade.rectTransform.anchoredPosition3D.x + _arrTxtChatMsg[4].rectTransform.rect.width;
            SetLinkLastPos(MsgLast_X);
            SetMessageLastPos(MsgLast_X);
        }

        private void SetAccountIdPos()             // 계정 닉 글자 좌표
        {
            Vector3 pos = _arrTxtChatMsg[0].rectTransform.anchoredPosition3D;
            pos.x = 6;
            _arrTxtChatMsg[0].rectTransform.anchoredPosition3D = pos;
        }

        private void SetMessageFirstPos(float MessageFirst_X)  // 메시지 앞단 글자 좌표
        {
            Vector3 pos = _arrTxtChatMsg[2].rectTransform.anchoredPosition3D;
            pos.x = MessageFirst_X;
            _arrTxtChatMsg[2].rectTransform.anchoredPosition3D = pos;
        }

        private void SetLinkFirstPos(float Link_X)                                   // 링크 퍼스트 텍스트 좌표
        {
            Vector3 pos = _arrTxtChatMsg[3].rectTransform.anchoredPosition3D;
            pos.x = Link_X;
            _arrTxtChatMsg[3].rectTransform.anchoredPosition3D = pos;
        }

        private void SetGradePos()                                                   // 등급 이미지 x축 좌표
        {
            // The grade image goes one image width past the link's x, so it must run after
            // SetLinkFirstPos.
            Vector3 pos = _arrTxtChatMsg[3].rectTransform.anchoredPosition3D;
            pos.x = pos.x + _imgGrade.rectTransform.rect.width;
            _imgGrade.rectTransform.anchoredPosition3D = pos;
        }

        private void SetLinkLastPos(float Link_X)                                    // 링크 라스트 텍스트 좌표
        {
            Vector3 pos = _arrTxtChatMsg[4].rectTransform.anchoredPosition3D;
            pos.x = Link_X;
            _arrTxtChatMsg[4].rectTransform.anchoredPosition3D = pos;
        }

        private void SetMessageLastPos(float Link_X)                                 // 메시지 라스트 텍스트 좌표
        {
            Vector3 pos = _arrTxtChatMsg[5].rectTransform.anchoredPosition3D;
            pos.x = Link_X + _arrTxtChatMsg[5].rectTransform.rect.width;
            _arrTxtChatMsg[5].rectTransform.anchoredPosition3D = pos;
        }

        private void SetLayout()                                               // 닉네임 블록 크기 조절
        {
            // Keeps the nickname block from being laid out narrower than its text; this must run
            // after SetText has set slot 0.
            _layoutNickName.minWidth = _arrTxtChatMsg[0].preferredWidth;
        }

        private void SetChatToolTip()                                                       // 채팅 툴팁에 보낼 정보 저장
        {
            // No tooltip data is sent while the current chat panel shows all messages; see
            // CheckToolTip.
            if (CheckToolTip() == false)
                return;

            if (_pktSayNotifyResult.ChatMessageType != eChatMessageType.Channel 
                && _pktSayNotifyResult.ChatMessageType != eChatMessageType.GuildLink 
                && _pktSayNotifyResult.ChatMessageType != eChatMessageType.GuildSystem)           
            {
                // The same four arrays are refilled on every call, each copying one value per
                // slot: colour, text, rect width and x position. The grade image x is sent along
                // separately.
                for (int i = 0; i < 6; i++)
                {
                    _toolTipInfo.arrColor[i] = _arrTxtChatMsg[i].color;
                    _toolTipInfo.arrMessage[i] = _arrTxtChatMsg[i].text;
                    _toolTipInfo.arrWidth[i] = _arrTxtChatMsg[i].rectTransform.rect.width;
                    _toolTipInfo.arrPosX[i] = _arrTxtChatMsg[i].rectTransform.anchoredPosition3D.x;
                }
                // Only the lobby and battle scenes receive the snapshot; in any other scene the
                // arrays are filled and not sent.
                if (MonoSingleton<UIManager, DontDestroyable>.inst.IsInstantScene(eSceneType.Lobby))
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetChatToolTip(_pktSayNotifyResult.ChatMessageType, _toolTipInfo.arrColor, _toolTipInfo.arrMessage, _toolTipInfo.arrWidth, _toolTipInfo.arrPosX, _imgGrade.rectTransform.anchoredPosition3D.x);
                }
                else if (MonoSingleton<UIManager, DontDestroyable>.inst.IsInstantScene(eSceneType.Battle))
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetChatToolTip(_pktSayNotifyResult.ChatMessageType, _toolTipInfo.arrColor, _toolTipInfo.arrMessage, _toolTipInfo.arrWidth, _toolTipInfo.arrPosX, _imgGrade.rectTransform.anchoredPosition3D.x);
                }
            }
        }

        /// <summary>
        /// Returns false only when the current scene is the lobby or battle and that scene's
        /// PanelChatMain has IsAllChatMsg set. Every other case returns true.
        /// </summary>
        private bool CheckToolTip()                                                                         //채팅창 종류에 따라 툴팁 활성화, 비활성화
        {
            if (MonoSingleton<UIManager, DontDestroyable>.inst.IsInstantScene(eSceneType.Lobby))
            {
                 if(MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.IsAllChatMsg == true)
                {
                    return false;
                }
            }
            else if (MonoSingleton<UIManager, DontDestroyable>.inst.IsInstantScene(eSceneType.Battle))
            {
                if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.IsAllChatMsg == true)
                {
                    return false;
                }
            }   
            return true;      
        }

        public void OnClick_BtnAccountId()                                              // 채팅창의 계정 닉네임을 누르면 캐릭터 정보 팝업으로 넘어가짐
        {
            // A row that has never received a valid packet ignores the click.
            if (_pktSayNotifyResult == null)
                return;

            if( MonoSingleton<UIManager, DontDestroyable>.inst.IsInstantScene(eSceneType.Lobby))                   // 로비씬에서만 켜져있음, 캐릭터 정보로 가기 위해 서버에 보낸 채팅 정보를 패널채팅메인에 갱신해 놓는다.
            {                                                                               
                // In the lobby the clicked packet is also stored on PanelChatMain before the popup
                // opens; the popup itself gets the same packet in every scene.
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.SetEntryChatLine(_pktSayNotifyResult);
            }

            MonoSingleton<UIManager, DontDestroyable>.inst.OpenPopup(eUIPopupType.ChatCharacterInfo, _pktSayNotifyResult);
        }

        public void OnClick_BtnLink()          // 스킬과 아이템을 링크를 잡고 클릭하면 스펙 팝업 및 스킬 스펙 패널로 넘어감.
        {
            if (MonoSingleton<UIManager, DontDestroyable>.inst.IsInstantScene(eSceneType.Battle))            // 전투씬에서는 링크 눌러도 넘어가지 않음.
            {
                return;
            }

            // Both a packet and a resolved link entry are needed; a link whose code did not parse
            // or was not in the table leaves _ChatNoticeInfoData null, unless an earlier link set
            // it.
            if (_pktSayNotifyResult == null || _ChatNoticeInfoData == null)
                return;

            // Only Link and GuildLink messages open a spec view, even when link data is present.
            if (_pktSayNotifyResult.ChatMessageType == eChatMessageType.Link || _pktSayNotifyResult.ChatMessageType == eChatMessageType.GuildLink)
            {
                if(_ChatNoticeInfoData.ChatInfoType == eChatInfo.Skill)
                {
                    // The skill is looked up by the link entry's index with a second argument of
                    // 0. A missing skill opens nothing.
                    SkillInfoData skillData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(_ChatNoticeInfoData.index, 0);
                    if (skillData != null)
                    {
                        _linkSkilData.Setup(skillData);
                        MonoSingleton<UIManager, DontDestroyable>.inst.OpenPanelEx(eUIPanelType.SkillSpec, _linkSkilData, false);

                    }
                }
                else if (_ChatNoticeInfoData.ChatInfoType == eChatInfo.Item)
                {
                    // Items are looked up by the same index; a missing item opens nothing.
                    ItemInfoData itemData = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemInfoData(_ChatNoticeInfoData.index);
                    if (itemData != null)
                    {
                        _linkItemData.Apply(itemData);
                        MonoSingleton<UIManager, DontDestroyable>.inst.OpenPopup(eUIPopupType.ItemSpec, _linkItemData);
                    }
                }
            }
        }
    }
}
