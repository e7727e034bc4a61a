/*
 * Shows the detail view for one selected skill in the lobby: its card illustration, level, deck
 * mark, lock state and a set of action buttons whose visibility and enabled state follow the
 * skill's use type, reinforce type, grade, lock and slot state. Awake caches child objects and
 * wires handlers, Load then creates the card and deck-mark entries, Init takes the skill data from
 * the caller's entity or slot and marks the panel dirty, and Show rebuilds the views only while
 * dirty. Most action buttons check the skill against table data, then hand off to the skill main
 * panel by setting its task state, opening an upgrade panel or popup, or reporting a button state
 * before closing. The lock button sends a packet and refreshes the lock display when the server
 * reports success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Packet;
using Packet.DataType;

namespace DORTATIA
{
	//==========================================================
	// 스킬 상세 패널.
	//==========================================================
	public class UIPanel_SkillDetail : UIPanel
	{
		//==========================================================
		// 직렬화 필드.
		//==========================================================
		[SerializeField]
		Transform _tmSkillCardRoot = null;	// 스킬 카드 일러스트 루트.
		/// <summary>
		/// Created in Load, not in Awake; UpdateSkillCardView loads and sets it up, so Load must
		/// finish before the panel is shown.
		/// </summary>
		[SerializeField]
		UIEntry_SkillCard _entrySkillCard = null;	// 스킬 카드 엔트리.
		/// <summary>
		/// Taken from the card root in CachingObjects, so UpdateSkillDetailView can put the card
		/// back after moving it to the origin.
		/// </summary>
		[SerializeField]
		Vector3 _vecSkillCardOrgPos = Vector3.zero;	// 스킬 카드 원래 포지션.

		[SerializeField]
		Text _txtLevel = null;	// 레벨 텍스트.
		[SerializeField]
		Text _txtMaxLevel = null;	// 최대 레벨 텍스트.
		[SerializeField]
		Transform _tmSkillInfoView = null;	// 스킬 정보 뷰.
		[SerializeField]
		Transform _tmDeckSetMarkRoot = null;	// 덱 등록 마크 루트.
		/// <summary>
		/// Reset to null in CachingObjects and created in Load; UpdateSkillInfoView calls Setup on
		/// it in the branch that shows the deck-mark root.
		/// </summary>
		[SerializeField]
		UIEntry_DeckSetMark _entryDeckSetMark = null;	// 덱 등록 마크 엔트리.
		[SerializeField]
		Button _btnReinforce = null;	// 강화 버튼.
		[SerializeField]
		Button _btnEvolution = null;	// 진화 버튼.
		[SerializeField]
		Button _btnUltimateReinforce = null;	// 궁극 강화 버튼.
		[SerializeField]
		Button _btnSynthesis = null;	// 합성 버튼.
		[SerializeField]
		Button _btnTranscend = null;	// 초월 버튼.
		[SerializeField]
		Button _btnAwaken = null;	// 각성 버튼.
		[SerializeField]
		Button _btnSell = null;	// 판매 버튼.
		[SerializeField]
		Button _btnEquip = null;	// 장착 버튼.
		[SerializeField]
		Button _btnUnequip = null;	// 해제 버튼.
		[SerializeField]
		Button _btnMove = null;	// 이동 버튼.
		[SerializeField]
		Button _btnCraft = null;	// 제작 버튼.
		[SerializeField]
		Text _txtCraftPrice = null;	// 제작 가격 텍스트.
		[SerializeField]
		Button _btnAllUnequip = null;	// 전체 해제 버튼.
		[SerializeField]
		Button _btnSkillGain = null;	// 스킬 획득 버튼.
		[SerializeField]
		Button _btnSkillForum = null;	// 스킬 포럼 버튼.
		[SerializeField]
		Button _btnFriendClose = null;	// 터치 닫기 버튼.

		[SerializeField]
		Image _imgLock = null;	// 잠금 아이콘 이미지.
		[SerializeField]
		Text _txtLock = null;	// 잠금 버튼 텍스트.

		/// <summary>
		/// Set from the first Init argument; UpdateButton switches on it to choose the equip,
		/// unequip and move buttons.
		/// </summary>
		[SerializeField]
		eSkillEntrySelect _skillEntitySelect = eSkillEntrySelect.None;	// 선택 상태.
		/// <summary>
		/// Taken from the entity or slot passed to Init; almost every view update and click handler
		/// reads it, so it must be set before Show or any click.
		/// </summary>
		[SerializeField]
		cSkillData _curSkillData = null;	// 스킬 데이터.
		/// <summary>
		/// Set only when Init receives a third argument.
		/// </summary>
		int _stageInfoDataIndex = 0;	// 스테이지 정보 데이터 인덱스.
		//==========================================================



		//==========================================================
		// 로컬 함수.
		//==========================================================
		protected override void Awake()
		{
			base.Awake();

			// Runs once per panel instance, so every child lookup and AddEvent binding is done a
			// single time, not on each Show.
			CachingObjects();	// 오브젝트 캐싱.
		}

		/// <summary>
		/// 오브젝트 캐싱.
		/// </summary>
		void CachingObjects()
		{
			// 스킬 카드 일러스트.
			_tmSkillCardRoot = Find("Panel_SkillCardIllust");
			// Read before any refresh, while the root is still at its authored position.
			_vecSkillCardOrgPos = _tmSkillCardRoot.localPosition;

			Transform tmSkillInfoView = Find("Panel_SkillCardInfo");
			// Kept in a field so UpdateSkillDetailView can show or hide the whole info block at
			// once.
			_tmSkillInfoView = tmSkillInfoView;

			_txtLevel = tmSkillInfoView.Find<Text>("Panel_Top/Text_LevelValue");
			_txtMaxLevel = tmSkillInfoView.Find<Text>("Panel_Top/Text_LevelMaxValue");

			_tmDeckSetMarkRoot = tmSkillInfoView.Find("Group_DeckSetMarkRoot");
			// Set to null here; Load builds the real entry under _tmDeckSetMarkRoot.
			_entryDeckSetMark = null;

			// 강화.
			_btnReinforce = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_Reinforce");
			_btnReinforce.AddEvent(OnClick_BtnReinforce);
			
			// 진화.
			_btnEvolution = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_Evolution");
			_btnEvolution.AddEvent(OnClick_BtnEvolution);

			// 궁극 강화.
			_btnUltimateReinforce = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_UltimateReinforce");
			_btnUltimateReinforce.AddEvent(OnClick_BtnUltimateReinforce);

			// 합성.
			_btnSynthesis = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_Synthesis");
			_btnSynthesis.AddEvent(OnClick_BtnSynthesis);

			// 초월.
			_btnTranscend = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_Transcend");
			_btnTranscend.AddEvent(OnClick_BtnTranscend);

			// 각성.
			_btnAwaken = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_Awaken");
			_btnAwaken.AddEvent(OnClick_BtnAwaken);
			// Hidden from the start, and UpdateButton hides it again on the non-material path, so
			// it never becomes visible through this panel.
			_btnAwaken.Hide();

			// 판매.
			_btnSell = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_Sell");
			_btnSell.AddEvent(OnClick_BtnSell);

			// 장착.
			_btnEquip = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_SkillEquip");
			_btnEquip.AddEvent(OnClick_BtnEquip);

			// 해제.
			_btnUnequip = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_SkillRelease");
			_btnUnequip.AddEvent(OnClick_BtnUnequip);

			// 이동.
			_btnMove = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_SkillMove");
			_btnMove.AddEvent(OnClick_BtnMove);

			// 제작 스킬 전용 버튼.
			_btnCraft = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_SkillCraft");
			_btnCraft.AddEvent(OnClick_BtnCraft);

			// Price label inside the craft button; UpdateSkillInfoView fills it only for skills
			// used as making material.
			_txtCraftPrice = tmSkillInfoView.Find<Text>("Panel_Bottom/Button_SkillCraft/Text_GoldValue");

			// 전체 해제.
			_btnAllUnequip = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_Dissolve");
			_btnAllUnequip.AddEvent(OnClick_BtnAllUnequip);

			// 획득.
			_btnSkillGain = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_Get");
			_btnSkillGain.AddEvent(OnClick_BtnSkillGain);

			// 포럼.
			_btnSkillForum = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_SkillForum");
			_btnSkillForum.AddEvent(OnClick_BtnSkillForum);

			// 닫기.
			Button btnClose = tmSkillInfoView.Find<Button>("Button_Close");
			btnClose.AddEvent(OnClick_BtnClose);

			// 잠금/해제.
			Button btnLock = tmSkillInfoView.Find<Button>("Panel_Bottom/Button_Lock");
			// Local variable, since UpdateLock reaches the button through _txtLock's parent
			// instead of holding a reference to it.
			btnLock.AddEvent(OnClick_BtnSkillLock);

			_imgLock = tmSkillInfoView.Find<Image>("Panel_Bottom/Button_Lock/Image_Lock");
			_txtLock = tmSkillInfoView.Find<Text>("Panel_Bottom/Button_Lock/Text");

			// 터치 닫기.
			_btnFriendClose = Find<Button>("Button_CloseTouch");
			// Full-area touch button sharing the close handler; UpdateSkillDetailView shows it
			// whenever the info block is hidden, so tapping anywhere still closes the panel.
			_btnFriendClose.AddEvent(OnClick_BtnClose);

			// 변수 초기화.
			_curSkillData = null;
		}

		/// <summary>
		/// 로드.
		/// </summary>
		public override IEnumerator Load(params object[] args_)
		{
			// 스킬 카드 엔트리.
			{
				// Waits for the entry asset to load before creating an instance, because
				// InstantEntry is called right after.
				yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_SkillCard>());

				// 객체 생성.
				_entrySkillCard = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_SkillCard>();
				// Moves the new card under the illustration root; SetAsFirstSibling then places it
				// first among that root's children.
				_entrySkillCard.ResetTM(_tmSkillCardRoot);
				_entrySkillCard.SetAsFirstSibling();
				_entrySkillCard.Show();
			}

			// 덱 등록 상태 마크 엔트리.
			{
				// Same two-step pattern as the card: the asset is loaded first, then an instance
				// is created for the deck-mark root.
				yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_DeckSetMark>());

				// 객체 생성.
				_entryDeckSetMark = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_DeckSetMark>();
				_entryDeckSetMark.ResetTM(_tmDeckSetMarkRoot);
				_entryDeckSetMark.SetSizeDeltaToOne();
				_entryDeckSetMark.Show();
			}
		}

		/// <summary>
		/// 초기화.
		/// </summary>
		public override void Init(params object[] args_)
		{
			base.Init(args_);

			// The caller must pass at least two arguments: the selection state first, then either
			// a UIEntry_SkillEntity or a UIEntry_SkillSlot.
			_skillEntitySelect = (eSkillEntrySelect)args_[0];
			UIEntry_SkillEntity uiSkill = args_[1] as UIEntry_SkillEntity;
			// Both casts use 'as', so at most one of them is non-null; if args_[1] is neither
			// type, _curSkillData keeps the value from the previous Init.
			UIEntry_SkillSlot uiSlot = args_[1] as UIEntry_SkillSlot;
			if (args_.Length >= 3)
			{
				// A boxed int unboxes into the nullable; any other object gives null and the index
				// becomes -1. With fewer than three arguments the old index stays.
				int? nValue = args_[2] as int?;
				_stageInfoDataIndex = nValue != null ? nValue.Value : -1;
			}

			if (null != uiSkill)
			{
				_curSkillData = uiSkill.SkillData;
			}
			else if (null != uiSlot)
			{
				_curSkillData = uiSlot.SkillData;
			}

			// Marks the panel so the next Show rebuilds every view from the new skill data.
			SetDirty();
		}

		/// <summary>
		/// 보여준다.
		/// </summary>
		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();

			// The skill illustration camera is turned on at every Show and turned off again in
			// Hide.
			MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.ShowSkillIllustCamera();

			// Showing the panel again without a new Init skips the rebuild and keeps the previous
			// contents.
			if (IsDirty)
			{
				// 스킬 상세 뷰.
				UpdateSkillDetailView();

				// 스킬 카드 뷰.
				StartCoroutine(UpdateSkillCardView());

				// 스킬 정보 뷰.
				UpdateSkillInfoView();

				// 버튼 상태 갱신.
				UpdateButton();
				
				// 잠금 상태 갱신.
				UpdateLock();

				// Cleared only after every update has run, so a later Show without Init does not
				// rebuild.
				IsDirty = false;
			}
		}

		/// <summary>
		/// 숨긴다.
		/// </summary>
		public override void Hide()
		{
			// Turns off the camera before the base hide, pairing with the ShowSkillIllustCamera
			// call in Show.
			MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.HideSkillIllustCamera();
			base.Hide();
		}

		/// <summary>
		/// 백.
		/// </summary>
		public override void Back()
		{
			// 스킬 메인 패널이 있고 진행 중인 작업이 없으면 스킬 작업을 리셋한다.
			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.SkillMain))
			{
				// The main panel's task is reset only when no reinforce, synthesis or other task
				// was started, so a task set by a button click is kept.
				if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SkillTaskState == eSkillTaskState.None) {
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ResetSkillTask();
				}
			}
			// Back only hides the panel; it does not send the Close state to the main panel as
			// OnClick_BtnClose does.
			Hide();
		}

		/// <summary>
		/// 종료.
		/// </summary>
		public override void Final(params object[] args_)
		{
			// Checked before the base Final runs. When the craft popup is current, Stop is called
			// and then OnClick_BtnCraft, which opens the craft popup through UIManager.
			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPopupType == eUIPopupType.SkillCraft)
			{
				Stop();

				OnClick_BtnCraft();
			}

			base.Final(args_);
		}

		/// <summary>
		/// 스킬 상세 뷰 갱신.
		/// </summary>
		void UpdateSkillDetailView()
		{
			// The info block with its buttons is shown only when IsUnvisited is true, the previous
			// panel is none of StoryDungeon, CollectingDungeon, TabooTower, ExamTower or
			// GuildRace, and the current popup is not StageStartDetail. Every other case hides the
			// block, moves the card to the origin and shows the touch-close button.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				// 둘러보기.
				if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType         != eUIPanelType.StoryDungeon &&
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType         != eUIPanelType.CollectingDungeon &&
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType         != eUIPanelType.TabooTower &&
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType         != eUIPanelType.ExamTower &&
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType         != eUIPanelType.GuildRace)
				{
					if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPopupType != eUIPopupType.StageStartDetail)
					{
						_btnFriendClose.Hide();
						_tmSkillInfoView.Show();
						// Puts the card back at the position cached in CachingObjects, beside the
						// info block.
						_tmSkillCardRoot.localPosition = _vecSkillCardOrgPos;
					}
					else
					{
						_btnFriendClose.Show();
						_tmSkillInfoView.Hide();
						// Moves the card to the origin, since no info block is shown next to it.
						_tmSkillCardRoot.localPosition = Vector3.zero;
					}
				}
				else
				{
					_btnFriendClose.Show();
					_tmSkillInfoView.Hide();
					_tmSkillCardRoot.localPosition = Vector3.zero;
				}
			}
			else
			{
				_btnFriendClose.Show();
				_tmSkillInfoView.Hide();
				_tmSkillCardRoot.localPosition = Vector3.zero;
			}
		}

		/// <summary>
		/// 스킬 카드 뷰 갱신.
		/// </summary>
		IEnumerator UpdateSkillCardView()
		{
			// 로드 코루틴.
			yield return StartCoroutine(_entrySkillCard.Load(_curSkillData));

			// 세팅.
			_entrySkillCard.Setup(_curSkillData);
		}

		/// <summary>
		/// 스킬 정보 뷰 갱신.
		/// </summary>
		void UpdateSkillInfoView()
		{
			// 덱 등록 마크.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited)
			{
				// Uses the same IsUnvisited flag as UpdateSkillDetailView, so the deck mark
				// appears in the case where the info block can be shown.
				_tmDeckSetMarkRoot.Show();
				_entryDeckSetMark.Setup(_curSkillData);
			}
			else
			{
				_tmDeckSetMarkRoot.Hide();
			}

			// 레벨.
			_txtLevel.text = _curSkillData.Level.ToString();
			// Shows current and total max level as two labels, for example Level 12 and
			// TotalMaxLevel 40 give "12" and " / 40".
			_txtMaxLevel.text = " / " + _curSkillData.TotalMaxLevel.ToString();

			// 제작 전용 정보.
			if (_curSkillData.SkillInfoData.UseType == eSkillUseType.Material &&
				_curSkillData.SkillInfoData.Material_Type == Packet.DataType.eMaterialType.MakingMaterial)
			{
				// 테이블 데이터.
				Skill_CraftInfoData skillCraftInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_CRAFT.GetData(_curSkillData.SkillIndex);

				// 텍스트.
				_txtCraftPrice.text = skillCraftInfoData.Craft_Price.ToStringMoney();
			}
		}

		/// <summary>
		/// 버튼 상태 갱신.
		/// </summary>
		void UpdateButton()
		{
			// 제작 스킬 재료.
			if (_curSkillData.IsUseType_MakingMaterial)
			{
				// Making-material branch: reinforce is visible but disabled, craft is the only
				// usable action, and synthesis is disabled with its visibility left as it was.
				_btnReinforce.DisableEx();
				_btnSynthesis.DisableEx();

				_btnReinforce.Show();
				_btnEvolution.Hide();
				_btnUltimateReinforce.Hide();
				_btnEquip.Hide();
				_btnUnequip.Hide();
				_btnMove.Hide();
				_btnCraft.Show();
				_btnAllUnequip.Hide();
				_btnAllUnequip.DisableEx();
			}
			// 강화 스킬 재료.
			else if (_curSkillData.IsUseType_ReinforceMaterial)
			{
				// Reinforce-material branch: reinforce, equip and all-unequip are visible but
				// disabled, and unequip, move and craft are hidden.
				_btnReinforce.DisableEx();
				_btnSynthesis.DisableEx();

				_btnReinforce.Show();
				_btnEvolution.Hide();
				_btnUltimateReinforce.Hide();
				_btnEquip.DisableEx();
				_btnEquip.Show();
				_btnAllUnequip.Show();
				_btnAllUnequip.DisableEx();
				_btnUnequip.Hide();
				_btnMove.Hide();
				_btnCraft.Hide();
			}
			else
			{
				// Regular skills start with reinforce, synthesis, equip and all-unequip enabled;
				// the checks below then adjust visibility by reinforce type, grade, lock and
				// selection.
				_btnReinforce.EnableEx();
				_btnSynthesis.EnableEx();
				_btnEquip.EnableEx();
				_btnAllUnequip.Show();
				_btnAllUnequip.EnableEx();

				// 강화.
				if (_curSkillData.IsReinforceType_Normal)
				{
					_btnReinforce.Show();
					_btnEvolution.Hide();
					_btnUltimateReinforce.Hide();
				}
				// 궁극 강화.
				else if (_curSkillData.IsReinforceType_Ultimate)
				{
					_btnReinforce.Hide();
					_btnEvolution.Hide();

					// Ultimate reinforce is shown only while the GameConfig content switch is on;
					// otherwise no upgrade button appears for this skill.
					if (GameConfig.OpenContents_SkillUltimateReinforce)
					{
						_btnUltimateReinforce.Show();
					}
					else
					{
						_btnUltimateReinforce.Hide();
					}
				}
				// 진화.
				else if (_curSkillData.IsEvolvable)
				{
					_btnReinforce.Hide();
					_btnEvolution.Show();
					_btnEvolution.EnableEx();
					// An evolvable skill whose table has no evolution target (index 0) shows the
					// evolution button disabled.
					if (_curSkillData.SkillInfoData.Evolution_Skill_Index == 0)
					{
						_btnEvolution.DisableEx();
					}
					_btnUltimateReinforce.Hide();
				}
				// 그 외.
				else
				{
					_btnReinforce.Hide();
					_btnEvolution.Hide();
					_btnUltimateReinforce.Hide();
				}

				// 합성.
				_btnSynthesis.Show();
				_btnTranscend.Hide();
				_btnAwaken.Hide();
				// At grade 6 synthesis is replaced by transcend, matching the click handlers:
				// synthesis refuses grade 6 and above, transcend refuses below 6.
				if (_curSkillData.Grade == 6)
				{
					_btnSynthesis.Hide();
					_btnTranscend.Show();
					_btnAwaken.Hide();
				}
				// Runs after the grade check, so a locked grade-5 skill shows synthesis disabled,
				// while at grade 6 the button is hidden whether enabled or not.
				if (_curSkillData.IsLock)
				{
					_btnSynthesis.DisableEx();
				}
				else
				{
					_btnSynthesis.EnableEx();
				}

				// 선택 상태.
				switch (_skillEntitySelect)
				{
				case eSkillEntrySelect.Entity:
					// A skill counts as placed only when it is equipped and has a slot id other
					// than -1. Example: IsSlotState_Equip true with CurSlotId -1 shows equip, not
					// unequip and move.
					if (_curSkillData.IsSlotState_Equip && _curSkillData.CurSlotId != -1)
					{
						_btnEquip.Hide();
						_btnUnequip.Show();
						_btnMove.Show();
						_btnCraft.Hide();
					}
					else
					{
						_btnEquip.Show();
						_btnUnequip.Hide();
						_btnMove.Hide();
						_btnCraft.Hide();
					}
					// All-unequip follows only the equip flag, so in the example above it is still
					// enabled even though equip is shown.
					if (_curSkillData.IsSlotState_Equip)
					{
						_btnAllUnequip.EnableEx();
					}
					else
					{
						_btnAllUnequip.DisableEx();
					}
					break;

				// Both slot selections mean the skill was opened from a slot, so unequip and move
				// are always offered.
				case eSkillEntrySelect.SlotActive:
				case eSkillEntrySelect.SlotPassive:
					_btnEquip.Hide();
					_btnUnequip.Show();
					_btnAllUnequip.EnableEx();
					_btnMove.Show();
					_btnCraft.Hide();
					break;
				}
			}
		}

		/// <summary>
		/// 잠금 상태 갱신.
		/// </summary>
		void UpdateLock()
		{
			// 제작 스킬 재료.
			if (_curSkillData.IsUseType_MakingMaterial)
			{
				// Hides the whole lock button, which is the parent of the lock text, for
				// making-material skills.
				_txtLock.transform.parent.Hide();
			}
			else
			{
				_txtLock.transform.parent.Show();
			}

			if (_curSkillData.IsLock)
			{
				// Label and icon come from the message table and common frame atlas and follow the
				// current IsLock value, so this method can run again after a lock change.
				_txtLock.text   = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25253);
				// 열쇠가 닫혔다는 것은 잠가 놓은 상태.
				_imgLock.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>("Frame_Icon_Lock2_Close", eUIAtlasType.Frame_Common);
			}
			else
			{
				_txtLock.text   = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25254);
				// 열쇠가 열렸다는 것은 잠궈두지 않은 상태.
				_imgLock.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>("Frame_Icon_Lock2_Open", eUIAtlasType.Frame_Common);
			}
		}
		//==========================================================



		//==========================================================
		// 버튼 이벤트.
		//==========================================================
		/// <summary>
		/// 닫기 버튼 클릭.
		/// </summary>
		public void OnClick_BtnClose()
		{
			// Reports the close to the skill main panel before this panel closes.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ProcessSkillDetailBtnState(eSkillDetailBtnState.Close);
			Close();
		}

		/// <summary>
		/// 강화 버튼 클릭.
		/// </summary>
		public void OnClick_BtnReinforce()
		{
			// 강화/진화/합성 완료 마크 처리.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetNewMark_SkillEntity();

			// 최대 강화 레벨에선 강화도 로직적으로 막아야 한다.
			SkillReinforce_PriceData priceData = MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_REINFORCE_PRICE.GetData(_curSkillData.ReinforcementLevel + 1);
			// Looks up the price row for the next reinforce level and takes the entry for the
			// current grade. Example: grade 3 at reinforce level 2 reads row 3, index 2; a value
			// of 0 or less stops with the max-level popup.
			int nIdx = priceData.TargetSkill_Grade[_curSkillData.Grade - 1];
			if (nIdx <= 0)
			{
				((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("강화 최대 레벨입니다.", null, null, null);
				return;
			}

			// 강화 작업 상태 설정.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SkillTaskState = eSkillTaskState.Reinforce;
			// The task state is set before the upgrade panel opens, and Back only resets the main
			// panel's task while this state is None.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillUpgrade, eSkillTaskState.Reinforce, _curSkillData);
		}

		/// <summary>
		/// 합성 버튼 클릭.
		/// </summary>
		public void OnClick_BtnSynthesis()
		{
			// 강화/진화/합성 완료 마크 처리.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetNewMark_SkillEntity();

			// 최대 등급에서는 추가 합성할 수 없다.
			if (_curSkillData.Grade >= 6)
			{
				((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("현재 선택하신 스킬은 최대 등급입니다.", null, null, null);
				// Checks run in a fixed order (grade, level, reinforce step, equip state) and the
				// first failure shows its popup and returns.
				return;
			}

			// 강화 스킬.
			{
				// 최대만 강화 가능하다.
				SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel);
				// Example: Level 29 with a table MaxLevel of 30 stops here; only a skill at both
				// max level and max reinforce step moves on.
				if (_curSkillData.Level < skillInfoData.MaxLevel)
				{
					((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("현재 선택하신 스킬은 최대 레벨이 아닙니다.", null, null, null);
					return;
				}
				if (_curSkillData.ReinforcementLevel < skillInfoData.MaxReinforce)
				{
					((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("현재 선택하신 스킬은 최대 강화 단계가 아닙니다.", null, null, null);
					return;
				}
			}

			// 장착 중.
			if (_curSkillData.IsSlotState_Equip)
			{
				((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("현재 장착 중입니다.", null, null, null);
				// An equipped skill cannot be used for synthesis even when it meets the level and
				// reinforce limits.
				return;
			}

			// 합성 작업 상태 설정.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SkillTaskState = eSkillTaskState.Synthesis;
			// The Synthesis task state is passed both to the main panel and as the opening
			// argument of the upgrade panel.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillUpgrade, eSkillTaskState.Synthesis, _curSkillData);
		}

		/// <summary>
		/// 진화 버튼 클릭.
		/// </summary>
		public void OnClick_BtnEvolution()
		{
			// 강화/진화/합성 완료 마크 처리.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetNewMark_SkillEntity();

			// 최대 등급에서는 추가 진화할 수 없다.
			if (_curSkillData.Grade >= 6)
			{
				((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("현재 선택하신 스킬은 최대 등급입니다.", null, null, null);
				// Same checks and order as synthesis, ending in the Evolution task instead.
				return;
			}

			// 진화 스킬.
			{
				// 최대만 진화 가능하다.
				SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel);
				if (_curSkillData.Level < skillInfoData.MaxLevel)
				{
					((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("현재 선택하신 스킬은 최대 레벨이 아닙니다.", null, null, null);
					return;
				}
				if (_curSkillData.ReinforcementLevel < skillInfoData.MaxReinforce)
				{
					((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("현재 선택하신 스킬은 최대 강화 단계가 아닙니다.", null, null, null);
					return;
				}
			}

			// 장착 중.
			if (_curSkillData.IsSlotState_Equip)
			{
				((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("현재 장착 중입니다.", null, null, null);
				return;
			}

			// 진화 작업 상태 설정.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SkillTaskState = eSkillTaskState.Evolution;
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillUpgrade, eSkillTaskState.Evolution, _curSkillData);
		}

		/// <summary>
		/// 초월 버튼 클릭.
		/// </summary>
		public void OnClick_BtnTranscend()
		{
			// 강화/진화/합성 완료 마크 처리.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetNewMark_SkillEntity();

			// 초월 대상은 최대 등급이어야 한다.
			if (_curSkillData.Grade < 6)
			{
				((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("현재 선택하신 스킬은 최대 등급이 아닙니다.", null, null, null);
				return;
			}



			// Transcend stops once the total max level reaches 40. Example: 39 goes on to the
			// upgrade panel, 40 shows the popup.
			if (_curSkillData.TotalMaxLevel >= 40)
			{
				((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("현재 선택하신 스킬은 최대 레벨을 더이상 초월할 수 없는 스킬입니다.", null, null, null);
				return;
			}
			

			// 초월 작업 상태 설정.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SkillTaskState = eSkillTaskState.Transcend;
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillUpgrade, eSkillTaskState.Transcend, _curSkillData);
		}

		/// <summary>
		/// 궁극 강화 버튼 클릭.
		/// </summary>
		public void OnClick_BtnUltimateReinforce()
		{
			// 강화/진화/합성 완료 마크 처리.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetNewMark_SkillEntity();

			// 궁극 강화 대상은 최대 등급이어야 한다.
			if (_curSkillData.Grade < 6)
			{
				((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("현재 선택하신 스킬은 최대 등급이 아닙니다.", null, null, null);
				return;
			}

			// 궁극 강화 스킬.
			{
				// 궁극 강화는 궁극 강화 타입일 때만 가능.
				SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel);
				// The reinforce type is read from the table row for the skill's current reinforce
				// step, not from the cached flags that UpdateButton uses.
				if (skillInfoData.UltimateReinforce != eReinforceType.UltimateReinforce)
				{
					((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup("궁극 강화 대상이 아닙니다.", null, null, null);
					return;
				}
			}

			// 궁극 강화 작업 상태 설정.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SkillTaskState = eSkillTaskState.UltimateReinforce;
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillUpgrade, eSkillTaskState.UltimateReinforce, _curSkillData);
		}

		/// <summary>
		/// 각성 버튼 클릭.
		/// </summary>
		public void OnClick_BtnAwaken()
		{
		}

		/// <summary>
		/// 판매 버튼 클릭.
		/// </summary>
		public void OnClick_BtnSell()
		{
			// 강화/진화/합성 완료 마크 처리.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetNewMark_SkillEntity();

			// 장착 중.
			if (_curSkillData.IsSlotState_Equip)
			{
				((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20047), null, null, null);
				// The equip check comes before the lock check, so a skill that is both equipped
				// and locked shows message 20047.
				return;
			}
			// 잠긴 상태.
			else if (_curSkillData.IsLock)
			{
				((UICanvas)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby).ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25255), null, null, null);
				return;
			}

			// 판매 진행.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.SkillSell, eSkillConfirmPopup.Sell, _curSkillData);
		}

		/// <summary>
		/// 장착 버튼 클릭.
		/// </summary>
		public void OnClick_BtnEquip()
		{
			// 강화/진화/합성 완료 마크 처리.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetNewMark_SkillEntity();

			// 액션.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ProcessSkillDetailBtnState(eSkillDetailBtnState.Equip);
			// Equip, unequip, move and all-unequip report their state to the skill main panel and
			// then close this panel.
			Close();
		}

		/// <summary>
		/// 해제 버튼 클릭.
		/// </summary>
		public void OnClick_BtnUnequip()
		{
			// 강화/진화/합성 완료 마크 처리.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetNewMark_SkillEntity();

			// 액션.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ProcessSkillDetailBtnState(eSkillDetailBtnState.Unequip);
			Close();
		}

		/// <summary>
		/// 이동 버튼 클릭.
		/// </summary>
		public void OnClick_BtnMove()
		{
			// 강화/진화/합성 완료 마크 처리.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetNewMark_SkillEntity();

			// 스킬 이동.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ProcessSkillDetailBtnState(eSkillDetailBtnState.Move);
			Close();
		}

		/// <summary>
		/// 제작 버튼 클릭.
		/// </summary>
		public void OnClick_BtnCraft()
		{
			// 강화/진화/합성 완료 마크 처리.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetNewMark_SkillEntity();

			// 진행.
			MonoSingleton<UIManager, DontDestroyable>.inst.OpenPopup(eUIPopupType.SkillCraft, eSkillConfirmPopup.Craft, _curSkillData);
		}

		/// <summary>
		/// 전체 해제 버튼 클릭.
		/// </summary>
		public void OnClick_BtnAllUnequip()
		{
			// 강화/진화/합성 완료 마크 처리.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetNewMark_SkillEntity();

			// 액션.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ProcessSkillDetailBtnState(eSkillDetailBtnState.AllUnequip);
			Close();
		}

		/// <summary>
		/// 획득 버튼 클릭.
		/// </summary>
		public void OnClick_BtnSkillGain()
		{
			// Shows the skill's DropPoint text from the localized table row for its index and
			// reinforce step, together with message 20965.
			MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_OneButton(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_SkillInfoData(_curSkillData.SkillIndex, _curSkillData.ReinforcementLevel).DropPoint,
				MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20965), null, null);
		}

		/// <summary>
		/// 스킬 포럼 버튼 클릭.
		/// </summary>
		public void OnClick_BtnSkillForum()
		{
			// Passes the skill's table data to the platform manager to open the skill forum.
			MonoSingleton<PlatformManager, DontDestroyable>.inst.Open_SkillForum(_curSkillData.SkillInfoData);
		}

		public void OnClick_BtnSkillLock()
		{
			// Only sends the request; the lock display changes in RecvPkt_SkillChangeLock after
			// the server replies.
			SendPkt_SkillChangeLock();
		}
		//==========================================================

		//==========================================================
		// 통신.
		//==========================================================
		/// <summary>
		/// 스킬 잠금 설정 요청.
		/// </summary>
		void SendPkt_SkillChangeLock()
		{
			PKTSkillChangeLock toSend = new PKTSkillChangeLock();
			toSend.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			toSend.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			toSend.SourceStorageSlotId = _curSkillData.StorageSlotId;
			// Requests the opposite of the current lock state for the skill's storage slot.
			toSend.IsLock = !_curSkillData.IsLock;

			// RecvPkt_SkillChangeLock is passed as the callback for this request's reply.
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(toSend, RecvPkt_SkillChangeLock);
		}

		/// <summary>
		/// 스킬 잠금 설정 응답.
		/// </summary>
		void RecvPkt_SkillChangeLock(Packet.Base.IPacket pkt_)
		{
			// Direct cast, so a packet of any other type reaching this callback throws
			// InvalidCastException.
			PKTSkillChangeLockResult res = (PKTSkillChangeLockResult)pkt_;

			// 결과 코드.
			switch (res.ResultCode)
			{
			case PKTSkillChangeLockResult.eResultCode.SUCCEED:
				{
					// On success the main panel handles the Lock state first, then the label and
					// icon are rebuilt from _curSkillData.IsLock.
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.ProcessSkillDetailBtnState(eSkillDetailBtnState.Lock);
					UpdateLock();
				}
				break;

			// Any result code other than SUCCEED leaves the lock display unchanged and shows no
			// message.
			default:
				break;
			}
		}
	}
}
