/*
 * Runs the item evolution popup. A confirm view shows the item to evolve, the material it needs
 * with held and required counts, and the gold price, all read from the evolution table for the
 * item's index; a result view shows the new item. Init must run before Show, and the start button
 * checks the material count, disables the back button and sends the evolution request. On success
 * the reply drives a coroutine that updates gold and storage, fills both views, plays the event
 * animation and then switches to the result view. Two flags let Hide finish the flow through the
 * result handler when the popup closes after the animation but before the result button is
 * pressed.
 */
using System.Collections.Generic;

namespace DORTATIA
{
    public class UIPopup_ItemEvolution : UIControl
    {
        private UnityEngine.Transform _tmConfirmRoot;
        private UnityEngine.UI.Text _txtProcessing;
        private UnityEngine.UI.Text _txtTargetReinforce;
        private UnityEngine.UI.Text _txtTargetStatName;
        private UnityEngine.UI.Text _txtTargetStatValue;
        /// <summary>
        /// This field and the next reuse the labels under Group_After; Init fills them with the
        /// material's held count and the count the table requires.
        /// </summary>
        private UnityEngine.UI.Text _txtMaterialCurCount;
        private UnityEngine.UI.Text _txtMaterialNeedCount;
        private UnityEngine.UI.Text _txtConsumePrice;

        private UnityEngine.UI.Button _btnClose;//닫기
        private UnityEngine.UI.Button _btnStart;//진화

        private UnityEngine.Animation _animEvolution;
        private WM_SimpleSound _sfxProcessPlay;
        private WM_SimpleSound _sfxResultPlay;

        /// <summary>
        /// The item being evolved, taken from Init's second argument; its slot is sent as the
        /// source, and the slot is emptied in storage after success.
        /// </summary>
        private cItemData _targetItemData;
        private UIEntry_ItemEntity _targetItemView;

        /// <summary>
        /// Holds either a material stack found in storage or, when none is held, a placeholder
        /// built from the item table with Count 0; its Count is compared with the required count
        /// before sending.
        /// </summary>
        private cItemData _materialItemData;
        private UIEntry_ItemEntity _materialItemView;

        private UIEntry_ItemEntity _newItemView;
        private UnityEngine.UI.Text _txtNewReinforce;
        private UnityEngine.UI.Text _txtNewStatName;
        private UnityEngine.UI.Text _txtNewStatValue;

        private UnityEngine.Transform _tmResultRoot;
        private UIEntry_ItemEntity _resultItemView;
        private UnityEngine.UI.Text _txtResultItemName;
        private UnityEngine.UI.Text _txtResultStatName;
        private UnityEngine.UI.Text _txtResultStatValue;
        private UnityEngine.UI.Text _txtResultItemType;
        private UnityEngine.UI.Text[] _txtResultSubOptionDesc;
        private UnityEngine.UI.Text _txtResultSetOptionName;
        private UnityEngine.UI.Text[] _txtResultSetOptionDesc;

        /// <summary>
        /// Set only at the end of PlayItemEvolution; together with _isClickConfirmResult it tells
        /// Hide whether the result was shown but never confirmed.
        /// </summary>
        private bool _isDoneEvolution = false;
        private bool _isClickConfirmResult = false;


