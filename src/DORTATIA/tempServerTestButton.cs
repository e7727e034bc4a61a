/*
 * Runs server packet tests from a GUI. Each public DoPKT method fills one request packet with
 * fixed test values plus the account serial and auth key held by DataManager. It then sends the
 * packet either as an HTTP GET through a WebServerRequest component or through the chat peer.
 * Start initializes the packet and handler managers, creates both peers, attaches the
 * WebServerRequest and builds GuiEventMap from the packet id enum, filtered by OnlyPacketTestList.
 * Update polls the chat peer every frame, and TestCall finds a public instance method by name
 * through reflection and runs it, showing any exception message through MessageManager.Message.
 */
namespace DORTATIA
{
    using VELDANIA;
    using ClientNetworkLib.Network;
    using ClientNetworkLib.Utility;
    using Network.Packet;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 서버 테스트용 GUI 버튼 스크립트
    /// </summary>
    public class tempServerTestButton : MonoBehaviour
    {
        /// <summary>
        /// 팩킷처리 결과 코드
        /// </summary>
        public enum eResultCode : int
        {
            SUCCEED = 0,
            FAILURE = 1,
            /// <summary>
            /// MAX follows the two result codes and is passed as the second argument to
            /// EnumUtility.ParseEnum in Start.
            /// </summary>
            MAX,
        }

        /// <summary>
        /// DoPKTGameLogin writes this to DataManager.AccountId before it builds the login packet.
        /// </summary>
        private const string TEST_ID = "ServerPart";
        /// <summary>
        /// Start hands this address to the GET peer.
        /// </summary>
        private const string REMOTE_GAME_SERVER_ADDRESS = "http://203.0.113.20/XGameServer/PacketHandler";
        /// <summary>
        /// Start hands this address to the chat peer.
        /// </summary>
        private const string REMOTE_CHAT_SERVER_ADDRESS = "ws://localhost/XChatServer/api/PacketReceiver";
        private const string LOCAL_GAME_SERVER_ADDRESS = "http://127.0.0.1/XGameServer/PacketHandler";
        private const string LOCAL_CHAT_SERVER_ADDRESS = "ws://127.0.0.1:1315/XChatServer/api/PacketReceiver";

        /// <summary>
        /// Both managers are created here and filled by their Initialize utilities in Start. The
        /// same two instances are passed to the GET peer and to every ChatPeer.Receive call.
        /// </summary>
        Packet.Base.IPacketManager PacketManager = new Network.Packet.PacketManager();
        Network.Base.IPacketHandlerManager PacketHandlerManager = new Network.Packet.PacketHandlerManager();

        WebClientPeerBase WebPeer;
        ChatPeer ChatPeer;

        WebServerRequest WebServerRequest;
        /// <summary>
        /// Keyed by TestMethodData.MethodName. Dictionary.Add throws ArgumentException on a
        /// repeated key, so the entries added to this map must all have different names.
        /// </summary>
        Dictionary<string, TestMethodData> GuiEventMap = new Dictionary<string, TestMethodData>();

        /// <summary>
        /// When empty, every non-result packet id gets a GuiEventMap entry; once OnlyTestPacketList
        /// has filled it, only the ids it contains get one.
        /// </summary>
        List<Packet.ePacketId> OnlyPacketTestList = new List<Packet.ePacketId>();
        readonly int MaxCount = 8;

