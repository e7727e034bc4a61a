/*
 * Runs the item promotion popup. A confirm view shows the item and a gold price looked up by the
 * item's grade, and a result view shows the item the server returns. Awake sets the fixed labels
 * from text messages, Init must run before Show to set the item and price, and the confirm button
 * checks gold before sending a request that carries only the item's slot. On success the reply
 * updates mission data, then starts a coroutine that updates gold and storage, fills the result
 * view, plays the event animation and opens the result group. Two flags let Hide finish through
 * the result handler when the popup closes after the result appears but before it is confirmed.
 */
namespace DORTATIA
{
    public class UIPopup_ItemPromotion : UIControl
    {
        private UnityEngine.Transform _tmConfirmRoot;
        private UIEntry_ItemEntity _targetItemView;
        private cItemData _targetItemData;
        private UnityEngine.UI.Text _txtPromotionPrice;

        private UnityEngine.UI.Button _btnCancel;//취소
        private UnityEngine.UI.Button _btnConfirm;//진화

        private UnityEngine.Animation _animMaterialItem;
        private WM_SimpleSound _sfxProcessPlay;
        private WM_SimpleSound _sfxResultPlay;


        private UnityEngine.Transform _tmResultRoot;
        private UIEntry_ItemEntity _resultItemView;
        private UnityEngine.UI.Text _txtResultItemName;
        private UnityEngine.UI.Text _txtResultStatName;
        private UnityEngine.UI.Text _txtResultStatValue;
        private UnityEngine.UI.Text _txtResultItemType;
        private UnityEngine.UI.Text[] _txtResultSubOptionDesc;
        private UnityEngine.UI.Text _txtResultSetOptionName;
        private UnityEngine.UI.Text[] _txtResultSetOptionDesc;

        private bool _isDonePromotion = false;
        private bool _isClickConfirmResult = false;
        /// <summary>
        /// Caches the price read in Init, so the gold check on confirm uses the same number that is
        /// displayed.
        /// </summary>
        private int _needPrice = 0;

