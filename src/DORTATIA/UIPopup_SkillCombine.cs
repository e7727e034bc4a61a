/*
 * Runs a confirm-then-result popup for four skill operations: synthesis, evolution, transcendence
 * and ultimate reinforcement. Awake finds and wires the confirm, result and re-synthesis groups
 * once, and Load creates the skill card. Init then takes the operation type, the target skill and
 * the material skill, and resets visibility and flags. Show fills in titles, costs and a stat
 * comparison. The confirm button sends a request through PanelSkillUpgrade, and the matching
 * [Recv] Process method hides the buttons and starts a coroutine that updates currency and
 * storage, plays the animation, switches to the result group and sets _isDoneCombine. The result
 * buttons, or Hide after a finished operation, close the popup and step back through the lobby
 * panels.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Packet;
using Packet.Define;

namespace DORTATIA
{
    /// <summary>
    /// 스킬 강화 컨펌 팝업
    /// </summary>
    public class UIPopup_SkillCombine : UIControl
    {
        #region Variables

        /// <summary>
        /// Root of the confirm view. Its Animation component (read in Awake) plays the combine
        /// clip, and it is hidden once that clip ends.
        /// </summary>
        private Transform _tmConfirmRoot;
        private Text _txtTitle;
        private Text _txtProcessing; // '합성 중', '강화 중'
        /// <summary>
        /// 합성 상세 - 대상 정보
        /// </summary>
        private Text _txtTargetDesc;
        /// <summary>
        /// 합성 상세 - 대상 정보의 강화
        /// </summary>
        private Text _txtTargetReinforce;
        /// <summary>
        /// 합성 상세 - 대상 정보의 체력
        /// </summary>
        private Text _txtTargetHealth;
        /// <summary>
        /// 합성 상세 - 대상 정보의 공격력
        /// </summary>
        private Text _txtTargetAttack;
        /// <summary>
        /// 합성 상세 - 대상 정보의 방어력
        /// </summary>
        private Text _txtTargetDefence;
        /// <summary>
        /// 합성 상세 - 재료 정보
        /// </summary>
        private Text _txtMaterialDesc;
        /// <summary>
        /// 합성 상세 - 재료 정보의 강화
        /// </summary>
        private Text _txtMaterialReinforce;
        /// <summary>
        /// 합성 상세 - 재료 정보의 체력
        /// </summary>
        private Text _txtMaterialHealth;
        /// <summary>
        /// 합성 상세 - 재료 정보의 공격력
        /// </summary>
        private Text _txtMaterialAttack;
        /// <summary>
        /// 합성 상세 - 재료 정보의 방어력
        /// </summary>
        private Text _txtMaterialDefence;
        /// <summary>
        /// 소모 가격
        /// </summary>
        private Text _txtConsumePrice;
        /// <summary>
        /// 확인 버튼 텍스트 (강화, 초월)
        /// </summary>
        private Text _txtConfirm;
        /// <summary>
        /// Read from args in Init. It selects the button layout in Init, the texts and prices in
        /// Show, the request sent on confirm, and the panel navigation after the result.
        /// </summary>
        private eSkillConfirmPopup _curPopupType;
        /// <summary>
        /// After synthesis or re-synthesis this is replaced by the newly created skill, so a later
        /// re-synthesis request targets the latest result rather than the removed original.
        /// </summary>
        private cSkillData _curSkillData; // 스킬 강화 대상
        private UIEntry_SkillEntity _curEntrySkillItem; // 스킬 강화 대상
        /// <summary>
        /// Material consumed by the operation: each Play coroutine except re-synthesis removes its
        /// storage slot.
        /// </summary>
        private cSkillData _mtrlSkillData;
        private UIEntry_SkillEntity _mtrlEntrySkillItem; // 재료
        /// <summary>
        /// Preview entry in the confirm group, set up from the reply before the animation starts.
        /// </summary>
        private UIEntry_SkillEntity _resultEntrySkillItem; // 스킬 강화/합성 결과
        private Button _btnCancel; // 강화 취소
        private Button _btnConfirm; // 강화 하기
        /// <summary>
        /// Animation on the confirm root. Every operation except re-synthesis plays the clip named
        /// by _animName on it.
        /// </summary>
        private Animation _animMaterialItem;
        /// <summary>
        /// Set in Init to a single clip name, shared by all four popup types.
        /// </summary>
        private string _animName;
        /// <summary>
        /// Both sound fields are re-read from PlaySound components each time an animation starts,
        /// just before they are played.
        /// </summary>
        private WM_SimpleSound _sfxProcessPlay;
        private WM_SimpleSound _sfxResultPlay;
        // 결과
        private Transform _tmResultRoot;
        private Transform _tmSkillCardRoot;
        /// <summary>
        /// Stays null until Load instantiates it. The Play coroutines call Load and Setup on it, so
        /// Load must have finished before any result is processed.
        /// </summary>
        private UIEntry_SkillCard _entrySkillCard;
        private Button _btnReSynthesis; // 재합성
        private Button _btnConformResult; // 결과 확인하러 가기
        private Button _btnCloseByTouch; // 터치로 닫기
        private Text _txtReSynthesisPrice; // 재합성 금액
        // 재합성 경고
        private Transform _tmReSynthesisRoot;
        private Text _txtReSynthesisPopupPrice; // 재합성 금액
        /// <summary>
        /// Event-discounted re-synthesis cost. It is shown on both the result button and the
        /// warning popup, and is rewritten by Show and, for grade 6 skills, by every MainUpdate.
        /// </summary>
        private int _reSynthesisPrice; // 재합성 가격
        /// <summary>
        /// 합성/강화/초월 완료
        /// </summary>
        private bool _isDoneCombine;
        /// <summary>
        /// 결과 확인 버튼을 눌렀는지.
        /// </summary>
        private bool _isClickConfirmResult;

        #endregion

        #region Override UIControl

        /// <summary>
        /// Resolves every child by path under the three groups and registers button handlers once.
        /// The later Init/Show calls only change text and visibility.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _tmConfirmRoot = Find("Group_Confirm");
            _tmConfirmRoot.Show();

            _txtTitle = _tmConfirmRoot.Find<Text>("Text_PanelName");
            _txtProcessing = _tmConfirmRoot.Find<Text>("Text_Reinforce");
            // 합성 상세
            _txtTargetDesc = _tmConfirmRoot.Find<Text>("Group_Before/Text_Body");
            _txtTargetReinforce = _tmConfirmRoot.Find<Text>("Group_Before/Text_ReinforceValue");
            _txtTargetHealth = _tmConfirmRoot.Find<Text>("Group_Before/Text_LifeValue");
            _txtTargetAttack = _tmConfirmRoot.Find<Text>("Group_Before/Text_AttackValue");
            _txtTargetDefence = _tmConfirmRoot.Find<Text>("Group_Before/Text_DefenseValue");
            _txtMaterialDesc = _tmConfirmRoot.Find<Text>("Group_After/Text_Body");
            _txtMaterialReinforce = _tmConfirmRoot.Find<Text>("Group_After/Text_ReinforceValue");
            _txtMaterialHealth = _tmConfirmRoot.Find<Text>("Group_After/Text_LifeValue");
            _txtMaterialAttack = _tmConfirmRoot.Find<Text>("Group_After/Text_AttackValue");
            _txtMaterialDefence = _tmConfirmRoot.Find<Text>("Group_After/Text_DefenseValue");
            _txtConsumePrice = _tmConfirmRoot.Find<Text>("Text_GoldValue");
            _txtConsumePrice.text = "0";

            // 스킬 강화 정보
            _curEntrySkillItem = _tmConfirmRoot.Find<UIEntry_SkillEntity>("Mask_Left/Item_TargetSkill");
            _curEntrySkillItem.DisableButton();

            // 재료 정보
            _mtrlEntrySkillItem = _tmConfirmRoot.Find<UIEntry_SkillEntity>("Mask_Right/Item_SourceSkill");
            _mtrlEntrySkillItem.DisableButton();

            // 결과 정보
            _resultEntrySkillItem = _tmConfirmRoot.Find<UIEntry_SkillEntity>("Item_ResultSkill");
            _resultEntrySkillItem.DisableButton();

            _btnCancel = _tmConfirmRoot.Find<Button>("Button_Close");
            _btnCancel.AddEvent(OnClick_BtnCancel);

            _btnConfirm = _tmConfirmRoot.Find<Button>("Button_Enter");
            _btnConfirm.AddEvent(OnClick_BtnConfirmStart);

            _txtConfirm = _tmConfirmRoot.Find<Text>("Button_Enter/Text");

            // The combine clip plays on the confirm root itself, not on the material entry.
            _animMaterialItem = _tmConfirmRoot.animation;

            // 결과 연출
            _tmResultRoot = Find("Group_Result");
            _tmResultRoot.Show();
            // Initialises the result group's sound so that its SimpleSound can be played when a
            // result opens.
            _tmResultRoot.GetComponent<PlaySound>().InitSound();

            _tmSkillCardRoot = _tmResultRoot.Find("Panel_SkillCardIllust/Root_SkillCard");

            _btnReSynthesis = _tmResultRoot.Find<Button>("Group_Button/Button_Recombine"); // "재합성"
            _btnReSynthesis.AddEvent(OnClick_BtnReSynthesis);

            _btnConformResult = _tmResultRoot.Find<Button>("Group_Button/Button_Enter"); // "결과 확인하러 가기"
            _btnConformResult.AddEvent(OnClick_BtnConfirmResult);

            _btnCloseByTouch = _tmResultRoot.Find<Button>("Group_Button/Button_Close"); // "터치로 닫기"
            // Both result buttons run the same handler. Init shows either the
            // re-synthesis/go-to-result pair or this touch-close button, never both.
            _btnCloseByTouch.AddEvent(OnClick_BtnConfirmResult);

            _txtReSynthesisPrice = _tmResultRoot.Find<Text>("Group_Button/Button_Recombine/Text_GemCount");

            // Cleared here and assigned only in Load.
            _entrySkillCard = null;

            // 합성 재합성 팝업
            _tmReSynthesisRoot = Find("Group_ConfirmRecombine");
            _tmReSynthesisRoot.Show();

            Button btnCancel = _tmReSynthesisRoot.Find<Button>("Panel_Popup/Button_Cancel"); // 재합성 취소
            btnCancel.AddEvent(OnClick_BtnReSynthesisCancel);

            Button btnConfirm = _tmReSynthesisRoot.Find<Button>("Panel_Popup/Button_Recombine"); // 재합성 하기
            btnConfirm.AddEvent(OnClick_BtnReSynthesisConfirm);

            _txtReSynthesisPopupPrice = _tmReSynthesisRoot.Find<Text>("Panel_Popup/Button_Recombine/Text_GemCount");
        }

        /// <summary>
        /// Waits one frame, loads the skill card entry asset asynchronously, instantiates it and
        /// reparents it under the card root. It is set as first sibling so it is drawn behind the
        /// root's other children.
        /// </summary>
        public override IEnumerator Load(params object[] args_)
        {
            yield return null;

            yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_SkillCard>());

            _entrySkillCard = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_SkillCard>();
            _entrySkillCard.ResetTM(_tmSkillCardRoot);
            _entrySkillCard.SetAsFirstSibling();
            _entrySkillCard.Show();
        }

        /// <summary>
        /// Expects args in this order: [0] the popup type as an int (cast through int so a boxed
        /// int works), [1] the target skill and [2] the material skill. For example, a synthesis of
        /// two grade 5 skills shows the re-synthesis and go-to-result buttons, while a grade 4
        /// target shows only touch-close.
        /// </summary>
        public override void Init(params object[] args_) // eSkillConfirmPopup PopupType, cSkillData SkillData
        {
            base.Init(args_);

            _curPopupType = (eSkillConfirmPopup)(int)args_[0];
            _curSkillData = (cSkillData)args_[1];
            _mtrlSkillData = (cSkillData)args_[2];

            _curEntrySkillItem.Setup(_curSkillData);
            _mtrlEntrySkillItem.Setup(_mtrlSkillData);

            _btnCancel.Show();
            _btnConfirm.Show();

            _tmConfirmRoot.Show();
            _tmResultRoot.Hide();

            // 재합성 창 닫기
            _tmReSynthesisRoot.Hide();

            switch (_curPopupType)
            {
                case eSkillConfirmPopup.Synthesis:
                    // Re-synthesis is offered only when both the target and the material are grade
                    // 5 or higher.
                    if (_curSkillData.Grade >= 5 && _mtrlSkillData.Grade >= 5)
                    {
                        _btnReSynthesis.Show();
                        _btnConformResult.Show();
                        _btnCloseByTouch.Hide();
                    }
                    else
                    {
                        _btnReSynthesis.Hide();
                        _btnConformResult.Hide();
                        _btnCloseByTouch.Show();
                    }
                    break;
                case eSkillConfirmPopup.Evolution:
                case eSkillConfirmPopup.Transcend:
                case eSkillConfirmPopup.UltimateReinforce:
                    _btnReSynthesis.Hide();
                    _btnConformResult.Hide();
                    _btnCloseByTouch.Show();
                    break;
            }

            // 합성은 각각의 스킬로 합성 연출이 다름...
            _animName = "Anim_Popup_SkillCombine_Event_01";

            // Re-shows both entry parents and clears the completion flags, so a reused popup
            // starts again from the confirm state.
            _curEntrySkillItem.ParentTM.Show();
            _mtrlEntrySkillItem.ParentTM.Show();
            _mtrlEntrySkillItem.SetHighlight(false);
            _isDoneCombine = false;
            _isClickConfirmResult = false;
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            // Turns on the skill illustration camera. Hide turns it off again.
            MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.ShowSkillIllustCamera();

            // 텍스트 설정
            switch (_curPopupType)
            {
                // 스킬 합성
                case eSkillConfirmPopup.Synthesis:
                    _txtTitle.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20067);
                    _txtProcessing.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20069);
                    _txtConfirm.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12071);
                    // The synthesis cost is read from the target's grade row. The re-synthesis
                    // cost comes from the next grade's row, passed through the event discount. For
                    // example, a grade 5 target uses row 5 for the gold cost and row 6 for
                    // re-synthesis.
                    SkillSynthetic_PriceData syntheticPriceData = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_SYNTHETIC_PRICE.GetData(_curSkillData.Grade);
                    _txtConsumePrice.text = syntheticPriceData.Synthetic_Price.ToStringMoney();

                    syntheticPriceData = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_SYNTHETIC_PRICE.GetData(_curSkillData.Grade + 1);
                    _reSynthesisPrice = MonoSingleton<DataManager, DontDestroyable>.inst.GetEventDiscountCost(eRealTimeEventType.CostChange_SkillReSynthesisDiscount, syntheticPriceData.ReSynthetic_Price);
                    _txtReSynthesisPrice.text = _txtReSynthesisPopupPrice.text = _reSynthesisPrice.ToStringMoney();
                    break;
                // 스킬 진화
                case eSkillConfirmPopup.Evolution:
                    _txtTitle.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20076);
                    _txtProcessing.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20078);
                    _txtConfirm.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12089);
                    SkillEvolution_PriceData evolutionPriceData = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_EVOLUTION_PRICE.GetData(_curSkillData.Grade);
                    _txtConsumePrice.text = evolutionPriceData.Evolution_Price.ToStringMoney();
                    break;
                // 스킬 초월
                case eSkillConfirmPopup.Transcend:
                    _txtTitle.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20083);
                    _txtProcessing.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20085);
                    _txtConfirm.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12088);
                    // The transcend price table is keyed by the skill's total max level, not by
                    // its grade.
                    SkillTranscend_PriceData transcendPriceData = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_TRANSCEND_PRICE.GetData(_curSkillData.TotalMaxLevel);
                    _txtConsumePrice.text = transcendPriceData.Price.ToStringMoney();
                    break;
                // 기간 한정 스킬 궁극기 강화 컨펌 팝업
                case eSkillConfirmPopup.UltimateReinforce:
                    _txtTitle.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20092);
                    _txtProcessing.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20093);
                    _txtConfirm.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12091);
                    // The row is keyed by the next reinforcement level and the column by grade
                    // minus one. For example, a grade 3 skill at +2 reads row 3 and array element
                    // 2.
                    SkillReinforce_PriceData reinforcePriceData = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_REINFORCE_PRICE.GetData(_curSkillData.ReinforcementLevel + 1);
                    _txtConsumePrice.text = reinforcePriceData.TargetSkill_Grade[_curSkillData.Grade - 1].ToStringMoney();
                    break;
            }

            // Target stats are computed from index, reinforcement level and total level, and
            // formatted with N0, which groups thousands and drops decimals.
            Txt_SkillInfoData txtSkillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_SKILL_INFO.GetTxt_SkillInfoData(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel);
            _txtTargetDesc.text = txtSkillInfoData.Des;
            _txtTargetReinforce.text = "+" + _curSkillData.ReinforcementLevel;
            _txtTargetHealth.text = MonoSingleton<DataManager, DontDestroyable>.inst.CalcHealthForSkill(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel, _curSkillData.TotalLevel).ToString("N0");
            _txtTargetAttack.text = MonoSingleton<DataManager, DontDestroyable>.inst.CalcAttackForSkill(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel, _curSkillData.TotalLevel).ToString("N0");
            _txtTargetDefence.text = MonoSingleton<DataManager, DontDestroyable>.inst.CalcDefenceForSkill(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel, _curSkillData.TotalLevel).ToString("N0");

            // The material's stats use the SkillInfoData overload, looked up by the material's
            // index and reinforcement level.
            txtSkillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_SKILL_INFO.GetTxt_SkillInfoData(_mtrlSkillData.SkillIndex, _mtrlSkillData.ReinforcementLevel);
            _txtMaterialDesc.text = txtSkillInfoData.Des;
            _txtMaterialReinforce.text = "+" + _mtrlSkillData.ReinforcementLevel;
            SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(_mtrlSkillData.SkillIndex, _mtrlSkillData.ReinforcementLevel);
            _txtMaterialHealth.text = MonoSingleton<DataManager, DontDestroyable>.inst.CalcHealthForSkill(skillInfoData, _mtrlSkillData.TotalLevel).ToString("N0");
            _txtMaterialAttack.text = MonoSingleton<DataManager, DontDestroyable>.inst.CalcAttackForSkill(skillInfoData, _mtrlSkillData.TotalLevel).ToString("N0");
            _txtMaterialDefence.text = MonoSingleton<DataManager, DontDestroyable>.inst.CalcDefenceForSkill(skillInfoData, _mtrlSkillData.TotalLevel).ToString("N0");
        }

        /// <summary>
        /// Turns the illustration camera off. If an operation finished but the result was never
        /// confirmed, it runs the result navigation so the lobby still shows the updated skill.
        /// That handler sets _isClickConfirmResult first, so a Hide reached again through
        /// ClosePopup skips this block.
        /// </summary>
        public override void Hide()
        {
            MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.HideSkillIllustCamera();

            // '강화 창' 닫혔을 때 결과 창이 열려있다면 닫음.
            if (_isDoneCombine && !_isClickConfirmResult)
            {
                OnClick_BtnConfirmResult();
            }

            base.Hide();
        }

        /// <summary>
        /// Every frame, for a grade 6 current skill, re-reads the discounted re-synthesis price so
        /// that event discount changes show up while the popup is open. This uses the current
        /// grade's row, whereas Show uses the next grade's row.
        /// </summary>
        public override void MainUpdate()
        {
            base.MainUpdate();

            // 게임에 사용되고 있는 스킬이 지워질(재료) 수도 있음.
            if (_curSkillData == null)
                return;

            // 재합성 가능 스킬
            if (_curSkillData.Grade == 6)
            {
                SkillSynthetic_PriceData syntheticPriceData = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_SYNTHETIC_PRICE.GetData(_curSkillData.Grade);
                if (syntheticPriceData != null)
                {
                    _reSynthesisPrice = MonoSingleton<DataManager, DontDestroyable>.inst.GetEventDiscountCost(eRealTimeEventType.CostChange_SkillReSynthesisDiscount, syntheticPriceData.ReSynthetic_Price);
                    _txtReSynthesisPrice.text = _txtReSynthesisPopupPrice.text = _reSynthesisPrice.ToStringMoney();
                }
            }
        }

        /// <summary>
        /// [Recv] 합성 완료
        /// </summary>
        public void ProcessSkillSynthesis(PKTSkillSynthesisResult pktRecv_)
        {
            // Called with the synthesis reply. It swaps the processing text and hides both buttons
            // so no second request can be sent while the animation runs.
            _txtProcessing.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20595);
            _btnCancel.Hide();
            _btnConfirm.Hide();

            StartCoroutine(PlaySkillSynthesis(pktRecv_));
        }

        /// <summary>
        /// [Recv] 재합성 완료
        /// </summary>
        public void ProcessSkillReSynthesis(PKTSkillReSynthesisResult pktRecv_)
        {
            // 합성 연출 이후임 
            _btnCancel.Hide();
            // No processing text change here, because re-synthesis starts from the result group
            // after a synthesis has already played.
            _btnConfirm.Hide();

            StartCoroutine(PlaySkillReSynthesis(pktRecv_));
        }

        /// <summary>
        /// [Recv] 진화 완료
        /// </summary>
        public void ProcessSkillEvolution(PKTSkillEvolutionResult pktRecv_)
        {
            _txtProcessing.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20594);
            _btnCancel.Hide();
            _btnConfirm.Hide();

            StartCoroutine(PlaySkillEvolution(pktRecv_));
        }

        /// <summary>
        /// [Recv] 스킬 초월 완료
        /// </summary>
        public void ProcessSkillTranscend(PKTSkillTranscendResult pktRecv_)
        {
            _txtProcessing.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20086);
            _btnCancel.Hide();
            _btnConfirm.Hide();

            StartCoroutine(PlaySkillTranscend(pktRecv_));
        }

        /// <summary>
        /// 스킬 궁극기 강화 완료
        /// </summary>
        public void ProcessSkillUltimateReinforce(PKTSkillUltimateReinforceResult pktRecv_)
        {
            _txtProcessing.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20094);
            _btnCancel.Hide();
            _btnConfirm.Hide();

            StartCoroutine(PlaySkillUltimateReinforce(pktRecv_));
        }

        /// <summary>
        /// 스킬 합성 진행
        /// </summary>
        private IEnumerator PlaySkillSynthesis(PKTSkillSynthesisResult pktRecv_)
        {
            // Order matters. The new skill is created first, both old slots are removed using ids
            // read from the old data, and only then is _curSkillData replaced and storage sorted.
            cSkillData newSkillData = null;

            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(pktRecv_.Gold);
            newSkillData = MonoSingleton<GameManager, DontDestroyable>.inst.CreateSkillEntity(pktRecv_.NewSkillData, pktRecv_.NewSkillStorageSlotId);

            _resultEntrySkillItem.Setup(newSkillData);

            MonoSingleton<GameManager, DontDestroyable>.inst.RemoveSkillEntity(_curSkillData.StorageSlotId);
            MonoSingleton<GameManager, DontDestroyable>.inst.RemoveSkillEntity(_mtrlSkillData.StorageSlotId);
            _curSkillData = newSkillData;

            MonoSingleton<DataManager, DontDestroyable>.inst.SortSkillStorageData();


            // 합성 연출
            _animMaterialItem[_animName].wrapMode = WrapMode.Once;
            _animMaterialItem.Stop(_animName);
            _animMaterialItem.Play(_animName);

            _sfxProcessPlay = _animMaterialItem.GetComponent<PlaySound>().SimpleSound;
            _sfxProcessPlay.PlaySound();

            // Holds the confirm view until the combine clip has fully played.
            yield return new WaitForSeconds(_animMaterialItem[_animName].length);

            _tmConfirmRoot.Hide();

            // 결과 화면 출력
            _tmResultRoot.Show();
            // Makes sure the re-synthesis warning is not left over from an earlier result.
            _tmReSynthesisRoot.Hide();

            // Waits for the card's assets to load before Setup, so the card never shows a
            // half-loaded skill.
            yield return StartCoroutine(_entrySkillCard.Load(newSkillData));
            _entrySkillCard.Setup(newSkillData);

            _sfxResultPlay = _tmResultRoot.GetComponent<PlaySound>().SimpleSound;
            _sfxResultPlay.PlaySound();

            // Waits for the result-open clip plus 0.25 s before enabling back navigation and
            // marking the operation done. Closing during the animation therefore does not trigger
            // the result navigation in Hide.
            yield return new WaitForSeconds(_tmResultRoot.animation["Anim_Popup_SkillCombine_Result_Open_01"].length + 0.25f);

            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();

            // '결과 확인하러 가기'를 누르지 않고 강화 창을 닫아도 업데이트된 스킬을 선택하도록 함.
            _isDoneCombine = true;
        }

        /// <summary>
        /// 스킬 재합성 진행
        /// </summary>
        private IEnumerator PlaySkillReSynthesis(PKTSkillReSynthesisResult pktRecv_)
        {
            cSkillData newSkillData = null;

            // Re-synthesis spends cash rather than gold and removes only the current skill, since
            // no material is involved.
            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCash(pktRecv_.Cash);
            newSkillData = MonoSingleton<GameManager, DontDestroyable>.inst.CreateSkillEntity(pktRecv_.NewSkillData, pktRecv_.NewSkillStorageSlotId);
            _resultEntrySkillItem.Setup(newSkillData);
            MonoSingleton<GameManager, DontDestroyable>.inst.RemoveSkillEntity(_curSkillData.StorageSlotId);
            _curSkillData = newSkillData;

            MonoSingleton<DataManager, DontDestroyable>.inst.SortSkillStorageData();


            // 재합성 연출
            string animName = "Anim_Popup_SkillCombine_Recombine_01";
            // The re-synthesis clip plays on the result root, because the confirm view is already
            // hidden at this point.
            Animation anim = _tmResultRoot.animation;
            anim[animName].wrapMode = WrapMode.Once;
            anim.Stop(animName);
            anim.Play(animName);

            // 결과 화면 출력
            _tmConfirmRoot.Hide();
            _tmResultRoot.Show();

            // Started without yield, so the card swaps partway through the animation instead of
            // blocking the wait below.
            StartCoroutine(PlaySkillReSynthesis_LoadSkillCard(newSkillData));

            // Plays a fixed sound effect from SoundManager instead of the result group's
            // PlaySound.
            MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(1119); // 소리.

            yield return new WaitForSeconds(anim[animName].length + 0.25f);

            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();

            // '결과 확인하러 가기'를 누르지 않고 강화 창을 닫아도 업데이트된 스킬을 선택하도록 함.
            _isDoneCombine = true;
        }

        /// <summary>
        /// Delays 0.5 s into the re-synthesis animation, then loads and sets up the new card.
        /// </summary>
        private IEnumerator PlaySkillReSynthesis_LoadSkillCard(cSkillData skillData_)
        {
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(_entrySkillCard.Load(skillData_));
            _entrySkillCard.Setup(skillData_);
        }

        /// <summary>
        ///  스킬 진화 진행
        /// </summary>
        private IEnumerator PlaySkillEvolution(PKTSkillEvolutionResult pktRecv_)
        {
            // Follows the synthesis steps: gold update, new skill created, target and material
            // removed, storage sorted, then the combine clip and the result view.
            cSkillData newSkillData = null;

            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(pktRecv_.Gold);
            newSkillData = MonoSingleton<GameManager, DontDestroyable>.inst.CreateSkillEntity(pktRecv_.NewSkillData, pktRecv_.NewSkillStorageSlotId);
            _resultEntrySkillItem.Setup(newSkillData);
            MonoSingleton<GameManager, DontDestroyable>.inst.RemoveSkillEntity(_curSkillData.StorageSlotId);
            MonoSingleton<GameManager, DontDestroyable>.inst.RemoveSkillEntity(_mtrlSkillData.StorageSlotId);

            MonoSingleton<DataManager, DontDestroyable>.inst.SortSkillStorageData();


            // 합성 연출
            _animMaterialItem[_animName].wrapMode = WrapMode.Once;
            _animMaterialItem.Stop(_animName);
            _animMaterialItem.Play(_animName);

            _sfxProcessPlay = _animMaterialItem.GetComponent<PlaySound>().SimpleSound;
            _sfxProcessPlay.PlaySound();

            yield return new WaitForSeconds(_animMaterialItem[_animName].length);

            _tmConfirmRoot.Hide();

            // 결과 화면 출력
            _tmResultRoot.Show();

            yield return StartCoroutine(_entrySkillCard.Load(newSkillData));
            _entrySkillCard.Setup(newSkillData);

            _sfxResultPlay = _tmResultRoot.GetComponent<PlaySound>().SimpleSound;
            _sfxResultPlay.PlaySound();

            yield return new WaitForSeconds(_tmResultRoot.animation["Anim_Popup_SkillCombine_Result_Open_01"].length + 0.25f);

            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();

            // '결과 확인하러 가기'를 누르지 않고 강화 창을 닫아도 업데이트된 스킬을 선택하도록 함.
            _isDoneCombine = true;
        }

        /// <summary>
        /// 스킬 초월 진행
        /// </summary>
        private IEnumerator PlaySkillTranscend(PKTSkillTranscendResult pktRecv_)
        {
            // Transcendence updates the existing skill in place: it raises the step count,
            // refreshes the skill's entry in the main panel, and removes only the material.
            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(pktRecv_.Gold);

            _curSkillData.TranscendenceStep++; // 초월 갯수 갱신
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ApplySkillEntry(_curSkillData); // 스킬 정보 갱신

            _resultEntrySkillItem.Setup(_curSkillData);

            MonoSingleton<GameManager, DontDestroyable>.inst.RemoveSkillEntity(_mtrlSkillData.StorageSlotId);

            // 초월 연출
            _animMaterialItem[_animName].wrapMode = WrapMode.Once;
            _animMaterialItem.Stop(_animName);
            _animMaterialItem.Play(_animName);

            // 연출 재생 시 소리
            _sfxProcessPlay = _animMaterialItem.GetComponent<PlaySound>().SimpleSound;
            _sfxProcessPlay.PlaySound();

            // 연출 끝날때까지 기다림
            yield return new WaitForSeconds(_animMaterialItem[_animName].length);

            // 끝나면 결과창으로 변경
            _tmConfirmRoot.Hide();

            // 결과 화면 출력
            _tmResultRoot.Show();

            // The card is reloaded from the same, now modified, skill data.
            yield return StartCoroutine(_entrySkillCard.Load(_curSkillData));
            _entrySkillCard.Setup(_curSkillData);

            _sfxResultPlay = _tmResultRoot.GetComponent<PlaySound>().SimpleSound;
            _sfxResultPlay.PlaySound();

            // 결과 사운드 출력 + 연출 대기시간
            yield return new WaitForSeconds(_tmResultRoot.animation["Anim_Popup_SkillCombine_Result_Open_01"].length + 0.25f);

            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();

            // '결과 확인하러 가기'를 누르지 않고 강화 창을 닫아도 업데이트된 스킬을 선택하도록 함.
            _isDoneCombine = true;
        }

        /// <summary>
        /// 스킬 궁극기 강화 연출
        /// </summary>
        private IEnumerator PlaySkillUltimateReinforce(PKTSkillUltimateReinforceResult pktRecv_)
        {
            // Ultimate reinforcement also updates the skill in place, raising its reinforcement
            // level by one before refreshing the main panel entry.
            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(pktRecv_.Gold);

            _curSkillData.ReinforcementLevel++; // 강화 갯수 증가
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ApplySkillEntry(_curSkillData); // 스킬 정보 갱신

            _resultEntrySkillItem.Setup(_curSkillData);

            MonoSingleton<GameManager, DontDestroyable>.inst.RemoveSkillEntity(_mtrlSkillData.StorageSlotId);

            // 강화 연출
            _animMaterialItem[_animName].wrapMode = WrapMode.Once;
            _animMaterialItem.Stop(_animName);
            _animMaterialItem.Play(_animName);

            // 연출 재생 시 소리
            _sfxProcessPlay = _animMaterialItem.GetComponent<PlaySound>().SimpleSound;
            _sfxProcessPlay.PlaySound();

            // 연출 끝날때까지 기다림
            yield return new WaitForSeconds(_animMaterialItem[_animName].length);

            // 끝나면 결과창으로 변경
            _tmConfirmRoot.Hide();

            // 결과 화면 출력
            _tmResultRoot.Show();

            // The card shows the skill with its increased reinforcement level.
            yield return StartCoroutine(_entrySkillCard.Load(_curSkillData));
            _entrySkillCard.Setup(_curSkillData);

            _sfxResultPlay = _tmResultRoot.GetComponent<PlaySound>().SimpleSound;
            _sfxResultPlay.PlaySound();

            // 결과 사운드 출력 + 연출 대기시간
            yield return new WaitForSeconds(_tmResultRoot.animation["Anim_Popup_SkillCombine_Result_Open_01"].length + 0.25f);

            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();

            // '결과 확인하러 가기'를 누르지 않고 강화 창을 닫아도 업데이트된 스킬을 선택하도록 함.
            _isDoneCombine = true;
        }

        #region Callback

        /// <summary>
        /// 팝업 닫기 버튼 클릭 블락 안됨.
        /// </summary>
        public void OnClick_BtnCancel()
        {
            // Closes the popup through the lobby canvas. Before a result has arrived
            // _isDoneCombine is false, so Hide does no result navigation.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
        }

        /// <summary>
        /// 확인 버튼 클릭 - 강화 적용
        /// </summary>
        public void OnClick_BtnConfirmStart()
        {
            // 팝업에서는 항상 Block 걸어도 됨.
            MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

            // 패킷 전송 중 && asynciconimage가 로딩 중 아닐때 
            bool isBlock = MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket && !MonoSingleton<UIManager, DontDestroyable>.inst.IsEnableBackButton;
            if (isBlock)
                return;

            // Every request type passes the material entry to PanelSkillUpgrade. The [Recv]
            // Process methods above handle the results.
            switch (_curPopupType)
            {
                case eSkillConfirmPopup.Synthesis: // 스킬 합성
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.SendPkt_SkillSynthesis(_mtrlEntrySkillItem);
                    break;
                case eSkillConfirmPopup.Evolution: // 스킬 진화
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.SendPkt_SkillEvolution(_mtrlEntrySkillItem);
                    break;
                case eSkillConfirmPopup.Transcend: // 스킬 초월
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.SendPkt_SkillTranscend(_mtrlEntrySkillItem);
                    break;
                case eSkillConfirmPopup.UltimateReinforce: // 기간 한정 스킬 궁극기 강화
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.SendPkt_SkillUltimateReinforce(_mtrlEntrySkillItem);
                    break;
            }
        }

        /// <summary>
        /// 합성 결과 페널 '결과 확인하러 가기' 버튼 클릭 - 스킬 목록으로
        /// </summary>
        public void OnClick_BtnConfirmResult()
        {
            // Set before ClosePopup, so that Hide, if reached through it, does not call this
            // handler a second time.
            _isClickConfirmResult = true;
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();

            switch (_curPopupType)
            {
                case eSkillConfirmPopup.Synthesis:
                case eSkillConfirmPopup.Evolution:
                    // Synthesis and evolution step back twice, through the upgrade panel and then
                    // the detail panel. Transcend and ultimate reinforcement mark the detail panel
                    // dirty and step back once.
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel(); // 스킬 합성 패널
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel(); // 스킬 상세 페널
                    break;
                case eSkillConfirmPopup.Transcend:
                case eSkillConfirmPopup.UltimateReinforce:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillDetail.SetDirty();
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel(); // 스킬 상세 페널
                    break;
            }
            // Resets the main panel's skill task. For the in-place operations it then reselects
            // the updated skill.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ResetSkillTask();
            if (_curPopupType == eSkillConfirmPopup.Transcend ||
                _curPopupType == eSkillConfirmPopup.UltimateReinforce)
                {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetupCurSelectSkill(_curSkillData);
            }
        }

        /// <summary>
        /// 팝업 안에서 재합성 버튼 클릭
        /// </summary>
        public void OnClick_BtnReSynthesis()
        {
            // Opens the warning popup. Its price was already filled in by Show or MainUpdate.
            _tmReSynthesisRoot.Show();
        }

        /// <summary>
        /// 팝업 안에서 재합성 취소 버튼 클릭
        /// </summary>
        public void OnClick_BtnReSynthesisCancel()
        {
            _tmReSynthesisRoot.Hide();
        }

        /// <summary>
        /// 팝업 안에서 재합성 확인 버튼 클릭
        /// </summary>
        public void OnClick_BtnReSynthesisConfirm()
        {
            _tmReSynthesisRoot.Hide();
            // Sends _curSkillData, which after a synthesis holds the newly created skill.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.SendPkt_SkillReSynthesis(_curSkillData);
        }
        #endregion

        #endregion
    }
}