        void Start()
        {
            MessageManager.Message = string.Empty;

            // Converts SUCCEED to its name and parses it back through EnumUtility.ParseEnum, with
            // MAX as the second argument. The name of the resulting value then replaces the
            // message cleared just above.
            eResultCode result = EnumUtility.ParseEnum(Convert.ToString(eResultCode.SUCCEED), eResultCode.MAX);
            MessageManager.Message = result.ToString();

            // 패킷 매니져 초기화
            Packet.Utility.PacketManagerUtility.Initialize(ref PacketManager);
            // 패킷 핸들러 매니져 초기화
            PacketHandlerManagerUtility.Initialize(ref PacketHandlerManager);

            // 채팅 피어 설정(디버그용 로컬 + 개발용 리모트 + 실운영 리모트 합계 3개 있어야 함)
            ChatPeer = new ChatPeer(new Network.Packet.JSONMarshaller(), REMOTE_CHAT_SERVER_ADDRESS);
            // 피어 설정(Get Method)(디버그용 로컬 + 개발용 리모트 + 실운영 리모트 합계 3개 있어야 함)
            WebPeer = new WebPeerForGet(new Network.Packet.JSONMarshaller(), PacketManager, PacketHandlerManager,
                                         REMOTE_GAME_SERVER_ADDRESS);

            // The component is added at runtime and given the GET peer. Every test except the chat
            // ones sends through it, so it must exist before any test is called. The managers are
            // initialized before this point because the GET peer receives them in its constructor.
            WebServerRequest = gameObject.AddComponent<WebServerRequest>();
            WebServerRequest.Peer = WebPeer;

            // 테스트 패킷 리스트 셋팅
            OnlyTestPacketList();
            // 이벤트 초기화
            PacketEventInitialize();
         }

        void Update()
        {
            // Runs every frame. Unity calls Start before the first Update, so ChatPeer already
            // exists here. Incoming chat packets go to the same managers set up in Start.
            ChatPeer.Receive(PacketManager, PacketHandlerManager);
        }

        /// <summary>
        /// Walks ePacketId in the order Enum.GetValues returns, which is ascending by value. It
        /// adds an entry with an empty second argument for each id that passes the filters. Start
        /// calls OnlyTestPacketList before this, so the filter list is already filled.
        /// </summary>
        private void PacketEventInitialize()
        {
            foreach (Packet.ePacketId Value in System.Enum.GetValues(typeof(Packet.ePacketId)))
            {
                Packet.ePacketId estId = Value;
                // Stops at Max, so no value ordered after it is visited.
                if (estId == Packet.ePacketId.Max)
                {
                    break;
                }

                // Skips every id whose name contains "Result", so only request ids get entries.
                if (Convert.ToString(estId).IndexOf("Result") != -1)
                {
                    continue;
                }

                // List.Find returns default(ePacketId) when nothing matches. Because of that, the
                // id whose underlying value is 0 passes the membership check below even when it is
                // not in OnlyPacketTestList; every other id must be present in the list.
                TestMethodData inputMethodData = null;
                if (OnlyPacketTestList.Count == 0)
                {
                    inputMethodData = new TestMethodData(estId, string.Empty);
                }
                else if (estId == OnlyPacketTestList.Find((result) => result == estId))
                {
                    inputMethodData = new TestMethodData(estId, string.Empty);
                }

                if (inputMethodData != null)
                {
                    // Throws ArgumentException if this MethodName is already a key in the map.
                    GuiEventMap.Add(inputMethodData.MethodName, inputMethodData);
                }
            }
        }