        protected override void Awake()
        {
            base.Awake();

            // 확인.
            {
                _tmConfirmRoot = Find("Group_Confirm");
                Extension.Show(_tmConfirmRoot.gameObject);

                // Group_Confirm/Text_PanelName
                _tmConfirmRoot.Find<UnityEngine.UI.Text>("Text_PanelName").text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20139);
                // Group_Confirm/Item_SkillTarget
                {
                    _targetItemView = _tmConfirmRoot.Find<UIEntry_ItemEntity>("Item_SkillTarget");
                    // The target view is only a display; its button is turned off here and again
                    // in Init after Setup.
                    _targetItemView.DisableButton();
                }
                _txtPromotionPrice = _tmConfirmRoot.Find<UnityEngine.UI.Text>("Text_GoldValue");
                _tmConfirmRoot.Find<UnityEngine.UI.Text>("Text_Body").text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20140);
                // Group_Confirm/Button_Cancel
                _btnCancel = _tmConfirmRoot.Find<UnityEngine.UI.Button>("Button_Cancel");
                _btnCancel.onClick.AddListener(OnClick_BtnCancel);
                // Group_Confirm/Button_Cancel/Text
                _tmConfirmRoot.Find<UnityEngine.UI.Text>("Button_Cancel/Text").text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12095);
                // Group_Confirm/Button_Confirm
                _btnConfirm = _tmConfirmRoot.Find<UnityEngine.UI.Button>("Button_Confirm");
                _btnConfirm.onClick.AddListener(OnClick_BtnConfirmStart);
                // Group_Confirm/Button_Confirm/Text
                _tmConfirmRoot.Find<UnityEngine.UI.Text>("Button_Confirm/Text").text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20120);

                _animMaterialItem = _tmConfirmRoot.animation;
            }
            // 결과.
            {
                _tmResultRoot = Find("Group_Result");
                Extension.Show(_tmResultRoot.gameObject);
                // Prepares the result root's PlaySound, whose SimpleSound is played when the
                // result group opens.
                _tmResultRoot.GetComponent<PlaySound>().InitSound();

                // Group_Result/UI_Entry_ItemEntity
                _resultItemView = _tmResultRoot.Find<UIEntry_ItemEntity>("UI_Entry_ItemEntity");
                // Group_Result/Text_Title
                _txtResultItemName = _tmResultRoot.Find<UnityEngine.UI.Text>("Text_Title");
                // Group_Result/Text_EquipDamage
                _txtResultStatName = _tmResultRoot.Find<UnityEngine.UI.Text>("Text_EquipDamage");
                // Group_Result/Text_EquipDamageValue
                _txtResultStatValue = _tmResultRoot.Find<UnityEngine.UI.Text>("Text_EquipDamageValue");
                // Group_Result/Text_WeaponValue
                _txtResultItemType = _tmResultRoot.Find<UnityEngine.UI.Text>("Text_WeaponValue");
                // Group_Result/Text_OptionValue_00
                _txtResultSubOptionDesc = new UnityEngine.UI.Text[2];
                // The labels Text_OptionValue_01 and Text_OptionValue_02 come from indices 0 and
                // 1, each shifted by one and padded to two digits.
                for (int i = 0; i < _txtResultSubOptionDesc.Length; i++)
                {
                    _txtResultSubOptionDesc[i] = _tmResultRoot.Find<UnityEngine.UI.Text>(string.Format("Text_OptionValue_{0}", (i + 1).ToString("00")));
                }
                // Group_Result/Text_Set
                _txtResultSetOptionName = _tmResultRoot.Find<UnityEngine.UI.Text>("Text_Set");
                // Group_Result/Text_SetValue_00
                _txtResultSetOptionDesc = new UnityEngine.UI.Text[Const.ITEM_SET_OPTION_MAX_COUNT];
                // One set option label per slot up to Const.ITEM_SET_OPTION_MAX_COUNT, with the
                // same naming.
                for (int i = 0; i < _txtResultSetOptionDesc.Length; i++)
                {
                    _txtResultSetOptionDesc[i] = _tmResultRoot.Find<UnityEngine.UI.Text>(string.Format("Text_SetValue_{0}", (i + 1).ToString("00")));
                }
                // Group_Result/Button_Enter
                UnityEngine.UI.Button button = _tmResultRoot.Find<UnityEngine.UI.Button>("Button_Enter");
                button.onClick.AddListener(OnClick_BtnConfirmResult);
                _tmResultRoot.Find<UnityEngine.UI.Text>("Button_Enter/Text").text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12069);
            }
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // Expects the item at args_[1]; the cast or the index throws otherwise.
            _targetItemData = (cItemData)args_[1];

            _targetItemView.Setup(_targetItemData);
            // Turned off again after Setup, so the view stays a plain display for whichever item
            // is shown.
            _targetItemView.DisableButton();
            // The price comes from the contents table for the item's grade; the same number is
            // shown formatted and kept raw in _needPrice.
            ItemContentsInfoData itemContentsInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemContentsInfoData(_targetItemData.Grade);
            _txtPromotionPrice.text = itemContentsInfoData.Promotion_Price.ToStringMoney();
            _needPrice = itemContentsInfoData.Promotion_Price;

            // Both flags are reset, so Hide does nothing extra until a new promotion finishes.
            _isDonePromotion = false;
            _isClickConfirmResult = false;
        }

        /// <summary>
        /// Returns the popup to its confirm state, restoring the buttons ProcessItemPromotion hid
        /// and hiding the result group from the last run.
        /// </summary>
        public override void Show()
        {
            base.Show();
            this.SetSizeDeltaToOne();
            Extension.Show(_btnCancel.gameObject);
            Extension.Show(_btnConfirm.gameObject);
            Extension.Show(_tmConfirmRoot.gameObject);
            Extension.Hide(_tmResultRoot.gameObject);
        }

        public override void Hide()
        {
            // Once the result is shown but not yet confirmed, closing by any other means still
            // runs the result handler, so the panel step back and the item task reset still
            // happen.
            if (_isDonePromotion && !_isClickConfirmResult)
                OnClick_BtnConfirmResult();

            base.Hide();
        }

        /// <summary>
        /// Hides both buttons so no second request or cancel can happen during the coroutine.
        /// </summary>
        public void ProcessItemPromotion(Packet.PKTItemPromotionResult pktRecv_)
        {
            Extension.Hide(_btnCancel.gameObject);
            Extension.Hide(_btnConfirm.gameObject);
            StartCoroutine(PlayItemPromotion(pktRecv_));
        }

        /// <summary>
        /// StartCoroutine runs this method up to its first yield at once, so gold and storage are
        /// updated before RecvPkt_ItemPromotion reports the achievement.
        /// </summary>
        System.Collections.IEnumerator PlayItemPromotion(Packet.PKTItemPromotionResult pktRecv_)
        {
            cItemData newItemData = null;

            // 재화 정보 업데이트.
            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(pktRecv_.Gold);

            // 장비 아이템의 저장소 인덱스 n을 통해 조회한 ListStorage의 n번을 제거.
            MonoSingleton<GameManager, DontDestroyable>.inst.RemoveItemEntity(_targetItemData.StorageSlotId, 0);

            // 저장소에 받은 인벤토리의 SlotId 에 장비를 등록.
            newItemData = MonoSingleton<GameManager, DontDestroyable>.inst.CreateItemEntity(pktRecv_.NewItemData, pktRecv_.NewItemStorageSlotId);

            // Sorted after the old item is removed and the new one is added at the server's slot,
            // and before the result views are filled.
            MonoSingleton<DataManager, DontDestroyable>.inst.SortItemStorageData();

            _resultItemView.Setup(newItemData);
            _txtResultItemName.text = newItemData.ItemTxtInfoData.Item_Name;
            _txtResultStatName.text = newItemData.StatName;
            _txtResultStatValue.text = newItemData.StatCalcValue.ToString();
            _txtResultItemType.text = newItemData.ItemTypeName;
            MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSubOptionView(_resultItemView.ItemData, _txtResultSubOptionDesc);
            MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSetOptionView(_resultItemView.ItemData, _txtResultSetOptionName, _txtResultSetOptionDesc);

            string animName = "Anim_Popup_ItemPromotion_Event_01";
            // The clip plays once; stopping it before Play restarts it from the beginning on
            // reuse.
            _animMaterialItem[animName].wrapMode = UnityEngine.WrapMode.Once;
            _animMaterialItem.Stop(animName);
            _animMaterialItem.Play(animName);
            _sfxProcessPlay = _animMaterialItem.GetComponent<PlaySound>().SimpleSound;
            _sfxProcessPlay.PlaySound();
            // Waits for the event clip's length before swapping to the result group.
            yield return new UnityEngine.WaitForSeconds(_animMaterialItem[animName].length);


            Extension.Hide(_tmConfirmRoot);
            Extension.Show(_tmResultRoot);
            _sfxResultPlay = _tmResultRoot.GetComponent<PlaySound>().SimpleSound;
            _sfxResultPlay.PlaySound();
            // Waits for the length of the result open clip plus 0.25 s before the run counts as
            // done.
            yield return new UnityEngine.WaitForSeconds(_tmResultRoot.animation["Anim_Popup_ItemPromotion_Result_Open_01"].length + 0.25f);

            // Re-enables the back button that OnClick_BtnConfirmStart disabled, then marks the run
            // finished so Hide will auto-confirm.
            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
            _isDonePromotion = true;
        }

        public void OnClick_BtnCancel()
        {
            // Closes without sending; Hide does nothing extra because no promotion has finished.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
        }

        public void OnClick_BtnConfirmStart()
        {
            // The back button stays off until a failed reply or the end of the coroutine turns it
            // back on.
            MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

            // Returns while a packet is in flight and the back button is off, so a repeated tap
            // doesn't send a second request.
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket && (MonoSingleton<UIManager, DontDestroyable>.inst.IsEnableBackButton == false))
                return;

            // @Promotion_Price 재화 체크 실패시 현재 팝업 닫기.
            if (MonoSingleton<UIManager, DontDestroyable>.inst.CheckMoney(eMoneyType.Gold, _needPrice, MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup) == false)
                return;

            // Sent only after the gold check passes for _needPrice.
            SendPkt_ItemPromotion();
        }

        private void OnClick_BtnConfirmResult()
        {
            // The flag is set before closing, so that if ClosePopup reaches Hide, Hide's check
            // fails and this handler doesn't run twice.
            _isClickConfirmResult = true;
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.ResetItemTask();
        }

        /// <summary>
        /// Sends the account credentials and only the target's slot, since no material is involved;
        /// the reply goes to RecvPkt_ItemPromotion.
        /// </summary>
        void SendPkt_ItemPromotion()
        {
            var pakcet = new Packet.PKTItemPromotion();
            pakcet.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pakcet.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            pakcet.ItemStorageSlotId = _targetItemData.StorageSlotId;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pakcet, RecvPkt_ItemPromotion);
        }

        void RecvPkt_ItemPromotion(Packet.Base.IPacket pkt_)
        {
            Packet.PKTItemPromotionResult recv = (Packet.PKTItemPromotionResult)pkt_;

            switch (recv.ResultCode)
            {
                case Packet.PKTItemPromotionResult.eResultCode.SUCCEED:
                    // Mission data is set before ProcessItemPromotion here. The achievement and
                    // the chat link follow after the coroutine's storage updates have run.
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(recv.MissionDataList);
                    ProcessItemPromotion(recv);							// 전직 처리.
                    MonoSingleton<NativeManager, DontDestroyable>.inst.SuccessAchievement(NativeManager.AchievementID.Item_Promotion);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetLinkMsg(eChatSystemMsg.Item_Promotion, eChatInfo.Item, recv.NewItemData.ItemIndex);
                    break;

                default:
                    // Any other code shows the popup for that code and re-enables the back button;
                    // the buttons stay visible for another try.
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<Packet.PKTItemPromotionResult.eResultCode>(recv, recv.ResultCode);
                    MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
                    break;
            }
        }
    }
}