        protected override void Awake()
        {
            base.Awake();

            #region 확인
            // UIPopup_ItemEvolution - Group_Confirm
            _tmConfirmRoot = Find("Group_Confirm");
            Extension.Show(_tmConfirmRoot.gameObject);
            // Group_Confirm/Text_Processing
            _txtProcessing = _tmConfirmRoot.Find<UnityEngine.UI.Text>("Text_Processing");
            // Group_Confirm/Group_Before/Text_ReinforceValue
            _txtTargetReinforce = _tmConfirmRoot.Find<UnityEngine.UI.Text>("Group_Before/Text_ReinforceValue");
            // Group_Confirm/Group_Before/Text_Defense
            _txtTargetStatName = _tmConfirmRoot.Find<UnityEngine.UI.Text>("Group_Before/Text_Defense");
            //Group_Confirm/Group_Before/Text_DefenseValue
            _txtTargetStatValue = _tmConfirmRoot.Find<UnityEngine.UI.Text>("Group_Before/Text_DefenseValue");
            // Group_Confirm/Group_After/Text_ReinforceValue
            _txtMaterialCurCount = _tmConfirmRoot.Find<UnityEngine.UI.Text>("Group_After/Text_ReinforceValue");
            // Group_Confirm/Group_After/Text_DefenseValue
            _txtMaterialNeedCount = _tmConfirmRoot.Find<UnityEngine.UI.Text>("Group_After/Text_DefenseValue");
            // Group_Confirm/Text_GoldValue
            _txtConsumePrice = _tmConfirmRoot.Find<UnityEngine.UI.Text>("Text_GoldValue");

            // Group_Confirm/Button_Close(닫기)
            _btnClose = _tmConfirmRoot.Find<UnityEngine.UI.Button>("Button_Close");
            _btnClose.AddEvent(this.OnClick_BtnClose);
            // Group_Confirm/Button_Enter(진화)
            _btnStart = _tmConfirmRoot.Find<UnityEngine.UI.Button>("Button_Enter");
            _btnStart.AddEvent(this.OnClick_BtnConfirmStart);

            // The confirm root's Animation component holds the event clip that PlayItemEvolution
            // plays.
            _animEvolution = _tmConfirmRoot.animation;

            _targetItemData = null;
            _targetItemView = _tmConfirmRoot.Find<UIEntry_ItemEntity>("Mask_Left/Item_TargetSkill");
            _materialItemData = null;
            _materialItemView = _tmConfirmRoot.Find<UIEntry_ItemEntity>("Mask_Right/Item_SourceSkill");
            _newItemView = _tmConfirmRoot.Find<UIEntry_ItemEntity>("Item_ResultSkill");
            _txtNewReinforce = _tmConfirmRoot.Find<UnityEngine.UI.Text>("Group_Result/Text_ReinforceValue");
            _txtNewStatName = _tmConfirmRoot.Find<UnityEngine.UI.Text>("Group_Result/Text_Defense");
            _txtNewStatValue = _tmConfirmRoot.Find<UnityEngine.UI.Text>("Group_Result/Text_DefenseValue");
            #endregion
            #region 결과
            // Group_Result
            _tmResultRoot = Find("Group_Result");
            Extension.Show(_tmResultRoot.gameObject);
            // Prepares the result root's PlaySound, whose SimpleSound is played when the result
            // group opens.
            _tmResultRoot.GetComponent<PlaySound>().InitSound();

            // Group_Result/UI_Entry_ItemEntity
            _resultItemView = _tmResultRoot.Find<UIEntry_ItemEntity>("UI_Entry_ItemEntity");
            // Group_Result/Text_Title
            _txtResultItemName = _tmResultRoot.Find<UnityEngine.UI.Text>("Text_Title");
            // Group_Result/Text_StatName
            _txtResultStatName = _tmResultRoot.Find<UnityEngine.UI.Text>("Text_StatName");
            // Group_Result/Text_StatValue
            _txtResultStatValue = _tmResultRoot.Find<UnityEngine.UI.Text>("Text_StatValue");
            // Group_Result/Text_ItemTypeValue
            _txtResultItemType = _tmResultRoot.Find<UnityEngine.UI.Text>("Text_ItemTypeValue");
            // Group_Result/Text_OptionValue_00
            _txtResultSubOptionDesc = new UnityEngine.UI.Text[2];
            // The two sub option labels are Text_OptionValue_01 and Text_OptionValue_02: each
            // index is shifted by one and padded to two digits.
            for (int i = 0; i < _txtResultSubOptionDesc.Length; i++)
            {
                _txtResultSubOptionDesc[i] = _tmResultRoot.Find<UnityEngine.UI.Text>(string.Format("Text_OptionValue_{0}", (i + 1).ToString("00")));
            }
            // Group_Result/Text_Set
            _txtResultSetOptionName = _tmResultRoot.Find<UnityEngine.UI.Text>("Text_Set");
            // Group_Result/Text_SetValue_00
            _txtResultSetOptionDesc = new UnityEngine.UI.Text[Const.ITEM_SET_OPTION_MAX_COUNT];
            // One set option label per slot up to Const.ITEM_SET_OPTION_MAX_COUNT, with the same
            // naming; for example, index 0 becomes Text_SetValue_01.
            for (int i = 0; i < _txtResultSetOptionDesc.Length; i++)
            {
                _txtResultSetOptionDesc[i] = _tmResultRoot.Find<UnityEngine.UI.Text>(string.Format("Text_SetValue_{0}", (i + 1).ToString("00")));
            }
            // Group_Result/Button_Enter
            _tmResultRoot.Find<UnityEngine.UI.Button>("Button_Enter").AddEvent(this.OnClick_BtnConfirmResult);
            #endregion
        }