        /// <summary>
        /// Fills the filter that PacketEventInitialize reads, which is why Start calls this first.
        /// It holds the login, account, character creation, skill and chat request ids; the
        /// repeated PKTSkillCraft does not matter, because the list is only used for membership
        /// checks.
        /// </summary>
        private void OnlyTestPacketList()
        {
            OnlyPacketTestList.Add(Packet.ePacketId.PKTGameLogin);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTAccountCheck);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTCharacterCreate);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTAccountDataLoad);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTSkillSell);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTSkillReinforce);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTSkillSynthesis);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTSkillTranscend);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTSkillEvolution);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTSkillUltimateReinforce);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTSkillCraft);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTSkillCraft);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTChatLogin);
            OnlyPacketTestList.Add(Packet.ePacketId.PKTSay);
        }

        /// <summary>
        /// Adds the entries built by InsertExtendedEvent to GuiEventMap through the same Add call,
        /// so their names must not clash with the entries made by PacketEventInitialize.
        /// </summary>
        private void ExtenedEventInitialize()
        {
            List<TestMethodData> infoList = new List<TestMethodData>();
            this.InsertExtendedEvent(ref infoList);

            foreach (TestMethodData data in infoList)
            {
                GuiEventMap.Add(data.MethodName, data);
            }
        }

        /// <summary>
        /// The second arguments "2", "2" and "Revert" match the name endings of DoPKTSkillEquip2,
        /// DoPKTSkillUnequip2 and DoPKTSkillDeckSlotChangeRevert. The list is passed by ref but
        /// only Add is called on it, so the caller's own list is the one filled.
        /// </summary>
        private void InsertExtendedEvent(ref List<TestMethodData> outInfoList)
        {
            outInfoList.Add(new TestMethodData(Packet.ePacketId.PKTSkillEquip, "2"));
            outInfoList.Add(new TestMethodData(Packet.ePacketId.PKTSkillUnequip, "2"));
            outInfoList.Add(new TestMethodData(Packet.ePacketId.PKTSkillDeckSlotChange, "Revert"));
        }

        /// <summary>
        /// Filled on first use by InitializeAccountData. Some tests read AccountSN from this field
        /// and others read it from MessageManager.AccountData.
        /// </summary>
        Packet.Data.AccountData AccountData;

        /// <summary>
        /// AccountData 초기화
        /// </summary>
        private void InitializeAccountData()
        {
            // Copies the reference only while the field is null. If DataManager has no AccountData
            // yet, the field stays null and the next call tries again. A test that then reads
            // AccountData.AccountSN throws, and under TestCall that exception's message is shown.
            if (AccountData == null)
            {
                AccountData = MonoSingleton<DataManager, DontDestroyable>.inst.AccountData;
            }            
        }

        /// <summary>
        /// methodName에 해당하는 테스트 메소드 호출(GUI를 통해 호출됨)
        /// </summary>
        /// <param name="methodName"></param>
        private void TestCall(string methodName)
        {
            try
            {
                // Only public instance methods can be found, so a test reachable through TestCall
                // must be declared public and non-static.
                Type m_Type = GetType();
                System.Reflection.MethodInfo method = m_Type.GetMethod(methodName,
                                                     System.Reflection.BindingFlags.Public | 
                                                     System.Reflection.BindingFlags.Instance);

                // If no method matches, GetMethod returns null and this line throws
                // NullReferenceException, which the catch below handles. An exception thrown
                // inside the test arrives wrapped in TargetInvocationException, so the message
                // shown is the wrapper's.
                method.Invoke(this, null);
            }
            catch (System.Exception ex)
            {
                MessageManager.Message = ex.Message;
            }
        }

        /// <summary>
        /// PKTGameLogin 패킷 테스트
        /// </summary>
        public void DoPKTGameLogin()
        {
            // The packet carries the AccountSN already stored in DataManager; only AccountId is
            // set to the test value.
            MonoSingleton<DataManager, DontDestroyable>.inst.AccountId = TEST_ID;

            Packet.PKTGameLogin reqPacket = new Packet.PKTGameLogin();
            reqPacket.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            reqPacket.DeviceType = Packet.Define.eDeviceType.PC;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTAccountCheck 패킷 테스트
        /// </summary>
        public void DoPKTAccountCheck()
        {
            // This test, DoPKTCharacterCreate and DoPKTAccountDataLoad read the serial and auth
            // key straight from DataManager, so they do not need InitializeAccountData.
            Packet.PKTAccountCheck reqPacket = new Packet.PKTAccountCheck();
            reqPacket.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTCharacterCreate 패킷 테스트
        /// </summary>
        public void DoPKTCharacterCreate()
        {
            Packet.PKTCharacterCreate reqPacket = new Packet.PKTCharacterCreate();
            // Index 1 is also the character index that every later character-based test searches
            // for.
            reqPacket.CharacterIndex = 1;
            reqPacket.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTAccountDataLoad 패킷 테스트
        /// </summary>
        public void DoPKTAccountDataLoad()
        {
            Packet.PKTAccountDataLoad reqPacket = new Packet.PKTAccountDataLoad();
            reqPacket.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTSkillEquip 패킷 테스트
        /// </summary>
        public void DoPKTSkillEquip()
        {
            InitializeAccountData();

            // Searches the cached AccountData field, while the other character tests search
            // MessageManager.AccountData.
            Packet.Data.CharacterData character = AccountData.CharacterDataList.Find((Packet.Data.CharacterData x) => x.CharacterIndex == 1);
            if (character != null)
            {
                Packet.PKTSkillEquip reqPacket = new Packet.PKTSkillEquip();
                reqPacket.AccountSN = AccountData.AccountSN;
                reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
                reqPacket.CharacterSN = character.CharacterSN;
                reqPacket.SelectDeckId = 0;
                reqPacket.DeckSlotId = 0;
                reqPacket.SkillUseType = Packet.DataType.eSkillUseType.Active;
                int iCnt = 0;
                // Takes the key of the first entry only: iCnt becomes 1 after one pass and the
                // next pass breaks. The string key is converted with Convert.ToInt32, so a key of
                // "3" gives slot id 3. With an empty Slot map, the slot id is not assigned here.
                foreach (KeyValuePair<string, Packet.Data.SkillData> item in MessageManager.AccountData.SkillStorageData.Slot)
                {
                    if (iCnt == 1)
                        break;
                    reqPacket.SkillStorageSlotId = Convert.ToInt32(item.Key);
                    iCnt++;
                }
                WebServerRequest.SendForGet(reqPacket);
            }
            else
            {
                // Nothing is sent when character index 1 is missing; the failure appears through
                // MessageManager.Message instead.
                MessageManager.Message = string.Format("Not found character data (Caller:{0}, charcterIndex:{1})", LogUtility.GetMethodName(1), 1);
            }
        }
        /// <summary>
        /// Same request as DoPKTSkillEquip but for deck slot 1. The storage slot id is the constant
        /// 1 whenever Slot has at least one entry.
        /// </summary>
        public void DoPKTSkillEquip2()
        {
            InitializeAccountData();
            
            Packet.Data.CharacterData character = MessageManager.AccountData.CharacterDataList.Find((Packet.Data.CharacterData x) => x.CharacterIndex == 1);
            if (character != null)
            {
                Packet.PKTSkillEquip reqPacket = new Packet.PKTSkillEquip();
                reqPacket.AccountSN = AccountData.AccountSN;
                reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
                reqPacket.CharacterSN = character.CharacterSN;
                reqPacket.SelectDeckId = 0;
                reqPacket.DeckSlotId = 1;
                reqPacket.SkillUseType = Packet.DataType.eSkillUseType.Active;
                int iCnt = 0;
                foreach (KeyValuePair<string, Packet.Data.SkillData> item in MessageManager.AccountData.SkillStorageData.Slot)
                {
                    if (iCnt == 1)
                        break;
                    reqPacket.SkillStorageSlotId = 1;
                    iCnt++;
                }
                WebServerRequest.SendForGet(reqPacket);
            }
            else
            {
                MessageManager.Message = string.Format("Not found character data (Caller:{0}, charcterIndex:{1})", LogUtility.GetMethodName(1), 1);
            }
        }
        
        /// <summary>
        /// PKTSkillUnequip 패킷 테스트 
        /// </summary>
        public void DoPKTSkillUnequip()
        {
            InitializeAccountData();

            Packet.Data.CharacterData character = MessageManager.AccountData.CharacterDataList.Find((Packet.Data.CharacterData x) => x.CharacterIndex == 1);
            if (character != null)
            {
                Packet.PKTSkillUnequip reqPacket = new Packet.PKTSkillUnequip();
                reqPacket.AccountSN = AccountData.AccountSN;
                reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
                reqPacket.CharacterSN = character.CharacterSN;
                reqPacket.SelectDeckId = 0;
                // Uses deck slot 0 here and deck slot 1 in DoPKTSkillUnequip2; neither sets a
                // storage slot id.
                reqPacket.DeckSlotId = 0;
                reqPacket.SkillUseType = Packet.DataType.eSkillUseType.Active;

                WebServerRequest.SendForGet(reqPacket);
            }
            else
            {
                MessageManager.Message = string.Format("Not found character data (Caller:{0}, charcterIndex:{1})", LogUtility.GetMethodName(1), 1);
            }
        }

        /// <summary>
        /// PKTSkillUnequip 패킷 테스트
        /// </summary>
        public void DoPKTSkillUnequip2()
        {
            InitializeAccountData();

            Packet.Data.CharacterData character = MessageManager.AccountData.CharacterDataList.Find((Packet.Data.CharacterData x) => x.CharacterIndex == 1);
            if (character != null)
            {
                Packet.PKTSkillUnequip reqPacket = new Packet.PKTSkillUnequip();
                reqPacket.AccountSN = AccountData.AccountSN;
                reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
                reqPacket.CharacterSN = character.CharacterSN;
                reqPacket.SelectDeckId = 0;
                reqPacket.DeckSlotId = 1;
                reqPacket.SkillUseType = Packet.DataType.eSkillUseType.Active;

                WebServerRequest.SendForGet(reqPacket);
            }
            else
            {
                MessageManager.Message = string.Format("Not found character data (Caller:{0}, charcterIndex:{1})", LogUtility.GetMethodName(1), 1);
            }
        }

        /// <summary>
        /// PKTSkillDeckSlotChange 패킷 테스트
        /// </summary>
        public void DoPKTSkillDeckSlotChange()
        {
            InitializeAccountData();

            Packet.Data.CharacterData character = MessageManager.AccountData.CharacterDataList.Find((Packet.Data.CharacterData x) => x.CharacterIndex == 1);
            if (character != null)
            {
                Packet.PKTSkillDeckSlotChange reqPacket = new Packet.PKTSkillDeckSlotChange();
                reqPacket.AccountSN = AccountData.AccountSN;
                reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
                reqPacket.CharacterSN = character.CharacterSN;
                reqPacket.SelectDeckId = 0;
                reqPacket.SkillUseType = Packet.DataType.eSkillUseType.Active;
                // Moves between deck slots 0 and 1 with storage slots 0 then 1.
                // DoPKTSkillDeckSlotChangeRevert sends the same deck slots with the two storage
                // slot ids swapped.
                reqPacket.SourceDeckSlotId = 0;
                reqPacket.TargetDeckSlotId = 1;
                reqPacket.SourceSkillStorageSlotId = 0;
                reqPacket.TargetSkillStorageSlotId = 1;

                WebServerRequest.SendForGet(reqPacket);
            }
            else
            {
                MessageManager.Message = string.Format("Not found character data (Caller:{0}, charcterIndex:{1})", LogUtility.GetMethodName(1), 1);
            }
        }

        /// <summary>
        /// PKTSkillDeckSlotChange 패킷 테스트 Revert
        /// </summary>
        public void DoPKTSkillDeckSlotChangeRevert()
        {
            InitializeAccountData();

            Packet.Data.CharacterData character = MessageManager.AccountData.CharacterDataList.Find((Packet.Data.CharacterData x) => x.CharacterIndex == 1);
            // Returns early before any packet is built when character index 1 is missing.
            if (character == null)
            {
                MessageManager.Message = string.Format("Not found character data (Caller:{0}, charcterIndex:{1})", LogUtility.GetMethodName(1), 1);
                return;
            }

            Packet.PKTSkillDeckSlotChange reqPacket = new Packet.PKTSkillDeckSlotChange();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            reqPacket.CharacterSN = character.CharacterSN;
            reqPacket.SelectDeckId = 0;
            reqPacket.SourceDeckSlotId = 0;
            reqPacket.TargetDeckSlotId = 1;
            reqPacket.SkillUseType = Packet.DataType.eSkillUseType.Active;
            // Source and target storage slots are the reverse of DoPKTSkillDeckSlotChange (1 to 0
            // instead of 0 to 1).
            reqPacket.SourceSkillStorageSlotId = 1;
            reqPacket.TargetSkillStorageSlotId = 0;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTChatLogin 패킷 테스트
        /// </summary>
        public void DoPKTChatLogin()
        {
            // Chat tests go through ChatPeer.Send rather than WebServerRequest and need no account
            // data; AccountSN is sent as 0.
            Packet.PKTChatLogin sendPacket = new Packet.PKTChatLogin();
            sendPacket.AccountSN = 0;
            ChatPeer.Send(sendPacket);
        }

        /// <summary>
        /// PKTSay 패킷 테스트
        /// </summary>
        public void DoPKTSay()
        {
            // Sends a fixed test message over the chat peer.
            Packet.PKTSay sendPacket = new Packet.PKTSay();
            sendPacket.Message = "음핫핫";
            ChatPeer.Send(sendPacket);
        }

        /// <summary>
        /// PKTAdventureStart 패킷 테스트
        /// </summary>
        public void DoPKTAdventureStart()
        {
            // 계정 및 캐릭터 정보 초기화
            InitializeAccountData();

            // The packet is built before the character lookup, so nothing is sent when the
            // character is missing, even though AccountSN and AuthKey are already filled.
            Packet.PKTAdventureStart reqPacket = new Packet.PKTAdventureStart();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            Packet.Data.CharacterData character = MessageManager.AccountData.CharacterDataList.Find((Packet.Data.CharacterData x) => x.CharacterIndex == 1);
            if (character == null)
            {
                MessageManager.Message = string.Format("Not found character data (Caller:{0}, charcterIndex:{1})", LogUtility.GetMethodName(1), 1);
                return;
            }

            reqPacket.CharacterSN = character.CharacterSN;
            // Stage index 1 is a fixed test value.
            reqPacket.StageIndex = 1;

            WebServerRequest.SendForGet(reqPacket);
        }

        
        /// <summary>
        /// PKTAdventureStop 패킷 테스트
        /// </summary>
        public void DoPKTAdventureStop()
        {
            // 계정 및 캐릭터 정보 초기화
            InitializeAccountData();

            Packet.PKTAdventureStop reqPacket = new Packet.PKTAdventureStop();
            // Reads AccountSN from MessageManager.AccountData rather than from the cached field.
            reqPacket.AccountSN = MessageManager.AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            Packet.Data.CharacterData character = MessageManager.AccountData.CharacterDataList.Find((Packet.Data.CharacterData x) => x.CharacterIndex == 1);
            if (character == null)
            {
                MessageManager.Message = string.Format("Not found character data (Caller:{0}, charcterIndex:{1})", LogUtility.GetMethodName(1), 1);
                return;
            }

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTItemEquip 패킷 테스트
        /// </summary>
        public void DoPKTItemEquip()
        {
            // 계정 및 캐릭터 정보 초기화
            InitializeAccountData();

            Packet.PKTItemEquip reqPacket = new Packet.PKTItemEquip();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            Packet.Data.CharacterData character = MessageManager.AccountData.CharacterDataList.Find((Packet.Data.CharacterData x) => x.CharacterIndex == 1);
            if (character == null)
            {
                MessageManager.Message = string.Format("Not found character data (Caller:{0}, charcterIndex:{1})", LogUtility.GetMethodName(1), 1);
                return;
            }

            reqPacket.CharacterSN = character.CharacterSN;
            reqPacket.SelectDeckId = 0;
            reqPacket.DeckSlotId = 0;
            // Deck 0, deck slot 0 and item storage slot 0 are fixed test values.
            reqPacket.ItemStorageSlotId = 0;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTItemUnequip 패킷 테스트
        /// </summary>
        public void DoPKTItemUnequip()
        {
            // 계정 및 캐릭터 정보 초기화
            InitializeAccountData();

            Packet.PKTItemUnequip reqPacket = new Packet.PKTItemUnequip();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            Packet.Data.CharacterData character = MessageManager.AccountData.CharacterDataList.Find((Packet.Data.CharacterData x) => x.CharacterIndex == 1);
            if (character == null)
            {
                MessageManager.Message = string.Format("Not found character data (Caller:{0}, charcterIndex:{1})", LogUtility.GetMethodName(1), 1);
                return;
            }

            reqPacket.CharacterSN = character.CharacterSN;
            reqPacket.SelectDeckId = 0;
            // Same fixed deck and slot values as DoPKTItemEquip, without an item storage slot.
            reqPacket.DeckSlotId = 0;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTMailReceive 패킷 테스트
        /// </summary>
        public void DoPKTMailReceive()
        {
            // 계정 및 캐릭터 정보 초기화
            InitializeAccountData();

            Packet.PKTMailReceive reqPacket = new Packet.PKTMailReceive();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // MailSN 1 is a fixed test value, and this test needs no character lookup.
            reqPacket.MailSN = 1;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTDailyRewardCheck 패킷 테스트
        /// </summary>
        public void DoPKTDailyRewardCheck()
        {
            // 계정 및 캐릭터 정보 초기화
            InitializeAccountData();

            // Sends only the account serial and auth key.
            Packet.PKTDailyRewardCheck reqPacket = new Packet.PKTDailyRewardCheck();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTSkillReinforce 패킷 테스트
        /// </summary>
        public void DoPKTSkillReinforce()
        {
            InitializeAccountData();

            Packet.PKTSkillReinforce reqPacket = new Packet.PKTSkillReinforce();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // Slot 19 is the source and slots 1 to 5 are the materials. The synthesis, transcend,
            // evolution, ultimate reinforce, craft and sell tests use slots 6 to 18, a separate
            // set each, so those tests do not touch each other's slots.
            reqPacket.SourceSkillStorageSlotId = 19;
            // Convert.ToInt32 on an int literal returns the same value.
            reqPacket.MaterialSkillStorageSlotIdList.Add(Convert.ToInt32(1));
            reqPacket.MaterialSkillStorageSlotIdList.Add(Convert.ToInt32(2));
            reqPacket.MaterialSkillStorageSlotIdList.Add(Convert.ToInt32(3));
            reqPacket.MaterialSkillStorageSlotIdList.Add(Convert.ToInt32(4));
            reqPacket.MaterialSkillStorageSlotIdList.Add(Convert.ToInt32(5));

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTSkillSynthesis 패킷 테스트
        /// </summary>
        public void DoPKTSkillSynthesis()
        {
            InitializeAccountData();

            Packet.PKTSkillSynthesis reqPacket = new Packet.PKTSkillSynthesis();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // Source slot 6, material slot 7.
            reqPacket.SourceSkillStorageSlotId = 6;
            reqPacket.MaterialSkillStorageSlotId = 7;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTSkillTranscend 패킷 테스트
        /// </summary>
        public void DoPKTSkillTranscend()
        {
            InitializeAccountData();

            Packet.PKTSkillTranscend reqPacket = new Packet.PKTSkillTranscend();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // Source slot 8, material slot 9.
            reqPacket.SourceSkillStorageSlotId = 8;
            reqPacket.MaterialSkillStorageSlotId = 9;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTSkillEvolution 패킷 테스트
        /// </summary>
        public void DoPKTSkillEvolution()
        {
            InitializeAccountData();

            Packet.PKTSkillEvolution reqPacket = new Packet.PKTSkillEvolution();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // Source slot 10, material slot 11.
            reqPacket.SourceSkillStorageSlotId = 10;
            reqPacket.MaterialSkillStorageSlotId = 11;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTSkillUltimateReinforce 패킷 테스트
        /// </summary>
        public void DoPKTSkillUltimateReinforce()
        {
            InitializeAccountData();

            Packet.PKTSkillUltimateReinforce reqPacket = new Packet.PKTSkillUltimateReinforce();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // Source slot 12, material slot 13.
            reqPacket.SourceSkillStorageSlotId = 12;
            reqPacket.MaterialSkillStorageSlotId = 13;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTSkillCraft 패킷 테스트
        /// </summary>
        public void DoPKTSkillCraft()
        {
            InitializeAccountData();

            Packet.PKTSkillCraft reqPacket = new Packet.PKTSkillCraft();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // Crafting uses a single storage slot, 14.
            reqPacket.SkillCraftStorageSlotId = 14;

            WebServerRequest.SendForGet(reqPacket);
        }

        /// <summary>
        /// PKTSkillSell 패킷 테스트
        /// </summary>
        public void DoPKTSkillSell()
        {
            InitializeAccountData();

            Packet.PKTSkillSell reqPacket = new Packet.PKTSkillSell();
            reqPacket.AccountSN = AccountData.AccountSN;
            reqPacket.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // Slots 15 to 18 are sold together in one request.
            reqPacket.SkillStorageSlotIdList.Add(Convert.ToInt32(15));
            reqPacket.SkillStorageSlotIdList.Add(Convert.ToInt32(16));
            reqPacket.SkillStorageSlotIdList.Add(Convert.ToInt32(17));
            reqPacket.SkillStorageSlotIdList.Add(Convert.ToInt32(18));

            WebServerRequest.SendForGet(reqPacket);
        }
    }
}
