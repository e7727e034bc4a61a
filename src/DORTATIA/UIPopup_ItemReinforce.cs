/*
 * Drives the item reinforce popup. Init takes a popup type, the target item and the material
 * storage-slot ids, fills the material slots, and previews the expected reinforce level, progress
 * and gold cost. The confirm button hands the slot views to the upgrade panel, which sends the
 * request. When the result packet arrives, ProcessItemReinforce hides the buttons and starts a
 * coroutine that applies the new gold, level and experience, removes the consumed materials, plays
 * the material animation with staggered sounds and then opens the result group. _isDoneReinforce
 * and _isClickConfirmResult let the post-result navigation still run if the popup is hidden before
 * the result button is tapped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Packet;
using Packet.Base;

namespace DORTATIA
{
    /// <summary>
    /// Popup I tem reinforce.
    /// </summary>
    public class UIPopup_ItemReinforce : UIControl
    {
        private Transform _tmConfirmRoot = null;
        private Text _txtProcessing = null;
        private Text _txtBeforeReinforce = null;
        private Text _txtBeforeStatName = null;
        private Text _txtBeforeStatValue = null;
        private Text _txtAfterReinforce = null;
        private Text _txtAfterStatName = null;
        private Text _txtAfterStatValue = null;
        private Text _txtConsumePrice = null;

        private eItemConfirmPopup _curPopupType;
        /// <summary>
        /// The item being reinforced; its grade selects the table rows for the preview, and its
        /// level and experience form the starting point of the expected-level calculation.
        /// </summary>
        private cItemData _targetItemData = null;
        private UIEntry_ItemEntity _targetItemView = null;
        /// <summary>
        /// Parallel to the six slot views found in Awake; entry i holds the item for the i-th
        /// storage id given to Init.
        /// </summary>
        private cItemData[] _arrMtrlItemData = null;
        private UIEntry_ItemSlot[] _arrMtrlEntryItemSlot = null;

        private Text _txtReinforceExpectedLevel = null;
        private Text _txtReinforceExp = null;
        private Slider _sldReinforceExp = null;
        /// <summary>
        /// Expected reinforce level computed by UpdateReinforceExp, clamped to at most 5;
        /// UpdateReinforceInfo uses it for the after-stat preview.
        /// </summary>
        private int _calcReinforce = 0;

        private int[] _arrSuccessPrice = null;
        private List<int> _listStorageId = null;

        private float _beforeStat = 0;

        private Button _btnCancel = null;
        private Button _btnConfirm = null;
        private Animation _animMaterialItem = null;

        private WM_SimpleSound _sfxProcessPlay = null;
        private WM_SimpleSound _sfxProcessEntity = null;

        private Transform _tmResultRoot = null;
        private UIEntry_ItemEntity _resultItemView = null;
        private Text _txtResultConsumePrice = null;
        private Text _txtResultReinforce = null;
        private Text _txtResultStatName = null;
        private Text _txtResultStatValue = null;

        private WM_SimpleSound _sfxResultPlay = null;

        /// <summary>
        /// Set only after the result animation has finished; until then Hide does not run the
        /// result confirmation.
        /// </summary>
        private bool _isDoneReinforce = false;
        /// <summary>
        /// Set when the result confirmation starts, so Hide does not run it a second time.
        /// </summary>
        private bool _isClickConfirmResult = false;


        protected override void Awake()
        {
            base.Awake();

            // 확인.
            _tmConfirmRoot = Find("Group_Confirm");
            _tmConfirmRoot.gameObject.Show();

            Text curTxt = null;

            // 패널 이름.
            curTxt = _tmConfirmRoot.Find("Text_PanelName").GetComponent<Text>();
            curTxt.text = TableManager.inst.GetTxtMessage(20131);

            // 강화 프로세싱 텍스트.
            _txtProcessing = _tmConfirmRoot.Find("Text_Reinforce").GetComponent<Text>();

            // 강화 전.
            _txtBeforeReinforce = _tmConfirmRoot.Find("Group_Before/Text_ReinforceValue").GetComponent<Text>();
            _txtBeforeStatName = _tmConfirmRoot.Find("Group_Before/Text_Attack").GetComponent<Text>();
            _txtBeforeStatValue = _tmConfirmRoot.Find("Group_Before/Text_AttackValue").GetComponent<Text>();

            // 강화 후.
            _txtAfterReinforce = _tmConfirmRoot.Find("Group_After/Text_ReinforceValue").GetComponent<Text>();
            _txtAfterStatName = _tmConfirmRoot.Find("Group_After/Text_Attack").GetComponent<Text>();
            _txtAfterStatValue = _tmConfirmRoot.Find("Group_After/Text_AttackValue").GetComponent<Text>();

            // 소모된 골드.
            _txtConsumePrice = _tmConfirmRoot.Find("Text_GoldValue").GetComponent<Text>();
            _txtConsumePrice.text = "0";

            // 강화 대상 아이템.
            _targetItemView = _tmConfirmRoot.Find("Item_TargetSkill").GetComponent<UIEntry_ItemEntity>();
            _targetItemView.DisableButton();
            _targetItemData = null;

            // Both arrays match the six slot objects, and Init indexes them by material position,
            // so at most six materials can be shown.
            _arrMtrlItemData = new cItemData[6];
            _arrMtrlEntryItemSlot = new UIEntry_ItemSlot[6];
            for (int i = 0; i < _arrMtrlEntryItemSlot.Length; ++i)
            {
                // (i + 1) formatted with "00" gives the suffixes 01 to 06, which must match the
                // slot object names under the confirm group.
                _arrMtrlEntryItemSlot[i] = _tmConfirmRoot.Find("Item_SourceSkill_" + (i + 1).ToString("00")).GetComponent<UIEntry_ItemSlot>();
                _arrMtrlEntryItemSlot[i].GetComponent<PlaySound>().InitSound();
                _arrMtrlEntryItemSlot[i].DisableButton();
                _arrMtrlItemData[i] = null;
            }

            _txtReinforceExpectedLevel = _tmConfirmRoot.Find("Text_ExpectedLevelValue").GetComponent<Text>();
            _txtReinforceExp = _tmConfirmRoot.Find("Text_PersentValue").GetComponent<Text>();
            _sldReinforceExp = _tmConfirmRoot.Find("Slider_Progress").GetComponent<Slider>();

            _arrSuccessPrice = new int[6];

            // 하단 버튼.
            _btnCancel = _tmConfirmRoot.Find("Button_Close").GetComponent<Button>();
            _btnCancel.onClick.AddListener(OnClick_BtnCancel);

            _btnConfirm = _tmConfirmRoot.Find("Button_Enter").GetComponent<Button>();
            _btnConfirm.onClick.AddListener(OnClick_BtnConfirmStart);
            _btnConfirm.transform.Find("Text").GetComponent<Text>().text = TableManager.inst.GetTxtMessage(12070);

            // The confirm group's Animation holds the material effect clip that PlayItemReinforce
            // plays.
            _animMaterialItem = _tmConfirmRoot.animation;

            // 결과.
            _tmResultRoot = Find("Group_Result");
            _tmResultRoot.gameObject.Show();
            _tmResultRoot.GetComponent<PlaySound>().InitSound();

            _tmResultRoot.Find("Text_PanelName").GetComponent<Text>().text = TableManager.inst.GetTxtMessage(20600);

            // 강화 대상 아이템.
            _resultItemView = _tmResultRoot.Find("Item_Target").GetComponent<UIEntry_ItemEntity>();

            // 소모된 골드.
            _txtResultConsumePrice = _tmResultRoot.Find("Text_GoldValue").GetComponent<Text>();
            _txtResultConsumePrice.text = "0";

            _txtResultReinforce = _tmResultRoot.Find("Group_After/Text_ReinforceValue").GetComponent<Text>();
            _txtResultStatName = _tmResultRoot.Find("Group_After/Text_Attack").GetComponent<Text>();
            _txtResultStatValue = _tmResultRoot.Find("Group_After/Text_AttackValue").GetComponent<Text>();

            // 하단 버튼.
            Button resultCloseBtn = _tmResultRoot.Find("Button_Enter").GetComponent<Button>();
            resultCloseBtn.onClick.AddListener(OnClick_BtnConfirmResult);
            resultCloseBtn.transform.Find("Text").GetComponent<Text>().text = TableManager.inst.GetTxtMessage(12069);
        }


        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // Arguments are read by position: popup type, target item, then the list of material
            // storage-slot ids; each cast throws if the caller passes a different type.
            _curPopupType = (eItemConfirmPopup)args_[0];
            _targetItemData = (cItemData)args_[1];
            _listStorageId = (List<int>)args_[2];

            // Every slot is hidden first, so slots used by a longer earlier material list stay
            // hidden; only the first Count slots are shown again below.
            for (int i = 0; i < _arrMtrlEntryItemSlot.Length; ++i)
            {
                _arrMtrlEntryItemSlot[i].Hide();
            }

            // 강화 대상 아이템.
            _targetItemView.Setup(_targetItemData);
            _targetItemView.DisableButton();

            for (int i = 0; i < _listStorageId.Count; ++i)
            {
                // Material data is looked up on the upgrade panel by storage-slot id, and slot i
                // receives the i-th id.
                cItemData itemSlotData = UIManager.inst.CanvasLobby.PanelItemUpgrade.FindItemEntityData(_listStorageId[i]);

                _arrMtrlItemData[i] = itemSlotData;
                _arrMtrlEntryItemSlot[i].Setup(itemSlotData);
                _arrMtrlEntryItemSlot[i].Show();
            }

            for (int i = _listStorageId.Count; i < _arrSuccessPrice.Length; ++i)
            {
                _arrSuccessPrice[i] = 0;
            }

            _txtProcessing.text = TableManager.inst.GetTxtMessage(20135);

            // Order matters: UpdateReinforceExp sets _calcReinforce and the expected-level label,
            // and UpdateReinforceInfo then reads both.
            UpdateReinforceExp();
            UpdateReinforcePrice();
            UpdateReinforceInfo();

            // The flags are reset so that a reused popup starts with no pending result
            // confirmation.
            _isDoneReinforce = false;
            _isClickConfirmResult = false;
        }


        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();

            // The result group is hidden and both buttons are shown again, because an earlier run
            // hides the buttons in ProcessItemReinforce and shows the result group in the
            // coroutine.
            _tmConfirmRoot.gameObject.Show();
            _tmResultRoot.gameObject.Hide();

            // 하단 버튼.
            _btnCancel.gameObject.Show();
            _btnConfirm.gameObject.Show();
        }


        public override void Hide()
        {
            // If the reinforce finished but the result button was never tapped, its handler runs
            // here, so the panel navigation and the item refresh still happen.
            if (_isDoneReinforce && !_isClickConfirmResult)
                OnClick_BtnConfirmResult();

            base.Hide();
        }


        public void ProcessItemReinforce(PKTItemReinforceResult pktRecv_)
        {
            _txtProcessing.text = TableManager.inst.GetTxtMessage(20598);

            // 프로세싱 중에는 버튼 입력을 제거.
            _btnCancel.gameObject.Hide();
            // With both buttons hidden, the player cannot cancel or resend while the result
            // animation plays; Show brings the buttons back.
            _btnConfirm.gameObject.Hide();

            StartCoroutine(PlayItemReinforce(pktRecv_));
        }


        private IEnumerator PlayProcessSound()
        {
            // The confirm group's sound plays first. After 0.24 s, each material slot's sound
            // follows at 0.058 s intervals, so with three materials they start at about 0.298,
            // 0.356 and 0.414 s.
            _sfxProcessPlay = _tmConfirmRoot.GetComponent<PlaySound>().SimpleSound;
            _sfxProcessPlay.PlaySound(string.Empty);
            yield return new WaitForSeconds(0.24f);

            for (int i = 0; i < _listStorageId.Count; i++)
            {
                yield return new WaitForSeconds(0.058f);
                _sfxProcessEntity = _arrMtrlEntryItemSlot[i].GetComponent<PlaySound>().SimpleSound;
                _sfxProcessEntity.PlaySound(string.Empty);
            }
        }

        /// <summary>
        /// 강화경험치 갱신.
        /// </summary>
        private void UpdateReinforceExp()
        {
            // The contents row for the target's grade supplies Target_Need_Exp, the experience
            // needed for each reinforce level.
            ItemContentsInfoData curItemContentsData = TableManager.inst.GetItemContentsInfoData(_targetItemData.Grade);

            int totalExp = 0;
            for (int i = 0; i < _listStorageId.Count; ++i)
            {
                cItemData mtrlItemData = _arrMtrlEntryItemSlot[i].ItemData;
                ItemReinforce_EXPData curItemReinforceExpData = TableManager.inst.GetItemReinforce_EXPData(mtrlItemData.Grade);
                // Each material adds its grade row's value at index target grade minus 1, scaled
                // by its Reinforce_Exp_Ratio percent and truncated to an int per material; it
                // reads the slot views that Init set up.
                totalExp += (int)(curItemReinforceExpData.TargetItem_Grade[_targetItemData.Grade - 1] * (mtrlItemData.ItemInfoData.Reinforce_Exp_Ratio / 100f));
            }

            // Total experience counted from level 0: material experience plus current experience
            // plus the experience of the levels already gained. Example: need 100, level 1,
            // current experience 30 and materials worth 50 and 40 give 220, so calcPercent is 2.2,
            // the expected level is +2 and the bar shows 20%.
            float calcTotalExp = totalExp + _targetItemData.ReinforcementExp + (curItemContentsData.Target_Need_Exp * _targetItemData.ReinforcementLevel);
            float calcPercent = calcTotalExp / curItemContentsData.Target_Need_Exp;

            // The integer part is the expected level; the fractional part kept below is the
            // progress toward the next level.
            _calcReinforce = (int)(calcPercent);

            calcPercent = calcPercent - (int)(calcPercent);

            // 강화가 5가 되면 100값으로 표시.
            if (_calcReinforce >= 5)
            {
                // At 5 or above, the level is clamped to 5 and the bar is shown full, so 5.6
                // becomes +5 and 100%.
                _calcReinforce = 5;
                calcPercent = 1;
            }

            _txtReinforceExpectedLevel.text = "+" + _calcReinforce.ToString("N0");
            _txtReinforceExp.text = (calcPercent * 100).ToString("N0") + "%";
            _sldReinforceExp.value = calcPercent;
        }


        /// <summary>
        /// 강화 골드 갱신.
        /// </summary>
        private void UpdateReinforcePrice()
        {
            // The cost is the per-material price for the target item times the number of
            // materials; three materials at 500 give 1500, and no materials give 0.
            int curPrice = DataManager.inst.GetReinforcePrice(_targetItemData);
            int totalReinforcePrice = 0;

            for (int i = 0; i < _listStorageId.Count; ++i)
            {
                totalReinforcePrice += curPrice;
            }

            _txtConsumePrice.text = Extension.ToStringMoney(totalReinforcePrice);
        }


        /// <summary>
        /// 강화전 / 강화후  정보 갱신.
        /// </summary>
        private void UpdateReinforceInfo()
        {
            // 강화전.
            _txtBeforeReinforce.text = "+" + _targetItemData.ReinforcementLevel;
            _txtBeforeStatName.text = _targetItemData.StatName;
            _txtBeforeStatValue.text = _targetItemData.StatCalcValue.ToString();

            // 강화후.
            _txtAfterReinforce.text = _txtReinforceExpectedLevel.text;
            // The after side copies the expected-level label set by UpdateReinforceExp and
            // computes the stat at _calcReinforce, so it shows the client's preview and not a
            // server value.
            _txtAfterStatName.text = _targetItemData.StatName;
            _txtAfterStatValue.text = _targetItemData.CalcItemStatValue(_calcReinforce).ToString();
        }


        private IEnumerator PlayItemReinforce(PKTItemReinforceResult pktRecv_)
        {
            // The result labels copy the preview texts instead of recomputing from the packet, so
            // the result shows the level predicted before sending.
            _txtResultConsumePrice.text = _txtConsumePrice.text;
            _txtResultReinforce.text = _txtAfterReinforce.text;
            _txtResultStatName.text = _txtAfterStatName.text;
            _txtResultStatValue.text = _txtAfterStatValue.text;

            // Gold, reinforce level and experience come from the server packet and replace the
            // local values before the main item panel entry is refreshed.
            GameManager.inst.UpdateGold(pktRecv_.Gold);
            cItemData itemData = _targetItemView.ItemData;
            itemData.ReinforcementLevel = pktRecv_.RainforcementLevel;
            itemData.ReinforcementExp = pktRecv_.RainforcementExp;

            UIManager.inst.CanvasLobby.PanelItemMain.ApplyItemEntry(_targetItemView.ItemData);

            _resultItemView.Setup(_targetItemData);
            _resultItemView.DisableButton();

            // Materials are removed by the storage-slot ids the server lists, not by the ids given
            // to Init.
            for (int i = 0; i < pktRecv_.MaterialItemStorageSlotIdList.Count; ++i)
            {
                GameManager.inst.RemoveItemEntity(pktRecv_.MaterialItemStorageSlotIdList[i], 0);
            }

            // 연출 처리.
            string animName = "Anim_Popup_ItemReinforce_Event_01";
            _animMaterialItem[animName].wrapMode = WrapMode.Once;
            // Stopping before Play restarts the clip from its first frame if an earlier run is
            // still playing; WrapMode.Once makes it play a single time.
            _animMaterialItem.Stop(animName);
            _animMaterialItem.Play(animName);

            // The sounds run in their own coroutine, so they overlap the animation instead of
            // delaying it.
            StartCoroutine(PlayProcessSound());

            // The result group opens only after the full material clip length has passed.
            yield return new WaitForSeconds(_animMaterialItem[animName].length);

            // 연출(결과) 처리
            _tmResultRoot.Show();
            _sfxResultPlay = _tmResultRoot.GetComponent<PlaySound>().SimpleSound;
            _sfxResultPlay.PlaySound(string.Empty);
            // Waits for the result open clip plus 0.25 s before re-enabling the back button and
            // marking the reinforce as done.
            yield return new WaitForSeconds(_tmResultRoot.animation["Anim_Popup_ItemReinforce_Result_Open_01"].length + 0.25f);

            UIManager.inst.EnableBackButton();
            _isDoneReinforce = true;
        }


        #region Event Func
        /// <summary>
        /// 취소버튼 이벤트.
        /// </summary>
        public void OnClick_BtnCancel()
        {
            UIManager.inst.CanvasLobby.ClosePopup();
        }

        /// <summary>
        /// 강화시작 확인 버튼 이벤트.
        /// </summary>
        public void OnClick_BtnConfirmStart()
        {
            // The back button is disabled before the send, and it is enabled again only at the end
            // of PlayItemReinforce.
            UIManager.inst.DisableBackButton();

            // The send is skipped when a packet is already in flight and the back button is
            // disabled.
            if (NetworkManager.inst.IsSendingPacket && !UIManager.inst.IsEnableBackButton)
                return;

            // The upgrade panel builds and sends the request from the material slot views.
            UIManager.inst.CanvasLobby.PanelItemUpgrade.SendPkt_ItemReinforce(_arrMtrlEntryItemSlot);
        }


        /// <summary>
        /// 강화 결과 확인 버튼 이벤트.
        /// </summary>
        private void OnClick_BtnConfirmResult()
        {
            // Set before ClosePopup, so that if closing calls Hide, Hide does not run this handler
            // again.
            _isClickConfirmResult = true;

            UIManager.inst.CanvasLobby.ClosePopup();
            // After closing, the lobby steps back one panel, refreshes the item detail with the
            // reinforce result, resets the item task and reselects the target item.
            UIManager.inst.CanvasLobby.BackwardPanel();
            UIManager.inst.CanvasLobby.PanelItemDetail.UpdateItemDetailView_ResultReinforce();
            UIManager.inst.CanvasLobby.PanelItemMain.ResetItemTask();
            UIManager.inst.CanvasLobby.PanelItemMain.SetupCurSelectItem(_targetItemData);
        }
        #endregion
    }
}