        /// <summary>
        /// Expects the item to evolve at args_[1]. The cast throws if that slot holds another type,
        /// and the index fails if fewer than two arguments are passed.
        /// </summary>
        public override void Init(params object[] args_)
        {
            base.Init(args_);
            _targetItemData = (cItemData)args_[1];

            // equipment_item_evolution_info 테이블에서 진화에 필요한 재료 정보 가져오기
            ItemEvolutionInfoData itemEvolutionInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemEvolutionInfoData(_targetItemData.ItemIndex);
            // With no evolution entry for the item, message 20638 is shown and the method returns,
            // so none of the views, texts or flags below are set.
            if (itemEvolutionInfoData == null)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20638));
                return;
            }
            // 플레이어의 저장된 아이템 중, itemEvolutionInfoData.Material_Item_Index에 해당하는 재료 아이템 찾기.
            cItemData materialData = null;
            List<cItemData> itemList = MonoSingleton<DataManager, DontDestroyable>.inst.ListItemStorageData;
            // Scans every storage entry and skips non-materials. Each match on the table's
            // material index replaces the previous one, and the scan stops at the first match that
            // holds enough. Example: needing 5 with stacks of 3 then 7 stops on the 7; stacks of 3
            // then 2 end on the 2, the last match.
            for (int i = 0; i < itemList.Count; i++)
            {
                var item = itemList[i];
                if (item.IsItemType_Material == false)
                    continue;

                if (item.ItemIndex == itemEvolutionInfoData.Material_Item_Index)
                {
                    materialData = item;
                    if (materialData.Count >= itemEvolutionInfoData.Material_Count)
                        break;
                }
            }

            // 인벤토리 Material 아이템의 현재 개수와, 요구하는 개수를 체크.
            if (materialData == null)
            {
                // When no stack is held, a placeholder built from the table item with Count 0 lets
                // the views still show the material. The start button then reports the shortage
                // whenever more than 0 are required.
                ItemInfoData itemInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemInfoData(itemEvolutionInfoData.Material_Item_Index);
                _materialItemData = new cItemData();
                _materialItemData.Apply(itemInfoData);
                _materialItemData.Count = 0;
            }
            else
            {
                _materialItemData = materialData;
            }

            // 아이템 수정 대상의 진화를 위한 필요 정보. 수량이 부족해도 필요 개수가 표시.
            _targetItemView.Setup(_targetItemData);
            _materialItemView.Setup(_materialItemData);

            // 재료 아이템 필요 개수 문구 출력.
            System.Text.StringBuilder material_item_info_string_builder = new System.Text.StringBuilder();
            material_item_info_string_builder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20602)); //"재료 아이템"
            material_item_info_string_builder.Append(" (");
            material_item_info_string_builder.Append(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20604)); //"필요 개수 : "
            material_item_info_string_builder.Append(itemEvolutionInfoData.Material_Count.ToString());
            material_item_info_string_builder.Append(")");
            _txtProcessing.text = material_item_info_string_builder.ToString();

            // 아이템 진화 가격 정보.
            _txtConsumePrice.text = itemEvolutionInfoData.Evolution_Price.ToStringMoney();

            // 진화 대상 아이템 정보.
            _txtTargetReinforce.text = "+" + _targetItemData.ReinforcementLevel;
            _txtTargetStatName.text = _targetItemData.StatName;
            _txtTargetStatValue.text = _targetItemData.StatCalcValue.ToString();

            // 재료 아이템
            _txtMaterialCurCount.text = _materialItemData.Count.ToString();
            _txtMaterialNeedCount.text = itemEvolutionInfoData.Material_Count.ToString();

            // Both flags are reset, so Hide does nothing extra for this run until a new evolution
            // finishes.
            _isDoneEvolution = false;
            _isClickConfirmResult = false;
        }

        /// <summary>
        /// Returns the popup to its confirm state. It restores the buttons ProcessItemEvolution
        /// hid, shows the confirm group and hides the result group that the last run opened.
        /// </summary>
        public override void Show()
        {
            base.Show();
            this.SetSizeDeltaToOne();
            Extension.Show(_btnClose.gameObject);
            Extension.Show(_btnStart.gameObject);
            Extension.Show(_tmConfirmRoot.gameObject);
            Extension.Hide(_tmResultRoot.gameObject);
            Extension.Show(_targetItemView.ParentTM.gameObject);
            Extension.Show(_materialItemView.ParentTM.gameObject);
        }

        public override void Hide()
        {
            // Once the result is shown but before its button is pressed, closing by any other
            // means still runs the result handler, so the panel step back and the item task reset
            // still happen.
            if (_isDoneEvolution && !_isClickConfirmResult)
                OnClick_BtnConfirmResult();

            base.Hide();
        }

        /// <summary>
        /// Replaces the material line with message 20603 and hides both buttons, so the popup can't
        /// be closed or started again while the coroutine plays.
        /// </summary>
        private void ProcessItemEvolution(Packet.PKTItemEvolutionResult pktRecv_)
        {
            _txtProcessing.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20603);
            Extension.Hide(_btnClose.gameObject);
            Extension.Hide(_btnStart.gameObject);
            StartCoroutine(PlayItemEvolution(pktRecv_));
        }

        /// <summary>
        /// StartCoroutine runs this method up to its first yield at once, so the gold and storage
        /// updates happen before the caller continues. The views are filled before the animation
        /// starts, so they are ready when the result group appears.
        /// </summary>
        private System.Collections.IEnumerator PlayItemEvolution(Packet.PKTItemEvolutionResult pktRecv_)
        {
            cItemData newItemData = null;

            // 재화 정보 업데이트.
            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(pktRecv_.Gold);
            // 합성 재료 arg_의 차감된 개수의 업데이트.
            MonoSingleton<GameManager, DontDestroyable>.inst.RemoveItemEntity(_targetItemData.StorageSlotId, 0);
            // Sets the material count left that the server reports; none left removes the material.
            MonoSingleton<GameManager, DontDestroyable>.inst.RemoveItemEntity(_materialItemData.StorageSlotId, pktRecv_.Count);
            // 합성 아이템을 저장소에 넣어준다.
            newItemData = MonoSingleton<GameManager, DontDestroyable>.inst.CreateItemEntity(pktRecv_.NewItemData, pktRecv_.NewItemStorageSlotId);

            _newItemView.Setup(newItemData);
            _txtNewReinforce.text = newItemData.ReinforcementLevel.ToString();
            _txtNewStatName.text = newItemData.StatName;
            _txtNewStatValue.text = newItemData.StatCalcValue.ToString();

            _txtTargetStatName.text = _targetItemData.StatName;
            _txtTargetStatValue.text = _targetItemData.StatCalcValue.ToString();

            _resultItemView.Setup(newItemData);
            _txtResultItemName.text = newItemData.ItemTxtInfoData.Item_Name;
            _txtResultStatName.text = newItemData.StatName;
            _txtResultStatValue.text = newItemData.StatCalcValue.ToString();
            _txtResultItemType.text = newItemData.ItemTypeName;
            MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSubOptionView(newItemData, _txtResultSubOptionDesc);
            MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSetOptionView(newItemData, _txtResultSetOptionName, _txtResultSetOptionDesc);
            // Storage is sorted after both removals and the insert, so lists built from it show
            // the new order.
            MonoSingleton<DataManager, DontDestroyable>.inst.SortItemStorageData();

            string animName = "Anim_Popup_ItemEvolution_Event_01";
            // The clip plays once; stopping it before Play restarts it from the beginning when the
            // popup is reused.
            _animEvolution[animName].wrapMode = UnityEngine.WrapMode.Once;
            _animEvolution.Stop(animName);
            _animEvolution.Play(animName);
            _sfxProcessPlay = _animEvolution.GetComponent<PlaySound>().SimpleSound;
            _sfxProcessPlay.PlaySound();
            // Waits for the event clip's length before swapping to the result group.
            yield return new UnityEngine.WaitForSeconds(_animEvolution[animName].length);

            Extension.Hide(_tmConfirmRoot);
            Extension.Show(_tmResultRoot);
            _sfxResultPlay = _tmResultRoot.GetComponent<PlaySound>().SimpleSound;
            _sfxResultPlay.PlaySound();
            // Waits for the length of the result open clip plus 0.25 s before the run counts as
            // done.
            yield return new UnityEngine.WaitForSeconds(_tmResultRoot.animation["Anim_Popup_ItemEvolution_Result_Open_01"].length + 0.25f);

            // Re-enables the back button that OnClick_BtnConfirmStart disabled, then marks the run
            // finished so Hide will auto-confirm.
            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
            _isDoneEvolution = true;
        }

        public void OnClick_BtnClose()
        {
            // Closes without sending anything; Hide does nothing extra here because no evolution
            // has finished.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
        }

        public void OnClick_BtnConfirmStart()
        {
            // The back button is turned off first and stays off until a failed reply, a shortage
            // popup or the end of the animation turns it back on.
            MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

            // Returns without sending while a packet is in flight and the back button is off, so a
            // repeated tap doesn't send a second request.
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket && (MonoSingleton<UIManager, DontDestroyable>.inst.IsEnableBackButton == false))
                return;

            // @equipment_item_evolution_info 테이블에서 진화에 필요한 재료 정보 가져오기
            ItemEvolutionInfoData itemEvolutionInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetItemEvolutionInfoData(_targetItemData.ItemIndex);

            // 인벤토리 Material 아이템의 현재 개수와, 요구하는 개수를 체크.
            if (_materialItemData.Count < itemEvolutionInfoData.Material_Count)
            {
                // Example: holding 2 of a required 3 shows this popup with 3 and re-enables the
                // back button. The Count 0 placeholder lands here whenever any count is required.
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(string.Format("진화 재료 개수가 모자랍니다. (필요 개수: {0})", itemEvolutionInfoData.Material_Count));
                MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
                return;
            }

            // The material view is passed, so the packet takes the material's slot from the item
            // data that view holds.
            SendPkt_ItemEvolution(_materialItemView);
        }

        public void OnClick_BtnConfirmResult()
        {
            // The flag is set before closing, so that if ClosePopup reaches Hide, Hide's check
            // fails and this handler doesn't run twice.
            _isClickConfirmResult = true;
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.ResetItemTask();
        }

        /// <summary>
        /// Sends the account credentials, the source item's slot and the material's slot; the reply
        /// is routed to RecvPkt_ItemEvolution.
        /// </summary>
        public void SendPkt_ItemEvolution(UIEntry_ItemEntity materialItemEntry_)
        {
            var pakcet = new Packet.PKTItemEvolution();
            pakcet.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pakcet.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            pakcet.SourceItemStorageSlotId = _targetItemData.StorageSlotId;
            pakcet.MaterialItemStorageSlotId = materialItemEntry_.ItemData.StorageSlotId;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pakcet, RecvPkt_ItemEvolution);
        }

        void RecvPkt_ItemEvolution(Packet.Base.IPacket pkt_)
        {
            Packet.PKTItemEvolutionResult recv = (Packet.PKTItemEvolutionResult)pkt_;

            switch (recv.ResultCode)
            {
                case Packet.PKTItemEvolutionResult.eResultCode.SUCCEED:
                    ProcessItemEvolution(recv);								// 장비 아이템 재료와 진화 대상 아이템을 보내면 진화한다.
                    // Mission data and the chat link are set after ProcessItemEvolution has
                    // already run the storage updates that come before the coroutine's first
                    // yield.
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(recv.MissionDataList);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetLinkMsg(eChatSystemMsg.Item_Evolution, eChatInfo.Item, recv.NewItemData.ItemIndex);
                    break;

                default:
                    // Any other code shows the popup for that code and re-enables the back button;
                    // the confirm buttons stay visible, so the player can try again or close.
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<Packet.PKTItemEvolutionResult.eResultCode>(recv, recv.ResultCode);
                    MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
                    break;
            }
        }
    }
}
