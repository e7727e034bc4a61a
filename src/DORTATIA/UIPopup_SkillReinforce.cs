/*
 * Runs the skill reinforce popup, which has a confirm view and a result view. The confirm view
 * shows the target skill and up to six material skills, each with its success rate and maximum
 * gold cost. Awake binds the widgets by fixed child paths, Init takes the popup type, the target
 * skill data and the material storage ids, and Show starts ProcessPlay one frame later to fill the
 * confirm view. Confirm sends the request through the skill upgrade panel. ProcessSkillReinforce
 * takes the result packet and starts PlaySkillReinforce, which prices each processed material,
 * upgrades the target skill data, removes the materials and plays the animations. The flags
 * _isProcessPlay, _isDoneReinforce and _isClickConfirmResult control MainUpdate repricing and the
 * closing path in Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Packet;
using Packet.Data;
using Packet.Define;
using DORTATIA;

namespace DORTATIA
{
	/// <summary>
	/// 기술 강화
	/// </summary>
	public class UIPopup_SkillReinforce : UIControl
	{
		/// <summary>
		/// 강화 확인 팝업
		/// </summary>
		private Transform	_tmConfirmRoot = null;
		
		/// <summary>
		/// 처리중 메시지
		/// </summary>
		private Text _txtProcessing = null;
		
		/// <summary>
		/// 이전 정보 - 마을 효과
		/// </summary>
		private Text _txtBeforeDesc = null;
		
		/// <summary>
		/// 이전 정보 - 강화 단계
		/// </summary>
		private Text _txtBeforeReinforce = null;
		
		/// <summary>
		/// 이전 정보 - 생명력
		/// </summary>
		private Text _txtBeforeHealth = null;
		
		/// <summary>
		/// 이전 정보 - 공격력
		/// </summary>
		private Text _txtBeforeAttack = null;
		
		/// <summary>
		/// 이전 정보 - 방어력
		/// </summary>
		private Text _txtBeforeDefence = null;
		
		/// <summary>
		/// 이후 정보 - 마을 효과
		/// </summary>
		private Text _txtAfterDesc = null;
		
		/// <summary>
		/// 이후 정보 - 강화 단계
		/// </summary>
		private Text _txtAfterReinforce = null;
		
		/// <summary>
		/// 이후 정보 - 생명력
		/// </summary>
		private Text _txtAfterHealth = null;
		
		/// <summary>
		/// 이후 정보 - 공격력
		/// </summary>
		private Text _txtAfterAttack = null;
		
		/// <summary>
		/// 이후 정보 - 방어력
		/// </summary>
		private Text _txtAfterDefence = null;
		
		/// <summary>
		/// 소비 가격
		/// </summary>
		private Text _txtConsumePrice = null;
		
		/// <summary>
		/// 환급 가격
		/// </summary>
		private Text _txtReturnPrice = null;
		

		/// <summary>
		/// 현재 팝업 타입
		/// </summary>
		private eSkillConfirmPopup _curPopupType = eSkillConfirmPopup.None;
		
		/// <summary>
		/// 강화할 스킬 데이터
		/// </summary>
		private cSkillData _curSkillData = null;
		
		/// <summary>
		/// 강화할 스킬 데이터 UI
		/// </summary>
		private UIEntry_SkillEntity _curSkillEntity = null;
		
		/// <summary>
		/// 재료 스킬 데이터
		/// </summary>
		private cSkillData[] _arrMtrlSkillData = null;
		
		/// <summary>
		/// 재료 스킬 UI
		/// </summary>
		private UIEntry_SkillSlot[] _arrMtrlEntrySkillSlot = null;
		
		/// <summary>
		/// 재료 스킬 강화 정보 (강화 성공률 / 재료별 소비 가격 / 골드 이미지) Root
		/// </summary>
		private Transform _tmMaterialInfoRoot = null;
		
		/// <summary>
		/// 재료 스킬 강화 정보 (강화 성공률)
		/// </summary>
		private Text[] _arrTxtSuccessRate = null;
		
		/// <summary>
		/// 재료 스킬 강화 정보 (재료별 소비 가격)
		/// </summary>
		private Text[] _arrTxtConsumePrice = null;
		
		/// <summary>
		/// 재료별 최대 소비 가격
		/// </summary>
		private int[] _arrMaxConsumePrice = null;
		
		/// <summary>
		/// 재료 스킬 강화 정보 (강화 재료 소모 골드 이미지)
		/// </summary>
		private Image[] _arrImgSuccessGold =  null;
		
		/// <summary>
		/// 소모할 StorageId
		/// </summary>
		private List<int> _listStorageId = null;
		
		/// <summary>
		/// 재료별 강화 성공 여부
		/// </summary>
		private bool[] _arrReinforceResult = null;
		
		/// <summary>
		/// 취소
		/// </summary>
		private Button _btnCancel = null;
		
		/// <summary>
		/// 확인
		/// </summary>
		private Button _btnConfirm = null;
		
		/// <summary>
		/// 강화 처리 연출 애니메이션
		/// </summary>
		private Animation _animMaterialItem = null;
		
		/// <summary>
		/// 강화 처리 연출 
		/// </summary>
		private WM_SimpleSound _sfxProcessPlay = null;
		/// <summary>
		/// Holds the sound of the last material slot started by PlayProcessSound, while
		/// _sfxProcessPlay holds the confirm animation's own sound.
		/// </summary>
		private WM_SimpleSound _sfxProcessEntity = null;
		
		
		
		/// <summary>
		/// 결과 Root
		/// </summary>
		private Transform	_tmResultRoot = null;
		
		/// <summary>
		/// 결과 - 강화 스킬 데이터 뷰
		/// </summary>
		private UIEntry_SkillEntity _resultSkillView = null;
		
		/// <summary>
		/// 결과 - 재료 스킬 뷰
		/// </summary>
		private UIEntry_SkillSlot[] _arrResultMtrlSkillView = null;
		
		/// <summary>
		/// 강화 성공 FX
		/// </summary>
		private GameObject[] _arrResultGoFx = null;
		
		/// <summary>
		/// 결과 - 스킬별 강화 확률
		/// </summary>
		private Text[] _arrResultTxtSuccessRate = null;
		
		/// <summary>
		/// 결과 - 스킬별 소비 강화 비용
		/// </summary>
		private Text[] _arrResultTxtConsumePrice = null;
		
		/// <summary>
		/// 소비 골드
		/// </summary>
		private Text _txtResultConsumePrice = null;
		
		/// <summary>
		/// 환급 골드
		/// </summary>
		private Text _txtResultReturnPrice = null;
		
		
		/// <summary>
		/// 결과 - 이후 정보 - 마을 효과
		/// </summary>
		private Text _txtResultDesc = null;
		
		/// <summary>
		/// 결과 - 이후 정보 - 강화 단계
		/// </summary>
		private Text _txtResultReinforce = null;
		
		/// <summary>
		/// 결과 - 이후 정보 - 생명력
		/// </summary>
		private Text _txtResultHealth = null;
		
		/// <summary>
		/// 결과 - 이후 정보 - 공격력
		/// </summary>
		private Text _txtResultAttack = null;
		
		/// <summary>
		/// 결과 - 이후 정보 - 방어력
		/// </summary>
		private Text _txtResultDefence = null;
		
		/// <summary>
		/// 강화 사운드
		/// </summary>
		private WM_SimpleSound _sfxResultPlay = null;
		/// <summary>
		/// Holds the sound of the last result material view started by PlayResultSound, while
		/// _sfxResultPlay holds the result root's sound.
		/// </summary>
		private WM_SimpleSound _sfxResultEntity = null;
		
		/// <summary>
		/// 강화 처리 여부
		/// </summary>
		private bool _isDoneReinforce = false;
		
		/// <summary>
		/// 강화 결과 클릭 여부
		/// </summary>
		private bool _isClickConfirmResult = false;
		
		/// <summary>
		/// 강화 처리 연출 중
		/// </summary>
		private bool _isProcessPlay = false;
		
		/// <summary>
		/// Binds every widget by fixed child paths and wires the three buttons. A path that
		/// Transform.Find cannot resolve makes the following GetComponent call throw.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			
			#region [컨펌]
			_tmConfirmRoot = Find("Group_Confirm");
			// Both roots are shown during setup and hidden again in Start, so the popup opens with
			// neither view visible.
			_tmConfirmRoot.Show();
			
			_txtProcessing = _tmConfirmRoot.Find("Text_Reinforce").GetComponent<Text>();
			
			_txtBeforeDesc = _tmConfirmRoot.Find("Group_Before/Text_Body").GetComponent<Text>();
			_txtBeforeReinforce	= _tmConfirmRoot.Find("Group_Before/Text_ReinforceValue").GetComponent<Text>();
			_txtBeforeHealth = _tmConfirmRoot.Find("Group_Before/Text_LifeValue").GetComponent<Text>();
			_txtBeforeAttack = _tmConfirmRoot.Find("Group_Before/Text_AttackValue").GetComponent<Text>();
			_txtBeforeDefence = _tmConfirmRoot.Find("Group_Before/Text_DefenseValue").GetComponent<Text>();
			
			_txtAfterDesc = _tmConfirmRoot.Find("Group_After/Text_Body").GetComponent<Text>();
			_txtAfterReinforce = _tmConfirmRoot.Find("Group_After/Text_ReinforceValue").GetComponent<Text>();
			_txtAfterHealth	= _tmConfirmRoot.Find("Group_After/Text_LifeValue").GetComponent<Text>();
			_txtAfterAttack	= _tmConfirmRoot.Find("Group_After/Text_AttackValue").GetComponent<Text>();
			_txtAfterDefence = _tmConfirmRoot.Find("Group_After/Text_DefenseValue").GetComponent<Text>();
			
			_txtConsumePrice = _tmConfirmRoot.Find("Text_GoldValue").GetComponent<Text>();
			_txtConsumePrice.text = "0";
			
			_txtReturnPrice	= _tmConfirmRoot.Find("Text_GoldRetuneValue").GetComponent<Text>();
			_txtReturnPrice.text = "0";
			
			_curSkillEntity = _tmConfirmRoot.Find("Item_TargetSkill").GetComponent<UIEntry_SkillEntity>();
			_curSkillEntity.DisableButton();
			
			// Index i binds the child suffixed with i + 1 in two digits, so index 0 maps to
			// Item_SourceSkill_01 and index 5 to Item_SourceSkill_06. Every per-material array
			// below uses the same length of six and the same mapping.
			_arrMtrlSkillData = new cSkillData[6];
			_arrMtrlEntrySkillSlot = new UIEntry_SkillSlot[6];
			for(int i = 0; i < _arrMtrlEntrySkillSlot.Length;  ++i)
			{
				_arrMtrlEntrySkillSlot[i] = _tmConfirmRoot.Find("Item_SourceSkill_" + (i + 1).ToString("00")).GetComponent<UIEntry_SkillSlot>();
				_arrMtrlEntrySkillSlot[i].GetComponent<PlaySound>().InitSound();
				_arrMtrlEntrySkillSlot[i].DisableButton();
				_arrMtrlSkillData[i] = null;
			}
			
			_tmMaterialInfoRoot = _tmConfirmRoot.Find("Group_Cost");
			
			_arrTxtSuccessRate = new Text[6];
			for(int i = 0; i < _arrTxtSuccessRate.Length; ++i)
			{
				_arrTxtSuccessRate[i] = _tmConfirmRoot.Find("Group_Cost/Item_SourceSkill_" + (i + 1).ToString("00") + "/Text_Persent").GetComponent<Text>();
			}
			
			_arrTxtConsumePrice = new Text[6];
			for(int i = 0; i < _arrTxtConsumePrice.Length; ++i)
			{
				_arrTxtConsumePrice[i] = _tmConfirmRoot.Find("Group_Cost/Item_SourceSkill_" + (i + 1).ToString("00") + "/Text_Cost").GetComponent<Text>();
			}
			
			// Holds, per material, the gold it would cost at its highest possible step.
			// ProcessPlay and MainUpdate fill it, and PlaySkillReinforce refunds against it.
			_arrMaxConsumePrice	= new int[6];
			
			_arrImgSuccessGold = new Image[6];
			for (int i = 0; i < _arrImgSuccessGold.Length; ++i)
			{
				_arrImgSuccessGold[i] = _tmConfirmRoot.Find("Group_Cost/Item_SourceSkill_" + (i + 1).ToString("00") + "/Image_Gold").GetComponent<Image>();
			}
			
			_btnCancel	= _tmConfirmRoot.Find("Button_Close").GetComponent<Button>();
			_btnCancel.onClick.AddListener(OnClick_BtnCancel);
			
			_btnConfirm	= _tmConfirmRoot.Find("Button_Enter").GetComponent<Button>();
			_btnConfirm.onClick.AddListener(OnClick_BtnConfirmStart);
			
			// This Animation plays the reinforce effect clip in PlaySkillReinforce, and its
			// PlaySound component supplies the effect sound in PlayProcessSound.
			_animMaterialItem = _tmConfirmRoot.animation;
			#endregion
			
			#region [결과]
			_tmResultRoot = Find("Group_Result");
			_tmResultRoot.Show();
			
			_tmResultRoot.GetComponent<PlaySound>().InitSound();
			
			_resultSkillView = _tmResultRoot.Find("Item_TargetSkill").GetComponent<UIEntry_SkillEntity>();
			
			_arrResultMtrlSkillView = new UIEntry_SkillSlot[6];
			for (int i = 0; i < _arrResultMtrlSkillView.Length; ++i)
			{
				_arrResultMtrlSkillView[i] = _tmResultRoot.Find("Item_SourceSkill_" + (i + 1).ToString("00")).GetComponent<UIEntry_SkillSlot>();
				_arrResultMtrlSkillView[i].GetComponent<PlaySound>().InitSound();
			}
			
			_arrResultGoFx = new GameObject[6];
			for (int i = 0; i < _arrResultGoFx.Length; ++i)
			{
				_arrResultGoFx[i] = _tmResultRoot.Find("Item_SourceSkill_" + (i + 1).ToString("00") + "/Panel_ReinforceResult_FXRoot/FX_SourceSkill_ReinforceSuccess_01").gameObject;
			}

			// PlaySkillReinforce writes these per-material success flags and reads them to decide
			// which success FX to show.
			_arrReinforceResult	= new bool[6];
			
			_arrResultTxtSuccessRate = new Text[6];
			for(int i = 0; i < _arrResultTxtSuccessRate.Length; ++i)
			{
				_arrResultTxtSuccessRate[i] = _tmResultRoot.Find("Group_Cost/Item_SourceSkill_" + (i + 1).ToString("00") + "/Text_Persent").GetComponent<Text>();
			}
			
			_arrResultTxtConsumePrice = new Text[6];
			for(int i = 0; i < _arrResultTxtConsumePrice.Length; ++i)
			{
				_arrResultTxtConsumePrice[i] = _tmResultRoot.Find("Group_Cost/Item_SourceSkill_" + (i + 1).ToString("00") + "/Text_Cost").GetComponent<Text>();
			}
			
			_txtResultConsumePrice = _tmResultRoot.Find("Text_GoldValue").GetComponent<Text>();
			_txtResultConsumePrice.text = "0";
			
			_txtResultReturnPrice	= _tmResultRoot.Find("Text_GoldRetuneValue").GetComponent<Text>();
			_txtResultReturnPrice.text = "0";
			
			_txtResultDesc	= _tmResultRoot.Find("Group_After/Text_Body").GetComponent<Text>();
			_txtResultReinforce	= _tmResultRoot.Find("Group_After/Text_ReinforceValue").GetComponent<Text>();
			_txtResultHealth = _tmResultRoot.Find("Group_After/Text_LifeValue").GetComponent<Text>();
			_txtResultAttack = _tmResultRoot.Find("Group_After/Text_AttackValue").GetComponent<Text>();
			_txtResultDefence = _tmResultRoot.Find("Group_After/Text_DefenseValue").GetComponent<Text>();
			
			Button buttonResultConfirm = _tmResultRoot.Find("Button_Enter").GetComponent<Button>();
			buttonResultConfirm.onClick.AddListener(OnClick_BtnConfirmResult);
			#endregion
		}

		protected override void Start()
		{
			base.Start();
			
			_tmConfirmRoot.Hide();
			_tmResultRoot.Hide();
		}
		
		#region [IPopup]
		/// <summary>
		/// 초기화
		/// </summary>
		public override void Init(params object[] args_)
		{
			//args_[0] = eSkillConfirmPopup: 강화할 스킬에 액션을 취할 수 있는 스킬 팝업 타입
			//args_[1] = cSkillData: 강화할 스킬 데이터
			//args_[2] = List<int>: 강화 재료로 사용할 스킬 StorageId
			
			base.Init(args_);
			
			// The arguments are cast in this fixed order, so a missing or differently typed
			// argument throws here before any view is set up.
			_curPopupType = (eSkillConfirmPopup)args_[0];
			
			_curSkillData = (cSkillData)args_[1];
			
			_listStorageId = (List<int>)args_[2];

			//-------------------------------------------------------------------------------------
			// [강화컨펌팝업] 강화할 스킬 데이터
			_curSkillEntity.Setup(_curSkillData, null);
			_curSkillEntity.DisableButton();

			// The confirm material slots and the result material views are both hidden here.
			// ProcessPlay and PlaySkillReinforce then show only the slots that have a storage id.
			for (int i = 0; i < _arrMtrlEntrySkillSlot.Length; ++i)
			{
				_arrMtrlEntrySkillSlot[i].Hide();
			}
			
			for (int i = 0; i < _arrMtrlEntrySkillSlot.Length; ++i)
			{
				_arrResultMtrlSkillView[i].Hide();
			}
			
			// Clearing both flags keeps Hide from running the result-confirm path left over from
			// an earlier reinforce.
			_isDoneReinforce = false;
			_isClickConfirmResult = false;
		}

		public override void Show()
		{
			base.Show();
			
			SetSizeDeltaToOne();
			
			_tmConfirmRoot.Hide();
			_tmResultRoot.Hide();

			// Kept false until ProcessPlay has filled the slots, so MainUpdate does not price
			// slots before their data is set.
			_isProcessPlay = false;
			// ProcessPlay waits for the end of the frame before it fills the confirm view.
			StartCoroutine(ProcessPlay());
		}
		
		/// <summary>
		/// 숨기기
		/// </summary>
		public override void Hide()
		{
			//강화 결과 ~ 강화 취소 클릭
			if(_isDoneReinforce && !_isClickConfirmResult)
			{
				// Closing once the result is ready but before its OK button was pressed still runs
				// the OK path, so the panels and tutorial are updated either way. The flag that
				// path sets stops a second call.
				OnClick_BtnConfirmResult();
			}
			
			base.Hide();
		}
		
		/// <summary>
		/// 메인처리
		/// </summary>
		public override void MainUpdate()
		{
			base.MainUpdate();
			
			// Runs only while the confirm view is active, from the end of ProcessPlay until the
			// result OK path sets _isClickConfirmResult.
			if(_isProcessPlay && !_isClickConfirmResult)
			{
				if( null == _arrMtrlEntrySkillSlot ||
				   null == _arrTxtConsumePrice ||
				   null == _curSkillData)
				{
					return;
				}
				
				for (int i = 0; i < _arrMtrlEntrySkillSlot.Length; ++i)
				{
					if(null == _arrMtrlEntrySkillSlot[i] || null == _arrTxtConsumePrice[i])
					{
						continue;
					}
					
					if(_arrMtrlEntrySkillSlot[i].IsShow)
					{
						// Material i is priced as if it lifts the target i + 1 steps, capped at
						// MaxReinforce. With level 3 and max 5, slot 0 prices step 4, slot 1
						// prices step 5, and slot 2 is capped to step 5.
						int nextReinforce = _curSkillData.ReinforcementLevel + (1 + i);
						if(_curSkillData.MaxReinforce <= nextReinforce)
						{
							nextReinforce = _curSkillData.MaxReinforce;
						}
						
						_arrMaxConsumePrice[i] = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_REINFORCE_PRICE.CalcSkillReinforcePrice(_curSkillData.Grade, nextReinforce);
						// The table price passes through the reinforce discount event. The
						// discounted value is both displayed and kept as the maximum for refunds.
						_arrMaxConsumePrice[i] = MonoSingleton<DataManager, DontDestroyable>.inst.GetEventDiscountCost(eRealTimeEventType.CostChange_SkillReinforeDiscount, _arrMaxConsumePrice[i]);
						
						_arrTxtConsumePrice[i].text = _arrMaxConsumePrice[i].ToStringMoney();
					}
				}
			}
		}
		#endregion
		
		public void ProcessSkillReinforce(PKTSkillReinforceResult pktRecv_)
		{
			// Switches the confirm view into its processing state by hiding the buttons and the
			// per-material cost widgets before the effect animation starts.
			_txtProcessing.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20058);
			
			_btnCancel.gameObject.Hide();
			_btnConfirm.gameObject.Hide();
			
			for (int i = 0; i < _arrTxtSuccessRate.Length; ++i)
			{
				_arrTxtSuccessRate[i].gameObject.Hide();
				_arrTxtConsumePrice[i].gameObject.Hide();
				_arrImgSuccessGold[i].gameObject.Hide();
			}
			
			// PlaySkillReinforce runs as a coroutine, so this method returns before the animations
			// finish.
			StartCoroutine(PlaySkillReinforce(pktRecv_));
		}
		
		#region [Process Skill Engine]
		IEnumerator ProcessPlay()
		{
			yield return new WaitForEndOfFrame();
			
			_tmConfirmRoot.Show();
			_tmResultRoot.Hide();
			
			// Material i comes from the i-th storage id, looked up through the skill upgrade
			// panel. The list must hold at most six ids to fit the slot arrays.
			for (int i = 0; i < _listStorageId.Count; ++i)
			{
				cSkillData mySkillData = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.FindSkillEntityData(_listStorageId[i]);
				_arrMtrlSkillData[i] = mySkillData;
				
				_arrMtrlEntrySkillSlot[i].Setup(mySkillData);
				_arrMtrlEntrySkillSlot[i].Show();
				
				_arrTxtSuccessRate[i].gameObject.Show();
				_arrTxtConsumePrice[i].gameObject.Show();
				_arrImgSuccessGold[i].gameObject.Show();
			}
			
			// Slots past the material count are hidden and their maximum price is zeroed, so no
			// stale price remains in unused slots.
			for (int i = _listStorageId.Count; i < _arrTxtSuccessRate.Length; ++i)
			{
				_arrTxtSuccessRate[i].gameObject.Hide();
				_arrTxtConsumePrice[i].gameObject.Hide();
				_arrImgSuccessGold[i].gameObject.Hide();
				
				_arrMaxConsumePrice[i] = 0;
			}
			
			_btnCancel.gameObject.Show();
			_btnConfirm.gameObject.Show();
			
			_txtProcessing.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20053);
			_txtConsumePrice.text = "0";
			_txtReturnPrice.text = "0";
			
			//Left Skill Info
			for (int i = 0; i < _arrMtrlEntrySkillSlot.Length; ++i)
			{
				if(_arrMtrlEntrySkillSlot[i].IsShow)
				{
					cSkillData skillData = _arrMtrlEntrySkillSlot[i].SkillData;
					// The rate row is chosen by the material's grade and the column by the
					// target's grade, so a grade-3 target reads TargetSkill_Grade[2] of each
					// material's row.
					int targetGradeIdx = _curSkillData.Grade -1;
					
					SkillReinforce_RateData	skillReinforceRateInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_REINFORCE_RATE.GetData(skillData.Grade);
					
					if (i == 0)
					{
						// Table rates are divided by 100 for display, so a value of 2500 shows as
						// 25%. Only the first slot also shows the target's accumulated reward rate
						// text.
						_arrTxtSuccessRate[i].text = (skillReinforceRateInfoData.TargetSkill_Grade[targetGradeIdx] / 100) + "%" + " (+" + _curSkillData.ReinforcementRewardRateText + "%)";
					}
					else
					{
						_arrTxtSuccessRate[i].text = (skillReinforceRateInfoData.TargetSkill_Grade[targetGradeIdx] / 100) + "%";
					}

					int nextReinforce = _curSkillData.ReinforcementLevel + (1 + i);
					if (_curSkillData.MaxReinforce <= nextReinforce)
					{
						nextReinforce = _curSkillData.MaxReinforce;
					}
					
					_arrMaxConsumePrice[i] = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_REINFORCE_PRICE.CalcSkillReinforcePrice(_curSkillData.Grade, nextReinforce);
					_arrMaxConsumePrice[i] = MonoSingleton<DataManager, DontDestroyable>.inst.GetEventDiscountCost(eRealTimeEventType.CostChange_SkillReinforeDiscount, _arrMaxConsumePrice[i]);
					
					_arrTxtConsumePrice[i].text = _arrMaxConsumePrice[i].ToStringMoney();
				}
			}
			
			//Right Skill Info
			Txt_SkillInfoData skillTxtInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_SKILL_INFO.GetTxt_SkillInfoData(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel);
			
			_txtBeforeDesc.text = skillTxtInfoData.Des;
			_txtBeforeReinforce.text = "+" + _curSkillData.ReinforcementLevel + " (" + _curSkillData.ReinforcementRewardRateText + "%)";
			_txtBeforeHealth.text = MonoSingleton<DataManager, DontDestroyable>.inst.CalcHealthForSkill(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel, _curSkillData.TotalLevel).ToString("N0");
			_txtBeforeAttack.text = MonoSingleton<DataManager, DontDestroyable>.inst.CalcAttackForSkill(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel, _curSkillData.TotalLevel).ToString("N0");
			_txtBeforeDefence.text = MonoSingleton<DataManager, DontDestroyable>.inst.CalcDefenceForSkill(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel, _curSkillData.TotalLevel).ToString("N0");
			
			//After Skill Info
			_txtAfterDesc.text = string.Empty;
			// The after column stays at "?" until a processed material fills it.
			// PlaySkillReinforce uses that marker to detect that no stats changed.
			_txtAfterReinforce.text = "?";
			_txtAfterHealth.text = "?";
			_txtAfterAttack.text = "?";
			_txtAfterDefence.text = "?";
			
			// From here on, MainUpdate reprices the shown slots every frame.
			_isProcessPlay = true;
		}
		
		IEnumerator PlayProcessSound()
		{
			// The effect sound starts with the animation. Each material sound follows after 0.24 s
			// and then 0.058 s apart, so three materials sound at about 0.298, 0.356 and 0.414 s.
			_sfxProcessPlay = _animMaterialItem.GetComponent<PlaySound>().SimpleSound;
			_sfxProcessPlay.PlaySound(string.Empty);
						
			yield return new WaitForSeconds (0.24f);
			
			for (int i = 0; i < _listStorageId.Count; ++i)
			{
				yield return new WaitForSeconds (0.058f);
				
				_sfxProcessEntity = _arrMtrlEntrySkillSlot[i].GetComponent<PlaySound>().SimpleSound;
				_sfxProcessEntity.PlaySound(string.Empty);
			}
		}
		
		IEnumerator PlayResultSound()
		{
			_sfxResultPlay = _tmResultRoot.GetComponent<PlaySound>().SimpleSound;
			_sfxResultPlay.PlaySound(string.Empty);
			
			for (int i = 0; i < _listStorageId.Count; ++i)
			{
				// The first material sound waits a third of a second after the result sound, and
				// each later one waits a sixth. Three materials therefore sound at about 0.33, 0.5
				// and 0.67 s.
				if (i == 0)
				{
					yield return new WaitForSeconds (0.33333334f);
					
					_sfxResultEntity = _arrResultMtrlSkillView[i].GetComponent<PlaySound>().SimpleSound;
					_sfxResultEntity.PlaySound(string.Empty);
				}
				else
				{
					yield return new WaitForSeconds (0.16666667f);
					
					_sfxResultEntity = _arrResultMtrlSkillView[i].GetComponent<PlaySound>().SimpleSound;
					_sfxResultEntity.PlaySound(string.Empty);
				}
			}
		}
		
		IEnumerator PlaySkillReinforce(PKTSkillReinforceResult pktRecv_)
		{
			// consumePrice sums the gold actually charged, and returnPrice sums the gold refunded
			// against each slot's maximum from the confirm view.
			int consumePrice = 0;
			int returnPrice = 0;
			
			// The level and the reward rate run forward material by material, starting from the
			// target's current values.
			int newReinforceLevel = _curSkillData.ReinforcementLevel;
			int totalReinforceRate = _curSkillData.ReinforcementRewardRate;
			
			// These are the baselines for the displayed stat gains, and they move forward after
			// each processed material.
			float firstHealth = _curSkillData.CalcHealth;
			float firstAttack = _curSkillData.CalcAttack;
			float firstDefence = _curSkillData.CalcDefence;
			
			// Clearing the flags stops results from an earlier reinforce in this popup from
			// showing success FX.
			System.Array.Clear(_arrReinforceResult, 0, _arrReinforceResult.Length);
			
			for (int i = 0; i < _listStorageId.Count; ++i)
			{
				// The result map is keyed by material index as a string, such as "0" and "1". An
				// index without a key takes the failure branch and is fully refunded.
				if(pktRecv_.MaterialSkillReinforceResultMap.ContainsKey(i.ToString()))		//강화 처리된 재료
				{
					// The charge uses the level reached so far plus one, capped at MaxReinforce,
					// instead of the confirm view's level plus i + 1. For example, if slot 1 was
					// priced at step 5 but the level is still 3, it is charged at step 4 and the
					// price difference is refunded.
					int nextReinforce = (_curSkillData.MaxReinforce <= (newReinforceLevel + 1)) ? _curSkillData.MaxReinforce : (newReinforceLevel + 1);
					int curConsumePrice = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_REINFORCE_PRICE.CalcSkillReinforcePrice(_curSkillData.Grade, nextReinforce);
					
					curConsumePrice = MonoSingleton<DataManager, DontDestroyable>.inst.GetEventDiscountCost(eRealTimeEventType.CostChange_SkillReinforeDiscount, curConsumePrice);

					consumePrice += curConsumePrice;
					returnPrice += (_arrMaxConsumePrice[i] - curConsumePrice);

					_arrResultTxtConsumePrice[i].text = curConsumePrice.ToStringMoney();

					ReinforceResultData resultData = pktRecv_.MaterialSkillReinforceResultMap[i.ToString()];

					
					//증가 단계 있을 때
					if(1 <= resultData.ReinforcementLevel)			
					{
						//강화 보상율 차감
						_curSkillData.ReinforcementRewardRate = 0;
						totalReinforceRate = 0;
						
						//강화 단계
						newReinforceLevel += resultData.ReinforcementLevel;
						
						// Shows newReinforceLevel - 1 and newReinforceLevel, for example "4 > 5"
						// after reaching level 5.
						_arrResultTxtSuccessRate[i].text = (newReinforceLevel - 1) + " > " + newReinforceLevel;
						_arrReinforceResult[i] = true;
					}
					else	//없을 때
					{
						//보상율
						totalReinforceRate += resultData.RewardRate;
						
						_arrResultTxtSuccessRate[i].text = "(+" + (totalReinforceRate / 100.0f).ToString("N0") + "%)";
						_arrReinforceResult[i] = false;
					}
					
					//강화 이후 스킬 정보
					Txt_SkillInfoData skillTxtInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_SKILL_INFO.GetTxt_SkillInfoData(_curSkillData.SkillIndex, newReinforceLevel);
					
					_txtAfterDesc.text = skillTxtInfoData.Des;
					_txtAfterReinforce.text = "+" + newReinforceLevel;
					
					//강화 데이터 설정
					SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(_curSkillData.SkillIndex, newReinforceLevel);
					// Setup with the new level's table data makes the Calc properties below return
					// the upgraded stats.
					_curSkillData.Setup(skillInfoData);
					
					float curHealth = _curSkillData.CalcHealth;
					float curAttack = _curSkillData.CalcAttack;
					float curDefence = _curSkillData.CalcDefence;

					// Each gain is measured against the baselines, which move forward after every
					// processed material. The text left after the loop therefore shows only the
					// last processed material's gain.
					_txtAfterHealth.text = curHealth.ToString("N0") + "<color=#64c819>(+" + (int)(curHealth - firstHealth) + ")</color>";
					_txtAfterAttack.text = curAttack.ToString("N0") + "<color=#64c819>(+" + (int)(curAttack - firstAttack) + ")</color>";
					_txtAfterDefence.text = curDefence.ToString("N0") + "<color=#64c819>(+" + (int)(curDefence - firstDefence) + ")</color>";
											
					firstHealth = curHealth;
					firstAttack = curAttack;
					firstDefence = curDefence;
				}
				else	//강화 실패
				{
					// A failed material costs nothing, and its whole maximum price is refunded.
					returnPrice += _arrMaxConsumePrice[i];
					consumePrice += 0;

					_arrResultTxtSuccessRate[i].text = "-";
					_arrResultTxtConsumePrice[i].text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20060);

					_arrReinforceResult[i] = false;
				}

				// The confirm view's totals are refreshed after each material, so they end as the
				// sums over all materials.
				_txtReturnPrice.text = returnPrice.ToStringMoney();
				_txtConsumePrice.text = consumePrice.ToStringMoney();
			}
			
			//재료 스킬 데이터
			for (int i = 0; i < _listStorageId.Count; ++i)
			{
				// The material views are filled from the skill upgrade panel's data before those
				// materials are removed further down.
				cSkillData mySkillData = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.FindSkillEntityData(_listStorageId[i]);
				
				_arrResultMtrlSkillView[i].Setup(mySkillData);
				_arrResultMtrlSkillView[i].DisableButton();
				_arrResultMtrlSkillView[i].Show();
				
				if (_arrReinforceResult[i])
				{
					_arrResultGoFx[i].gameObject.Show();
				}
				else
				{
					_arrResultGoFx[i].gameObject.Hide();
				}
				
				_arrResultTxtSuccessRate[i].gameObject.Show();
				_arrResultTxtConsumePrice[i].gameObject.Show();
			}
			
			// Result FX and cost widgets past the material count are hidden.
			for (int i = _listStorageId.Count; i < _arrResultTxtSuccessRate.Length; ++i)
			{
				_arrResultGoFx[i].gameObject.Hide();
				
				_arrResultTxtSuccessRate[i].gameObject.Hide();
				_arrResultTxtConsumePrice[i].gameObject.Hide();
			}
			
			// The result view copies the final totals and the after texts from the confirm view.
			_txtResultConsumePrice.text = _txtConsumePrice.text;
			_txtResultReturnPrice.text = _txtReturnPrice.text;
			
			_txtResultDesc.text = _txtAfterDesc.text;
			// The result shows the final level and the running reward rate divided by 100, so
			// level 5 with 1500 reads "+5 (15%)".
			_txtResultReinforce.text = "+" + newReinforceLevel + " (" + (totalReinforceRate / 100.0f).ToString("N0") + "%)";
			
			//생명력, 공격력, 방어력
			_txtResultHealth.text = (_txtAfterHealth.text != "?") ? _txtAfterHealth.text : (_txtBeforeHealth.text + "<color=#64c819>(+0)</color>");
			_txtResultAttack.text = (_txtAfterAttack.text != "?") ? _txtAfterAttack.text : (_txtBeforeAttack.text + "<color=#64c819>(+0)</color>");
			_txtResultDefence.text = (_txtAfterDefence.text != "?") ? _txtAfterDefence.text : (_txtBeforeDefence.text + "<color=#64c819>(+0)</color>");

			//보유 골드
			MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(pktRecv_.Gold);
			
			//강화 스킬 정보 업데이트
			_curSkillEntity.ApplyReinforce(newReinforceLevel, totalReinforceRate);
			
			//강화된 스킬에 대한 정보 업데이트
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ApplySkillEntry(_curSkillEntity.SkillData);

			//강화 결과 스킬 데이터
			_resultSkillView.Setup(_curSkillData, null);
			_resultSkillView.DisableButton();
			
			//재료로 사용한 스킬 제거			
			for (int i = 0; i < pktRecv_.MaterialSkillReinforceResultMap.Count; ++i)
			{
				ReinforceResultData data =  pktRecv_.MaterialSkillReinforceResultMap[i.ToString()];
				MonoSingleton<GameManager, DontDestroyable>.inst.RemoveSkillEntity(data.SkillStorageSlotId);
			}
			
			// 강화 완료된 스킬 인덱스 저장. (튜토리얼)
			MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialSkillMaxReinforce(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel);
			
			//-------------------------------------------------------------------------------------
			//Play Effect Animation
			string animName = "Anim_Popup_SkillReinforce_Event_01";
			// Setting the wrap mode to Once and calling Stop before Play restarts the clip from
			// its start and lets it end.
			_animMaterialItem[animName].wrapMode = WrapMode.Once;
			_animMaterialItem.Stop(animName);
			_animMaterialItem.Play(animName);
			
			StartCoroutine(PlayProcessSound());
			
			// The result view opens only after the effect clip's full length has passed.
			yield return new WaitForSeconds(_animMaterialItem[animName].length);
			
			_tmResultRoot.gameObject.Show();
			
			StartCoroutine(PlayResultSound());
			
			// The back button is re-enabled and _isDoneReinforce is set only after the result open
			// clip plus 0.25 s. Only from then on does Hide run the result OK path.
			yield return new WaitForSeconds(_tmResultRoot.animation["Anim_Popup_SkillReinforce_Result_Open_01"].length + 0.25f);
			
			MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
			_isDoneReinforce = true;
		}
		#endregion
		
		#region [BtnFunc]
		/// <summary>
		/// 버튼 - 취소
		/// </summary>
		public void OnClick_BtnCancel()
		{
			// Cancel only closes the popup, and no request is sent.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
		}
		
		/// <summary>
		/// 버튼 - 확인. 강화 시작
		/// </summary>
		public void OnClick_BtnConfirmStart()
		{
			// The back button is disabled first. The request is then skipped while a packet is
			// being sent and the back button is not enabled.
			MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
			
			if(MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket && !MonoSingleton<UIManager, DontDestroyable>.inst.IsEnableBackButton)
			{
				return;
			}
			
			// The material slots are passed to the skill upgrade panel, which sends the request.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillUpgrade.SendPkt_SkillReinforce(_arrMtrlEntrySkillSlot);
		}
		
		/// <summary>
		/// 버튼 - 강화 결과 OK
		/// </summary>
		void OnClick_BtnConfirmResult()
		{
			// This flag is set first, so a Hide call during the steps below does not call this
			// method again.
			_isClickConfirmResult = true;
			
			// Closes the popup, marks the detail panel dirty and goes back one panel. The skill
			// main panel is then reset and reselects the reinforced skill.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillDetail.SetDirty();
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.BackwardPanel();
			
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ResetSkillTask();
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetupCurSelectSkill(_curSkillData);
			
			MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
		}
		#endregion
	}
}
