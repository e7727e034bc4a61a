/*
 * Builds and keeps one battle character's skill data: seven active skill slots, three
 * normal-attack slots, and per-slot cooldown state. Init or Init_Async looks up the character's
 * CharObjectInfo by its ObjectKey. A hero is then filled from DataManager, and PvP or co-op
 * objects from that info's own index arrays. Each SetSkillSlot call turns a SKILL_INFO row and its
 * SKILL_DIRECTION_INFO rows into ScriptableObject actions: effects, bullets, sounds, spells,
 * animations and camera moves. Cooldowns are a start time plus a millisecond Cooltime, shifted by
 * a passive reduction and by per-spell add and reduce lists, and resets and starts are mirrored to
 * the battle UI.
 */
namespace DORTATIA
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using System;

	/// <summary>
	/// Lives on the character's GameObject and uses ObjectKey, ObjectAnimation, ObjectAI and
	/// CharacterObject from it through GetComponent. Awake must run before any getter, setup or
	/// cooldown method, because all of them index the slot arrays it creates.
	/// </summary>
	public class ObjectSkillSlot : MonoBehaviour
	{
		/// <summary>
		/// Awake creates seven entries. SetSkillSlot and the UI loops use only SLOT_0 to SLOT_5,
		/// and GetSkillSlot returns null for index 6. The loops that run to 7 or to Length still
		/// visit index 6, where Skillindex &gt; 0 decides whether it takes part.
		/// </summary>
		public SkillSlot[] _skillSlotArray;
		/// <summary>
		/// Three entries, one per NORMAL_ATTACK_SLOT value. Each holds a GameActionSkill that
		/// SetNormalSkillSlot or Set_Others_NormalSkillSlot deletes and recreates.
		/// </summary>
		public NormalAttackSlot[] _normalAttackSlot;
		private ObjectAI _ai;
		private ObjectAnimation _ani;
		/// <summary>
		/// Set to DataManager.inst by the hero setup and by SetAllSkillSlot. The hero branches of
		/// the index getters read deck data through it, while other kinds read their CharObjectInfo
		/// arrays instead.
		/// </summary>
		private DataManager _Info;
		private SkillInfo _skillinfo;
		private SkillDirectionInfo _skilldirection;
		/// <summary>
		/// Scratch list reused by the random-count cooldown methods: it is cleared, filled with
		/// candidate slots, put in random order, then walked. Awake creates it and the code here
		/// never sets it back to null.
		/// </summary>
		private List<SkillSlot> _cooltimeresetsort;
		/// <summary>
		/// Created once in Awake. Only the sort comparers use it, to decide which candidates are
		/// reached first.
		/// </summary>
		private System.Random _random;
		/// <summary>
		/// Receives the clip from each GameUtil.GetAnimationClip callback, and its length becomes
		/// the animation action's time. Because it is a field, it keeps the last fetched clip
		/// across rows and across SetSkillSlot calls.
		/// </summary>
		private AnimationClip returnGamebject;
		private CharacterObject _characterObject;
		/// <summary>
		/// Replaced in Init by the team info from GameObjectManager, so the Awake instance only
		/// serves until then. Its ObjKind decides whether lookups go to DataManager (HERO) or to
		/// its own arrays, and which UI updates the cooldown methods send.
		/// </summary>
		private CharObjectInfo _charObjectInfo;
		/// <summary>
		/// Found by name in Init. When the battle canvas is absent this stays null, and
		/// SetAllSkillSlot and the two _For_Trans methods skip their UI updates.
		/// </summary>
		private GameObject MainUIObj;
		/// <summary>
		/// Set only at the end of Init_Async, after slot setup and the passive reduction. Init
		/// leaves it false, and Update returns early while it is false.
		/// </summary>
		private bool bInitSkillSlot;

		/// <summary>
		/// Returns the action last built for a normal-attack slot. Values 3 and above return null,
		/// which matches the three entries created in Awake.
		/// </summary>
		public GameActionSkill GetNormalAttackAction(NORMAL_ATTACK_SLOT slot)
		{
			if ((int)slot >= 3)
				return null;

			return _normalAttackSlot[(int)slot]._skillAction;
		}

		public NormalAttackSlot GetNormalAttackSlot(NORMAL_ATTACK_SLOT slot)
		{
			if ((int)slot >= 3)
				return null;
			return _normalAttackSlot[(int)slot];
		}

		/// <summary>
		/// Checks both ends of the range, so only SLOT_0 to SLOT_5 return a slot, and index 6 and
		/// SKILL_SLOT.Max give null. The Push_/Release_ methods, Call_UsedSkill_CoolTime_End and
		/// the list queries rely on this null to ignore other slots.
		/// </summary>
		public SkillSlot GetSkillSlot(SKILL_SLOT slot)
		{
			if ((int)slot >= 6)
				return null;

			if (slot < 0)
				return null;

			return _skillSlotArray[(int)slot];
		}


		/// <summary>
		/// Returns the table skill index for a slot, or -1 for Max. A hero gets its deck entry from
		/// DataManager, and every other kind reads the SkillIndex array of its CharObjectInfo at
		/// the same position.
		/// </summary>
		public int GetSkillIndex(SKILL_SLOT slot)
		{
			if (slot == SKILL_SLOT.Max)
				return -1;


			if (_charObjectInfo.ObjKind == OBJECT_KIND.HERO)
			{
				return _Info.GetCharacterSkillIndex((int)slot);
			}
			else
			{
				return _charObjectInfo.SkillIndex[(int)slot];
			}
		}

		/// <summary>
		/// Same lookup by raw position, without the Max check. The UI loops call it with 0 to 5.
		/// </summary>
		public int GetSkillIndex(int ArrayNum)
		{
			if (_charObjectInfo.ObjKind == OBJECT_KIND.HERO)
			{
				return _Info.GetCharacterSkillIndex(ArrayNum);
			}
			else
			{
				return _charObjectInfo.SkillIndex[ArrayNum];
			}
		}

		/// <summary>
		/// Returns the slot's Cooltime as copied from the table. The cooldown checks below multiply
		/// it by 0.001, so the unit is milliseconds. Max returns 0.
		/// </summary>
		public float GetSkillCoolTime(SKILL_SLOT slot)
		{
			if (slot == SKILL_SLOT.Max)
				return 0;

			return _skillSlotArray[(int)slot].Cooltime;
		}

		/// <summary>
		/// Returns the passive skill index for a passive slot, or -1 for Max. A hero reads it from
		/// DataManager, and other kinds read the PassiveIndex array.
		/// </summary>
		public int GetPassiveSkillIndex(PASSIVE_SKILL_SLOT slot)
		{
			if (slot == PASSIVE_SKILL_SLOT.Max)
				return -1;

			if (_charObjectInfo.ObjKind == OBJECT_KIND.HERO)
			{
				return _Info.GetCharacterPassiveSkillIndex((int)slot);
			}
			else
			{
				return _charObjectInfo.PassiveIndex[(int)slot];
			}
		}

		/// <summary>
		/// Returns the reinforce level paired with a passive slot, chosen the same way as
		/// GetPassiveSkillIndex. Max returns -1.
		/// </summary>
		public int GetPassiveSkillIndexReinforce(PASSIVE_SKILL_SLOT slot)
		{
			if (slot == PASSIVE_SKILL_SLOT.Max)
				return -1;

			if (_charObjectInfo.ObjKind == OBJECT_KIND.HERO)
			{
				return _Info.GetCharacterPassiveSkillReinforce((int)slot);
			}
			else
			{
				return _charObjectInfo.PassiveReinforce[(int)slot];
			}
		}

		/// <summary>
		/// Returns None for Max or when the slot holds no weapon object, and otherwise that
		/// weapon's type.
		/// </summary>
		public WEAPON_TYPE GetSkillWeapon(SKILL_SLOT slot)
		{
			if (slot == SKILL_SLOT.Max)
				return WEAPON_TYPE.None;

			if (_skillSlotArray[(int)slot].weapon == null)
				return WEAPON_TYPE.None;
			else
				return _skillSlotArray[(int)slot].weapon.weaponType;
		}

		/// <summary>
		/// Allocates every slot up front so that getters and cooldown methods can index the arrays
		/// before any Init runs. The CharObjectInfo made here is only a placeholder.
		/// </summary>
		void Awake()
		{
			// The loops that run to 7 or to Length therefore always find a non-null SkillSlot,
			// whether or not a skill was assigned to it.
			_skillSlotArray = new SkillSlot[7];

			for (int i = 0; i < 7; i++)
			{
				_skillSlotArray[i] = new SkillSlot();
			}

			_normalAttackSlot = new NormalAttackSlot[3];

			for (int i = 0; i < 3; i++)
			{
				_normalAttackSlot[i] = new NormalAttackSlot();
			}

			_charObjectInfo = new CharObjectInfo();
			_cooltimeresetsort = new List<SkillSlot>();
			_random = new System.Random();
		}

		void Start()
		{
			// Cached once. The sound builders copy its CHARACTER_TARGET, and the animation
			// builders fetch clips only when it is set. The Insert and Release methods read its
			// OBJECTKIND for UI updates.
			_characterObject = base.gameObject.GetComponent<CharacterObject>();
		}

		/// <summary>
		/// Starts slot setup without waiting for it, so the passive cooldown reduction at the end
		/// sees only the slots filled before the coroutine first yields. It also leaves
		/// bInitSkillSlot false. Kinds other than HERO, OTHER_PVP and OTHER_COOP get no slot setup
		/// but still run the reduction.
		/// </summary>
		public void Init(OBJECT_KIND Kind)
		{
			ObjectKey KeyInfo = GetComponent<ObjectKey>();

			// Stores Get_TeamInfo's result exactly as returned. The setup coroutines, the
			// reduction and the cooldown UI code test it for null before using it.
			CharObjectInfo ObjInfo = GameObjectManager.inst.Get_TeamInfo(KeyInfo.KEY);

			_charObjectInfo = ObjInfo;

			// A missing canvas leaves MainUIObj null, which switches off the skill-button and
			// face-icon updates.
			MainUIObj = GameObject.Find("UI_Canvas_Battle");

			if (Kind == OBJECT_KIND.HERO)
				StartCoroutine(Init_Hero_SkillSlot());
			else if (Kind == OBJECT_KIND.OTHER_PVP || Kind == OBJECT_KIND.OTHER_COOP)
				StartCoroutine(Init_Others_SkillSlot());

			//여기에서는 항상 함수를 달아줌으로서 각카드당 고유의 쿨타임 감소를 실시한다.
			Calculate_ActiveSkill_PassiveReduceTime();
		}

		/// <summary>
		/// Does the same steps as Init but waits for the whole slot setup, including clip loads,
		/// before computing passive reductions. It then sets bInitSkillSlot. Callers must run it as
		/// a coroutine.
		/// </summary>
		public IEnumerator Init_Async(OBJECT_KIND Kind)
		{
			ObjectKey KeyInfo = GetComponent<ObjectKey>();

			CharObjectInfo ObjInfo = GameObjectManager.inst.Get_TeamInfo(KeyInfo.KEY);

			_charObjectInfo = ObjInfo;

			MainUIObj = GameObject.Find("UI_Canvas_Battle");

			if (Kind == OBJECT_KIND.HERO)
				yield return StartCoroutine(Init_Hero_SkillSlot());
			else if (Kind == OBJECT_KIND.OTHER_PVP || Kind == OBJECT_KIND.OTHER_COOP)
				yield return StartCoroutine(Init_Others_SkillSlot());

			//여기에서는 항상 함수를 달아줌으로서 각카드당 고유의 쿨타임 감소를 실시한다.
			Calculate_ActiveSkill_PassiveReduceTime();
			// From here on, Update no longer returns at its first check.
			bInitSkillSlot = true;
		}

		/// <summary>
		/// Hero setup. It caches components and tables, fills the six skill slots from DataManager
		/// while waiting for every clip load, then builds the three normal attacks. Last, it calls
		/// InitPassiveSkill_Skill_Item on CharObj.SKILL.
		/// </summary>
		IEnumerator Init_Hero_SkillSlot()
		{
			// The normal-attack builders read attack times from this ObjectAnimation, so it has to
			// be cached before SetAllNormalAttackSlot runs.
			_ani = GetComponent<ObjectAnimation>();
			_ai = GetComponent<ObjectAI>();
			_Info = DataManager.inst;
			_skillinfo = TableManager.inst.SKILL_INFO;
			_skilldirection = TableManager.inst.SKILL_DIRECTION_INFO;

			// Waiting here means the normal attacks are built only after every skill slot and its
			// clips are done.
			yield return StartCoroutine(SetAllSkillSlot());
			SetAllNormalAttackSlot();

			// The null test protects the CharObj access; _charObjectInfo is whatever Get_TeamInfo
			// returned in Init.
			if (_charObjectInfo != null)
			{
				_charObjectInfo.CharObj.SKILL.InitPassiveSkill_Skill_Item();
			}
		}

		/// <summary>
		/// Setup for PvP and co-op objects, whose skills come from CharObjectInfo. It follows the
		/// hero sequence but does not touch _Info, and it uses the index-only SetSkillSlot
		/// overload.
		/// </summary>
		IEnumerator Init_Others_SkillSlot()
		{
			_ani = GetComponent<ObjectAnimation>();
			_ai = GetComponent<ObjectAI>();
			_skillinfo = TableManager.inst.SKILL_INFO;
			_skilldirection = TableManager.inst.SKILL_DIRECTION_INFO;

			// Normal attacks are built after this returns, so the same ordering as the hero path
			// holds.
			yield return StartCoroutine(Update_OtherSkill_Slot());
			Set_OthersAllNormalAttack_Slot();

			if (_charObjectInfo != null)
			{
				_charObjectInfo.CharObj.SKILL.InitPassiveSkill_Skill_Item();
			}
		}

		/// <summary>
		/// Empties all seven slots. It zeroes Skillindex, which makes every Skillindex &gt; 0 test
		/// skip the slot, and destroys and nulls the preSkill and skill objects it finds.
		/// </summary>
		void Clear()
		{
			for (int i = 0; i < 7; i++)
			{
				_skillSlotArray[i].Skillindex = 0;

				if (_skillSlotArray[i].preSkill != null)
				{
					Destroy(_skillSlotArray[i].preSkill);
					_skillSlotArray[i].preSkill = null;
				}

				if (_skillSlotArray[i].skill != null)
				{
					Destroy(_skillSlotArray[i].skill);
					_skillSlotArray[i].skill = null;
				}
			}
		}

		/// <summary>
		/// Builds SLOT_0 to SLOT_5 one after another from DataManager's deck index and reinforce
		/// level, each waiting for its clip loads. After all six are built, and only if the battle
		/// canvas was found, it sends the character icon and each slot's skill index to the battle
		/// UI.
		/// </summary>
		public IEnumerator SetAllSkillSlot()
		{
			// Assigned again here because this public coroutine reads _Info for every slot below
			// and for the costume icon.
			_Info = DataManager.inst;

			yield return StartCoroutine(SetSkillSlot(_Info, _skillinfo, _skilldirection, SKILL_SLOT.SLOT_0, _Info.GetCharacterSkillIndex((int)SKILL_SLOT.SLOT_0), _Info.GetCharacterSkillReinforce((int)SKILL_SLOT.SLOT_0)));
			yield return StartCoroutine(SetSkillSlot(_Info, _skillinfo, _skilldirection, SKILL_SLOT.SLOT_1, _Info.GetCharacterSkillIndex((int)SKILL_SLOT.SLOT_1), _Info.GetCharacterSkillReinforce((int)SKILL_SLOT.SLOT_1)));
			yield return StartCoroutine(SetSkillSlot(_Info, _skillinfo, _skilldirection, SKILL_SLOT.SLOT_2, _Info.GetCharacterSkillIndex((int)SKILL_SLOT.SLOT_2), _Info.GetCharacterSkillReinforce((int)SKILL_SLOT.SLOT_2)));
			yield return StartCoroutine(SetSkillSlot(_Info, _skillinfo, _skilldirection, SKILL_SLOT.SLOT_3, _Info.GetCharacterSkillIndex((int)SKILL_SLOT.SLOT_3), _Info.GetCharacterSkillReinforce((int)SKILL_SLOT.SLOT_3)));
			yield return StartCoroutine(SetSkillSlot(_Info, _skillinfo, _skilldirection, SKILL_SLOT.SLOT_4, _Info.GetCharacterSkillIndex((int)SKILL_SLOT.SLOT_4), _Info.GetCharacterSkillReinforce((int)SKILL_SLOT.SLOT_4)));
			yield return StartCoroutine(SetSkillSlot(_Info, _skillinfo, _skilldirection, SKILL_SLOT.SLOT_5, _Info.GetCharacterSkillIndex((int)SKILL_SLOT.SLOT_5), _Info.GetCharacterSkillReinforce((int)SKILL_SLOT.SLOT_5)));

			if (MainUIObj != null)
			{
				// Runs only to SLOT_5, so index 6 never reaches the UI. A slot left empty by
				// SetSkillSlot still gets a SetSkill call with the index GetSkillIndex returns for
				// it.
				for (int nSlot = 0; nSlot <= (int)SKILL_SLOT.SLOT_5; ++nSlot)
				{
					int nSkillID = GetSkillIndex(nSlot);

					// Sets the same Player icon on every pass. SetSkill gets null as its object,
					// where Set_SkillBtnUI_For_Trans passes one.
					UIManager.inst.CanvasBattle.SetCharIcon(_Info.CostumeIndex, eTargetType.Player);
					UIManager.inst.CanvasBattle.SetSkill(nSlot, nSkillID, null);
				}
			}
		}

		/// <summary>
		/// Builds the three normal-attack slots from the hero's costume. It needs _Info,
		/// _skillinfo, _skilldirection and _ani, which Init_Hero_SkillSlot sets.
		/// </summary>
		public void SetAllNormalAttackSlot()
		{
			SetNormalSkillSlot(NORMAL_ATTACK_SLOT.SLOT_0, _Info, _skillinfo, _skilldirection);
			SetNormalSkillSlot(NORMAL_ATTACK_SLOT.SLOT_1, _Info, _skillinfo, _skilldirection);
			SetNormalSkillSlot(NORMAL_ATTACK_SLOT.SLOT_2, _Info, _skillinfo, _skilldirection);
		}

		/// <summary>
		/// Non-hero counterpart of SetAllSkillSlot. It uses the index-only SetSkillSlot overload
		/// with CharObjectInfo's SkillIndex and SkillReinforce arrays and sends nothing to the UI.
		/// Without team info it ends at once and leaves every slot as it was.
		/// </summary>
		IEnumerator Update_OtherSkill_Slot()
		{
			if (_charObjectInfo == null)
				yield break;

			yield return StartCoroutine(SetSkillSlot(_skillinfo, _skilldirection, SKILL_SLOT.SLOT_0, _charObjectInfo.SkillIndex[(int)SKILL_SLOT.SLOT_0], _charObjectInfo.SkillReinforce[(int)SKILL_SLOT.SLOT_0]));
			yield return StartCoroutine(SetSkillSlot(_skillinfo, _skilldirection, SKILL_SLOT.SLOT_1, _charObjectInfo.SkillIndex[(int)SKILL_SLOT.SLOT_1], _charObjectInfo.SkillReinforce[(int)SKILL_SLOT.SLOT_1]));
			yield return StartCoroutine(SetSkillSlot(_skillinfo, _skilldirection, SKILL_SLOT.SLOT_2, _charObjectInfo.SkillIndex[(int)SKILL_SLOT.SLOT_2], _charObjectInfo.SkillReinforce[(int)SKILL_SLOT.SLOT_2]));
			yield return StartCoroutine(SetSkillSlot(_skillinfo, _skilldirection, SKILL_SLOT.SLOT_3, _charObjectInfo.SkillIndex[(int)SKILL_SLOT.SLOT_3], _charObjectInfo.SkillReinforce[(int)SKILL_SLOT.SLOT_3]));
			yield return StartCoroutine(SetSkillSlot(_skillinfo, _skilldirection, SKILL_SLOT.SLOT_4, _charObjectInfo.SkillIndex[(int)SKILL_SLOT.SLOT_4], _charObjectInfo.SkillReinforce[(int)SKILL_SLOT.SLOT_4]));
			yield return StartCoroutine(SetSkillSlot(_skillinfo, _skilldirection, SKILL_SLOT.SLOT_5, _charObjectInfo.SkillIndex[(int)SKILL_SLOT.SLOT_5], _charObjectInfo.SkillReinforce[(int)SKILL_SLOT.SLOT_5]));
		}

		/// <summary>
		/// Builds the three normal attacks from the team info's costume, using the tables cached by
		/// Init_Others_SkillSlot.
		/// </summary>
		void Set_OthersAllNormalAttack_Slot()
		{
			Set_Others_NormalSkillSlot(NORMAL_ATTACK_SLOT.SLOT_0, _skillinfo, _skilldirection);
			Set_Others_NormalSkillSlot(NORMAL_ATTACK_SLOT.SLOT_1, _skillinfo, _skilldirection);
			Set_Others_NormalSkillSlot(NORMAL_ATTACK_SLOT.SLOT_2, _skillinfo, _skilldirection);
		}

		/// <summary>
		/// Sends all six slot indices to the battle UI again, this time passing NewObj to SetSkill.
		/// Nothing happens without the battle canvas.
		/// </summary>
		public void Set_SkillBtnUI_For_Trans(GameObject NewObj)
		{
			if (MainUIObj != null)
			{
				for (int nSlot = 0; nSlot <= (int)SKILL_SLOT.SLOT_5; ++nSlot)
				{
					int nSkillID = GetSkillIndex(nSlot);

					UIManager.inst.CanvasBattle.SetSkill(nSlot, nSkillID, NewObj);
				}
			}
		}


		/// <summary>
		/// Sets the face icon to the given costume with target type Max, while the initial setup
		/// uses Player. It is skipped without the battle canvas.
		/// </summary>
		public void Set_FaceUI_For_Trans(int costumeIndex_)
		{
			if (MainUIObj != null)
			{
				UIManager.inst.CanvasBattle.SetCharIcon(costumeIndex_, eTargetType.Max);
			}
		}

		/// <summary>
		/// Builds one normal attack. The weapon normal-attack index comes from the costume held by
		/// the _Info field. An index of 0, a missing table or no direction rows leaves the slot
		/// unchanged. Otherwise the old action is replaced by one carrying range, action type,
		/// animation times and a fixed CoolTime of 100, and each direction row then adds effects or
		/// sounds.
		/// </summary>
		public void SetNormalSkillSlot(NORMAL_ATTACK_SLOT slot, DataManager _info, SkillInfo skillInfo, SkillDirectionInfo skilldirection)
		{
			int index = GameUtil.GetWeaponNormalAttack(_Info.CostumeIndex, slot);

			if (index == 0)
				return;

			if (skillInfo == null)
				return;

			if (skilldirection == null)
				return;

			// The index must have a SKILL_INFO row, because the row's fields are read directly
			// below.
			var skillInfoData = skillInfo.GetData(index);
			var sdiroffset = skilldirection.GetSkillDirectionInfoData(index);

			if (null == sdiroffset)
				return;

			// The previous action is deleted before a new one is created, so each slot holds only
			// the action built by the latest call.
			GameUtil.Delete(_normalAttackSlot[(int)slot]._skillAction);
			_normalAttackSlot[(int)slot]._skillAction = ScriptableObject.CreateInstance<GameActionSkill>();
			_normalAttackSlot[(int)slot].Skillindex = index;
			_normalAttackSlot[(int)slot].MaxRange = skillInfoData.MaxRange;
			_normalAttackSlot[(int)slot]._skillAction.ActionType = GameUtil.StringToEnum<ACTION_TYPE>(skillInfoData.ActionType);
			// The slot time and the three combo animation times all come from ObjectAnimation
			// rather than the table, so _ani must already be cached.
			_normalAttackSlot[(int)slot].time = _ani.GetNormalAttackTime(slot);
			_normalAttackSlot[(int)slot].fFirst_NormalAttack_time = _ani.GetFirstAttackAniTime();
			_normalAttackSlot[(int)slot].fSecond_NormalAttack_time = _ani.GetSecondAttackAniTime();
			_normalAttackSlot[(int)slot].fThird_NormalAttack_time = _ani.GetThirdAttackAniTime();
			_normalAttackSlot[(int)slot].fStartSkillTime = 0.0f;
			// A fixed value, not read from the table, unlike skill slots whose Cooltime comes from
			// CoolDown.
			_normalAttackSlot[(int)slot].CoolTime = 100;

			// Rows are split by play timing. Damaged rows can add a targeted effect that carries
			// spells, a damage sound, or a bullet. Rows with any other timing can add only a plain
			// effect or a sound, so a Bullet row outside Damaged adds nothing. Null rows are
			// skipped.
			foreach (var sdirinfodata in sdiroffset)
			{
				if (sdirinfodata == null)
					continue;

				var Resource_GroupID = sdirinfodata.Resource_GroupID;

				if (GameUtil.StringToEnum<PLAY_TIMING>(sdirinfodata.Play_Timing) == PLAY_TIMING.Damaged)
				{
					switch (GameUtil.StringToEnum<RESOURCE_TYPE>(sdirinfodata.Resource_Type))
					{
						case RESOURCE_TYPE.FX:
							var DirPosition = GameUtil.StringToEnum<DIRECTION_POSITION>(sdirinfodata.Direction_Position);
							// The row's Direction_Position picks which Act blocks of the skill row
							// become spells. For example, Act0102 attaches two spells, built from
							// Act01 and then Act02.
							SetGameActionEffectTarget(slot, Resource_GroupID, sdirinfodata, SetGameActionSpell2(DirPosition, skillInfoData));
							break;

						case RESOURCE_TYPE.Sound:
							SetGameActionSoundDamage(slot, Resource_GroupID, sdirinfodata);
							break;

						case RESOURCE_TYPE.Bullet:
							SetGameActionBulletEffect(slot, Resource_GroupID, skillInfoData, sdirinfodata);
							break;
					}

				}
				else
				{
					switch (GameUtil.StringToEnum<RESOURCE_TYPE>(sdirinfodata.Resource_Type))
					{
						case RESOURCE_TYPE.FX:
							SetGameActionEffect(slot, sdirinfodata.Resource_GroupID, sdirinfodata);
							break;

						case RESOURCE_TYPE.Sound:
							SetGameActionSound(slot, Resource_GroupID, sdirinfodata);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Same build as SetNormalSkillSlot, except that the costume comes from the team info
		/// instead of DataManager, and it returns early when the team info is missing.
		/// </summary>
		public void Set_Others_NormalSkillSlot(NORMAL_ATTACK_SLOT slot, SkillInfo skillInfo, SkillDirectionInfo skilldirection)
		{
			if (_charObjectInfo == null)
				return;

			// An index of 0 for this slot's costume means there is no normal attack, and the slot
			// keeps its previous action.
			int index = GameUtil.GetWeaponNormalAttack(_charObjectInfo.CostumeIndex, slot);

			if (index == 0)
				return;

			if (skillInfo == null)
				return;

			if (skilldirection == null)
				return;

			var skillInfoData = skillInfo.GetData(index);
			var sdiroffset = skilldirection.GetSkillDirectionInfoData(index);

			GameUtil.Delete(_normalAttackSlot[(int)slot]._skillAction);
			_normalAttackSlot[(int)slot]._skillAction = ScriptableObject.CreateInstance<GameActionSkill>();
			_normalAttackSlot[(int)slot].Skillindex = index;
			_normalAttackSlot[(int)slot].MaxRange = skillInfoData.MaxRange;
			_normalAttackSlot[(int)slot]._skillAction.ActionType = GameUtil.StringToEnum<ACTION_TYPE>(skillInfoData.ActionType);
			_normalAttackSlot[(int)slot].time = _ani.GetNormalAttackTime(slot);
			_normalAttackSlot[(int)slot].fFirst_NormalAttack_time = _ani.GetFirstAttackAniTime();
			_normalAttackSlot[(int)slot].fSecond_NormalAttack_time = _ani.GetSecondAttackAniTime();
			_normalAttackSlot[(int)slot].fThird_NormalAttack_time = _ani.GetThirdAttackAniTime();
			_normalAttackSlot[(int)slot].fStartSkillTime = 0.0f;
			_normalAttackSlot[(int)slot].CoolTime = 100;

			foreach (var sdirinfodata in sdiroffset)
			{
				if (sdirinfodata == null)
					continue;

				var Resource_GroupID = sdirinfodata.Resource_GroupID;

				if (GameUtil.StringToEnum<PLAY_TIMING>(sdirinfodata.Play_Timing) == PLAY_TIMING.Damaged)
				{
					switch (GameUtil.StringToEnum<RESOURCE_TYPE>(sdirinfodata.Resource_Type))
					{
						case RESOURCE_TYPE.FX:
							var DirPosition = GameUtil.StringToEnum<DIRECTION_POSITION>(sdirinfodata.Direction_Position);
							SetGameActionEffectTarget(slot, Resource_GroupID, sdirinfodata, SetGameActionSpell2(DirPosition, skillInfoData));
							break;

						case RESOURCE_TYPE.Sound:
							SetGameActionSoundDamage(slot, Resource_GroupID, sdirinfodata);
							break;

						case RESOURCE_TYPE.Bullet:
							SetGameActionBulletEffect(slot, Resource_GroupID, skillInfoData, sdirinfodata);
							break;
					}

				}
				else
				{
					switch (GameUtil.StringToEnum<RESOURCE_TYPE>(sdirinfodata.Resource_Type))
					{
						case RESOURCE_TYPE.FX:
							SetGameActionEffect(slot, sdirinfodata.Resource_GroupID, sdirinfodata);
							break;

						case RESOURCE_TYPE.Sound:
							SetGameActionSound(slot, Resource_GroupID, sdirinfodata);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Creates a targeted effect from a Damaged FX row. Delay, effect name, position, lock and
		/// reaction come from the direction row, and the spell list from SetGameActionSpell2 is
		/// attached, so hits from this effect carry those spells. It is added to the normal-attack
		/// action.
		/// </summary>
		void SetGameActionEffectTarget(NORMAL_ATTACK_SLOT slot, int Resource_GroupID, SkillDrectionInfoData tempDirectionInfo, List<GameActionSpell> spellList)
		{
			var sacteff = ScriptableObject.CreateInstance<GameActionEffectTarget>();
			sacteff.Resource_GroupID = Resource_GroupID;
			sacteff.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			sacteff.effectName = tempDirectionInfo.Resource_Name;
			sacteff.ResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(tempDirectionInfo.Resource_Position);
			sacteff.ResourceLock = GameUtil.StringToEnum<RESOURCE_LOCK>(tempDirectionInfo.Resource_Lock);
			sacteff.GAME_ACTION_SPELL_LIST = spellList;
			sacteff.ReAction = GameUtil.StringToEnum<REACTION_TYPE>(tempDirectionInfo.Reaction_Ani);
			_normalAttackSlot[(int)slot]._skillAction.AddEffectTarget(sacteff);

			//Effect 리소스를 PreLoad Collection에 보관시킨다.
			GameObjectManager.inst.ShowLoadEffect_PreLoad(sacteff.effectName);
		}

		/// <summary>
		/// Creates a plain effect from a non-Damaged FX row with delay, name, position, lock and
		/// direction position, adds it to the normal-attack action, and queues the name for
		/// preloading.
		/// </summary>
		void SetGameActionEffect(NORMAL_ATTACK_SLOT slot, int Resource_GroupID, SkillDrectionInfoData tempDirectionInfo)
		{
			var saceff = ScriptableObject.CreateInstance<GameActionEffect>();
			saceff.Resource_GroupID = Resource_GroupID;
			saceff.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			saceff.effectName = tempDirectionInfo.Resource_Name;
			saceff.ResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(tempDirectionInfo.Resource_Position);
			saceff.ResourceLock = GameUtil.StringToEnum<RESOURCE_LOCK>(tempDirectionInfo.Resource_Lock);
			saceff.DirectionPosition = GameUtil.StringToEnum<DIRECTION_POSITION>(tempDirectionInfo.Direction_Position);
			_normalAttackSlot[(int)slot]._skillAction.AddEffect(saceff);

			//Effect 리소스를 PreLoad Collection에 보관시킨다.
			GameObjectManager.inst.ShowLoadEffect_PreLoad(saceff.effectName);
		}

		/// <summary>
		/// Creates a bullet from a Damaged Bullet row and adds it to the normal-attack action.
		/// Every Bullet row writes the same BulletType from the skill row into the action's
		/// projectile type.
		/// </summary>
		void SetGameActionBulletEffect(NORMAL_ATTACK_SLOT slot, int Resource_GroupID, SkillInfoData skillinfidata, SkillDrectionInfoData tempDirectionInfo)
		{
			var saceff = ScriptableObject.CreateInstance<GameActionBullet>();
			saceff.Resource_GroupID = Resource_GroupID;
			saceff.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			saceff.effectName = tempDirectionInfo.Resource_Name;

			saceff.ResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(tempDirectionInfo.Resource_Position);
			saceff.ResourceLock = GameUtil.StringToEnum<RESOURCE_LOCK>(tempDirectionInfo.Resource_Lock);
			// The projectile type belongs to the whole action, not to this bullet, so it is set on
			// _skillAction.
			_normalAttackSlot[(int)slot]._skillAction.ProjectTileType = GameUtil.StringToEnum<PROJECTILE_TYPE>(skillinfidata.BulletType);
			_normalAttackSlot[(int)slot]._skillAction.AddEffectBullet(saceff);

			//Effect 리소스를 PreLoad Collection에 보관시킨다.
			GameObjectManager.inst.ShowLoadEffect_PreLoad(saceff.effectName);
		}

		/// <summary>
		/// Non-Damaged sound for a normal attack, added through AddSound. It copies the character
		/// target only when CharacterObject is cached.
		/// </summary>
		void SetGameActionSound(NORMAL_ATTACK_SLOT slot, int Resource_GroupID, SkillDrectionInfoData tempDirectionInfo)
		{
			var sace = ScriptableObject.CreateInstance<GameActionSound>();
			sace.Resource_GroupID = Resource_GroupID;
			sace.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			sace.soundName = tempDirectionInfo.Resource_Name;

			if (_characterObject != null)
				sace._characterTarget = _characterObject.CHARACTER_TARGET;

			_normalAttackSlot[(int)slot]._skillAction.AddSound(sace);
		}

		/// <summary>
		/// Damaged sound for a normal attack. It differs from SetGameActionSound only in going
		/// through AddSoundDamage.
		/// </summary>
		void SetGameActionSoundDamage(NORMAL_ATTACK_SLOT slot, int Resource_GroupID, SkillDrectionInfoData tempDirectionInfo)
		{
			var sace = ScriptableObject.CreateInstance<GameActionSound>();
			sace.Resource_GroupID = Resource_GroupID;
			sace.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			sace.soundName = tempDirectionInfo.Resource_Name;

			if (_characterObject != null)
				sace._characterTarget = _characterObject.CHARACTER_TARGET;

			_normalAttackSlot[(int)slot]._skillAction.AddSoundDamage(sace);
		}

		/// <summary>
		/// Hero overload. It rebuilds the slot's GameActionSkill from the SKILL_INFO row and adds
		/// effects, sounds, bullets and spells from the skill's direction rows. It then builds the
		/// pre-skill action, the main and pre animation actions with their camera moves, each from
		/// a group ID in the row. The animation builds wait on clip loads, so callers must wait for
		/// this coroutine before using the slot.
		/// </summary>
		public IEnumerator SetSkillSlot(DataManager _info, SkillInfo skillInfo, SkillDirectionInfo skilldirection, SKILL_SLOT slot, int Skillindex, int Reinforce = 0)
		{
			// An empty deck slot (index 0) leaves the slot unchanged, as the normal-attack slots do.
			if (Skillindex == Const.SKILL_EMPTY_INDEX)
				yield break;

			// The index must have a SKILL_INFO row, because the row's fields are read directly
			// below.
			var skillInfoData = skillInfo.GetData(Skillindex);
			var origAct01Value = skillInfoData.Act01_Value;
			var origAct02Value = skillInfoData.Act02_Value;
			var origAct03Value = skillInfoData.Act03_Value;

			// Only OTHER_PVP objects take difficulty-scaled values. The values are written into
			// the shared table row returned by GetData only while the spells are built, and the
			// original values are put back afterwards.
			if (_charObjectInfo != null && _charObjectInfo.ObjKind == OBJECT_KIND.OTHER_PVP)
			{
				//IMMEDIATELY, 데미지 변수를 옵션값에 따라 조정함. 
				eGameDifficulty EnemyDifficulty = DataManager.GetEnemyDifficultyOption();

				// eSoEasy takes the Easy columns, eEasy the Medium columns and eToughest the Hard
				// columns, while eNormal and any other value keep the table values. For example,
				// with eEasy a row whose Act01_Value is 100 and Act01_ValueMedium is 80 builds its
				// Act01 spells with 80.
				switch (EnemyDifficulty)
				{
					case eGameDifficulty.eSoEasy:
						skillInfoData.Act01_Value = skillInfoData.Act01_ValueEasy;
						skillInfoData.Act02_Value = skillInfoData.Act02_ValueEasy;
						skillInfoData.Act03_Value = skillInfoData.Act03_ValueEasy;
						break;

					case eGameDifficulty.eEasy:
						skillInfoData.Act01_Value = skillInfoData.Act01_ValueMedium;
						skillInfoData.Act02_Value = skillInfoData.Act02_ValueMedium;
						skillInfoData.Act03_Value = skillInfoData.Act03_ValueMedium;
						break;

					case eGameDifficulty.eToughest:
						skillInfoData.Act01_Value = skillInfoData.Act01_ValueHard;
						skillInfoData.Act02_Value = skillInfoData.Act02_ValueHard;
						skillInfoData.Act03_Value = skillInfoData.Act03_ValueHard;
						break;

					case eGameDifficulty.eNormal:
					default:
						break;
				}

			}


			// The direction table is keyed by the skill index for the skill's own rows. The pre,
			// animation and camera groups are looked up separately below.
			var sdiroffsetskill = skilldirection.GetSkillDirectionInfoData(skillInfoData.Skill_Index);

			// The previous main action is deleted before a new one is created, so a slot that is
			// built again holds only the new action.
			GameUtil.Delete(_skillSlotArray[(int)slot]._skillAction);
			_skillSlotArray[(int)slot]._skillAction = ScriptableObject.CreateInstance<GameActionSkill>();

			_skillSlotArray[(int)slot].Skillindex = Skillindex;
			_skillSlotArray[(int)slot].MaxRange = skillInfoData.MaxRange;
			_skillSlotArray[(int)slot]._skillAction.side = skillInfoData.side;
			_skillSlotArray[(int)slot]._skillAction.Act_Target = GameUtil.StringToEnum<TARGET_TYPE>(skillInfoData.Act_Target);
			_skillSlotArray[(int)slot]._skillAction.ActionType = GameUtil.StringToEnum<ACTION_TYPE>(skillInfoData.ActionType);
			_skillSlotArray[(int)slot]._skillAction.SkillAttribute = GameUtil.StringToEnum<SKILL_ATTRIBUTE>(skillInfoData.SkillAttribute);
			_skillSlotArray[(int)slot]._skillAction.SkillGroup = GameUtil.StringToEnum<SKILL_GROUP>(skillInfoData.SkillGroup);
			_skillSlotArray[(int)slot]._skillAction.Action_Distance = skillInfoData.Action_Distance;
			_skillSlotArray[(int)slot]._skillAction.Action_Duration = skillInfoData.ModifyDuration;
			_skillSlotArray[(int)slot]._skillAction.Action_Tick_Time = skillInfoData.Action_Tick_Time;
			_skillSlotArray[(int)slot]._skillAction.Spell_index = skillInfoData.Spell_index;
			_skillSlotArray[(int)slot]._skillAction.Speed = skillInfoData.Speed;
			_skillSlotArray[(int)slot]._skillAction.SKILL_ICON = skillInfoData.SKILL_ICON;
			_skillSlotArray[(int)slot].nNoneSpellCondition = skillInfoData.Condition_NOT;
			_skillSlotArray[(int)slot].weaponGroup = skillInfoData.WeaponGroup;

			// A start time of 0 makes the slot count as ready once Time.time exceeds its effective
			// cooldown.
			_skillSlotArray[(int)slot].fStartSkillTime = 0.0f;

			// Stored in milliseconds as read from the table, and the cooldown checks multiply it
			// by 0.001. A CoolDown of 8000 therefore means 8 seconds.
			_skillSlotArray[(int)slot].Cooltime = skillInfoData.CoolDown;

			_skillSlotArray[(int)slot].RequiredPieceCount = skillInfoData.RequiredPieceCount;
			_skillSlotArray[(int)slot].PieceCondition = skillInfoData.PieceCondition;
			_skillSlotArray[(int)slot].CrowdControlLevel = GameUtil.StringToEnum<CROWD_CONTROL_LEVEL>(skillInfoData.CrowdControlLevel);

			//Effect 정보
			_skillSlotArray[(int)slot].preEffect = skillInfoData.preEffect;
			_skillSlotArray[(int)slot]._skillAction.preTargetEffect = skillInfoData.preTargetEffect;
			_skillSlotArray[(int)slot]._skillAction.skillEffect = skillInfoData.skillEffect;
			_skillSlotArray[(int)slot]._skillAction.skillTargetEffect = skillInfoData.skillTargetEffect;
			_skillSlotArray[(int)slot].skillCameraEffect = skillInfoData.skillCameraEffect;
			_skillSlotArray[(int)slot].skillTargetEffect = skillInfoData.skillTargetEffect;

			_skillSlotArray[(int)slot]._skillAction.skillSoundDamage = skillInfoData.skillSoundDamage;

			_skillSlotArray[(int)slot].TargetNumber = skillInfoData.TargetNumber;

			switch (slot)
			{
				case SKILL_SLOT.SLOT_0:
					_skillSlotArray[0].Skillindex = Skillindex;
					break;

				case SKILL_SLOT.SLOT_1:
					_skillSlotArray[1].Skillindex = Skillindex;
					break;

				case SKILL_SLOT.SLOT_2:
					_skillSlotArray[2].Skillindex = Skillindex;
					break;

				case SKILL_SLOT.SLOT_3:
					_skillSlotArray[3].Skillindex = Skillindex;
					break;

				case SKILL_SLOT.SLOT_4:
					_skillSlotArray[4].Skillindex = Skillindex;
					break;

				case SKILL_SLOT.SLOT_5:
					_skillSlotArray[5].Skillindex = Skillindex;
					break;
			}

			//HACK: 사운드-예외상황; CurrentGameType.HasFlag(GameType.Siege) 는 StageType 과 같음
			if (GameManager.inst.StageMode == eStageMode.Defence)
			{
				if (skillInfoData.Slot == "Attack")
				{
					_skillSlotArray[(int)slot]._skillAction.skillTargetSound = "WitchAttack1";
				}
			}

			// Same timing split as for normal attacks, but the pieces are added to this slot's
			// GameActionSkill. Spells built in this loop copy the Act01 to Act03 values, which at
			// this point may be the difficulty-scaled ones.
			foreach (var skillsinfodata in sdiroffsetskill)
			{
				if (skillsinfodata == null)
					continue;

				int Resource_GroupID = skillsinfodata.Resource_GroupID;

				if (GameUtil.StringToEnum<PLAY_TIMING>(skillsinfodata.Play_Timing) == PLAY_TIMING.Damaged)
				{
					switch (GameUtil.StringToEnum<RESOURCE_TYPE>(skillsinfodata.Resource_Type))
					{
						case RESOURCE_TYPE.FX:
							{
								DIRECTION_POSITION DirPosition = GameUtil.StringToEnum<DIRECTION_POSITION>(skillsinfodata.Direction_Position);
								SetGameActionEffectTarget(Resource_GroupID, slot, skillsinfodata, SetGameActionSpell2(DirPosition, skillInfoData));
							}
							break;

						case RESOURCE_TYPE.Sound:
							SetGameActionSoundDamage(Resource_GroupID, slot, skillsinfodata);
							break;

						case RESOURCE_TYPE.Bullet:
							{
								SetGameActionBulletEffect(Resource_GroupID, slot, skillInfoData, skillsinfodata);
							}
							break;
					}

				}
				else
				{
					switch (GameUtil.StringToEnum<RESOURCE_TYPE>(skillsinfodata.Resource_Type))
					{
						case RESOURCE_TYPE.FX:
							SetGameActionEffect(Resource_GroupID, slot, skillsinfodata);
							break;

						case RESOURCE_TYPE.Sound:
							SetGameActionSound(Resource_GroupID, slot, skillsinfodata);
							break;
					}
				}
			}

			// Puts the shared row back. No yield lies between the overwrite and this point, so
			// code running in later frames never sees the scaled values.
			skillInfoData.Act01_Value = origAct01Value;
			skillInfoData.Act02_Value = origAct02Value;
			skillInfoData.Act03_Value = origAct03Value;

			{
				// The pre-skill group is optional: when its lookup returns null, the existing
				// _skillAction_pre is kept. When rows exist, the old pre action is deleted and a
				// new one is created before any row adds to it.
				var sdiroffsetpre = skilldirection.GetSkillDirectionInfoData(skillInfoData.preSkill_GroupID);

				if (sdiroffsetpre != null)
				{
					GameUtil.Delete(_skillSlotArray[(int)slot]._skillAction_pre);
					_skillSlotArray[(int)slot]._skillAction_pre = ScriptableObject.CreateInstance<GameActionSkillPre>();
					_skillSlotArray[(int)slot]._skillAction_pre.Spell_index_pre = skillInfoData.Spell_index_pre;


					foreach (var skillsinfodata in sdiroffsetpre)
					{
						if (skillsinfodata == null)
							continue;

						int Resource_GroupID = skillsinfodata.Resource_GroupID;

						// Damaged rows add nothing to the pre action; only FX and Sound rows with
						// other timings do.
						if (GameUtil.StringToEnum<PLAY_TIMING>(skillsinfodata.Play_Timing) == PLAY_TIMING.Damaged)
						{
						}
						else
						{
							switch (GameUtil.StringToEnum<RESOURCE_TYPE>(skillsinfodata.Resource_Type))
							{
								case RESOURCE_TYPE.FX:
									SetGameActionEffect_Pre(Resource_GroupID, slot, skillsinfodata);
									break;

								case RESOURCE_TYPE.Sound:
									SetGameActionSound_Pre(Resource_GroupID, slot, skillsinfodata);
									break;
							}
						}
					}
				}
			}


			{
				// Only Action and Action_Non_Loop rows build an animation, and both build the same
				// kind of object. Each one replaces the previous Action, so the last such row in
				// the group decides the animation. A null lookup keeps the existing
				// _skillActionAnim.
				var sdiroffsetanim = skilldirection.GetSkillDirectionInfoData(skillInfoData.Animation_GroupID);

				if (sdiroffsetanim != null)
				{
					GameUtil.Delete(_skillSlotArray[(int)slot]._skillActionAnim);
					_skillSlotArray[(int)slot]._skillActionAnim = ScriptableObject.CreateInstance<GameActionAnimationPre>();

					foreach (var sdi in sdiroffsetanim)
					{
						if (sdi == null)
							continue;

						switch (GameUtil.StringToEnum<RESOURCE_TYPE>(sdi.Resource_Type))
						{
							case RESOURCE_TYPE.Action:
								{
									var aconan = ScriptableObject.CreateInstance<GameActionAnimation>();
									aconan.Resource_GroupID = sdi.Resource_GroupID;
									aconan.delayTime = MathHelper.MilliSecond2Float(sdi.Time);
									aconan.effectName = sdi.Resource_Name;
									aconan.bLoop = GameUtil.StringToBool(sdi.Loop);
									aconan.bLoopSkef = GameUtil.StringToBool(sdi.Loop_Skef);
									ANIMAION_CLIP anicpe;
									anicpe = GameUtil.StringToEnum<ANIMAION_CLIP>(sdi.Resource_Name);
									aconan.AniClip = anicpe;
									if (_characterObject != null)
									{
										if (_characterObject.MODEL_TYPE == MODEL_TYPE.EMIL)
										{
											// The wait ensures the callback has stored the clip
											// before its length is read. EMIL models pass false as
											// the first argument and all other models pass true.
											yield return StartCoroutine(GameUtil.GetAnimationClip(false, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
										else
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(true, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
									}
									// With no cached CharacterObject no clip is fetched, and the
									// length comes from whatever clip returnGamebject already
									// holds.
									aconan.time = returnGamebject.length;
									// Playback speed comes from the skill row, not from the
									// direction row.
									aconan.speed = skillInfoData.Animation_Speed;
									aconan.bAnimationUse = true;

									_skillSlotArray[(int)slot]._skillActionAnim.Action = aconan;
									break;
								}

							case RESOURCE_TYPE.Action_Non_Loop:
								{
									var aconan = ScriptableObject.CreateInstance<GameActionAnimation>();
									aconan.Resource_GroupID = sdi.Resource_GroupID;
									aconan.delayTime = MathHelper.MilliSecond2Float(sdi.Time);
									aconan.effectName = sdi.Resource_Name;
									aconan.bLoop = GameUtil.StringToBool(sdi.Loop);
									aconan.bLoopSkef = GameUtil.StringToBool(sdi.Loop_Skef);
									ANIMAION_CLIP anicpe;
									anicpe = GameUtil.StringToEnum<ANIMAION_CLIP>(sdi.Resource_Name);
									aconan.AniClip = anicpe;
									if (_characterObject != null)
									{
										if (_characterObject.MODEL_TYPE == MODEL_TYPE.EMIL)
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(false, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
										else
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(true, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
									}
									aconan.time = returnGamebject.length;
									aconan.speed = skillInfoData.Animation_Speed;
									aconan.bAnimationUse = true;

									_skillSlotArray[(int)slot]._skillActionAnim.Action = aconan;
									break;
								}
						}
					}
				}
			}


			{
				// Camera moves are added to _skillActionAnim, which is rebuilt only when the
				// animation group above had rows. When it had none, the moves go to the action
				// left from an earlier build.
				var sdiroffsetcameramove = skilldirection.GetSkillDirectionInfoData(skillInfoData.CameraMove_GroupID);

				if (sdiroffsetcameramove != null)
				{
					foreach (SkillDrectionInfoData sdi in sdiroffsetcameramove)
					{
						if (sdi == null)
							continue;

						switch (GameUtil.StringToEnum<RESOURCE_TYPE>(sdi.Resource_Type))
						{
							case RESOURCE_TYPE.CameraMove:
								var cmskill = ScriptableObject.CreateInstance<GameActionCameraMoveSkill>();
								cmskill.Resource_GroupID = sdi.Resource_GroupID;
								cmskill.delayTime = MathHelper.MilliSecond2Float(sdi.Time);
								cmskill.DirectionPosition = GameUtil.StringToEnum<DIRECTION_POSITION>(sdi.Direction_Position);
								_skillSlotArray[(int)slot]._skillActionAnim.AddCameraMove(cmskill);
								break;
						}
					}
				}
			}

			{
				// Builds the pre-skill animation group into _skillActionAnim_pre. Row handling and
				// clip loading are the same as for the main animation.
				var sdiroffsetanim = skilldirection.GetSkillDirectionInfoData(skillInfoData.Animation_GroupID_Pre);

				if (sdiroffsetanim != null)
				{
					GameUtil.Delete(_skillSlotArray[(int)slot]._skillActionAnim_pre);
					_skillSlotArray[(int)slot]._skillActionAnim_pre = ScriptableObject.CreateInstance<GameActionAnimationPre>();

					foreach (SkillDrectionInfoData sdi in sdiroffsetanim)
					{
						if (sdi == null)
							continue;

						switch (GameUtil.StringToEnum<RESOURCE_TYPE>(sdi.Resource_Type))
						{
							case RESOURCE_TYPE.Action:
								{
									var aconan = ScriptableObject.CreateInstance<GameActionAnimation>();
									aconan.Resource_GroupID = sdi.Resource_GroupID;
									aconan.delayTime = MathHelper.MilliSecond2Float(sdi.Time);
									aconan.effectName = sdi.Resource_Name;
									aconan.bLoop = GameUtil.StringToBool(sdi.Loop);
									aconan.bLoopSkef = GameUtil.StringToBool(sdi.Loop_Skef);
									ANIMAION_CLIP anicpe;
									anicpe = GameUtil.StringToEnum<ANIMAION_CLIP>(sdi.Resource_Name);
									aconan.AniClip = anicpe;
									if (_characterObject != null)
									{
										if (_characterObject.MODEL_TYPE == MODEL_TYPE.EMIL)
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(false, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
										else
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(true, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
									}
									aconan.time = returnGamebject.length;

									aconan.speed = skillInfoData.Animation_Speed;
									aconan.bAnimationUse = true;


									_skillSlotArray[(int)slot]._skillActionAnim_pre.Action = aconan;
									break;
								}

							case RESOURCE_TYPE.Action_Non_Loop:
								{
									var aconan = ScriptableObject.CreateInstance<GameActionAnimation>();
									aconan.Resource_GroupID = sdi.Resource_GroupID;
									aconan.delayTime = MathHelper.MilliSecond2Float(sdi.Time);
									aconan.effectName = sdi.Resource_Name;
									aconan.bLoop = GameUtil.StringToBool(sdi.Loop);
									aconan.bLoopSkef = GameUtil.StringToBool(sdi.Loop_Skef);
									ANIMAION_CLIP anicpe;
									anicpe = GameUtil.StringToEnum<ANIMAION_CLIP>(sdi.Resource_Name);
									aconan.AniClip = anicpe;
									if (_characterObject != null)
									{
										if (_characterObject.MODEL_TYPE == MODEL_TYPE.EMIL)
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(false, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
										else
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(true, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
									}
									aconan.time = returnGamebject.length;
									aconan.speed = skillInfoData.Animation_Speed;
									aconan.bAnimationUse = true;

									_skillSlotArray[(int)slot]._skillActionAnim_pre.Action = aconan;
									break;
								}
						}
					}
				}
			}

			{
				// Camera moves for the pre group go to _skillActionAnim_pre, under the same
				// condition as the main camera moves.
				var sdiroffsetcameramovepre = skilldirection.GetSkillDirectionInfoData(skillInfoData.CameraMove_GroupID_Pre);

				if (sdiroffsetcameramovepre != null)
				{
					foreach (SkillDrectionInfoData sdi in sdiroffsetcameramovepre)
					{
						if (sdi == null)
							continue;

						switch (GameUtil.StringToEnum<RESOURCE_TYPE>(sdi.Resource_Type))
						{
							case RESOURCE_TYPE.CameraMove:
								var cmskill = ScriptableObject.CreateInstance<GameActionCameraMoveSkill>();
								cmskill.Resource_GroupID = sdi.Resource_GroupID;
								cmskill.delayTime = MathHelper.MilliSecond2Float(sdi.Time);
								cmskill.DirectionPosition = GameUtil.StringToEnum<DIRECTION_POSITION>(sdi.Direction_Position);
								_skillSlotArray[(int)slot]._skillActionAnim_pre.AddCameraMove(cmskill);
								break;
						}
					}
				}
			}
		}

		// 패킷을 서버에서 보내주지 않는 오브젝트의 경우 강제로 초기화 할 수 있게 추가
		public IEnumerator SetSkillSlot(SkillInfo skillInfo, SkillDirectionInfo skilldirection, SKILL_SLOT slot, int Skillindex, int Reinforce = 0)
		{
			// Builds a slot from an index alone, for objects whose skills come from
			// CharObjectInfo. The steps match the hero overload except that there is no difficulty
			// scaling, so spells always use the table's Act values. The empty index leaves the
			// slot untouched.
			if (Skillindex == Const.SKILL_EMPTY_INDEX)
				yield break;

			// The index must have a SKILL_INFO row, because its fields are read directly.
			var skillInfoData = skillInfo.GetData(Skillindex);
			var sdiroffsetskill = skilldirection.GetSkillDirectionInfoData(skillInfoData.Skill_Index);

			GameUtil.Delete(_skillSlotArray[(int)slot]._skillAction);
			_skillSlotArray[(int)slot]._skillAction = ScriptableObject.CreateInstance<GameActionSkill>();

			_skillSlotArray[(int)slot].Skillindex = Skillindex;
			_skillSlotArray[(int)slot].MaxRange = skillInfoData.MaxRange;
			_skillSlotArray[(int)slot]._skillAction.side = skillInfoData.side;
			_skillSlotArray[(int)slot]._skillAction.Act_Target = GameUtil.StringToEnum<TARGET_TYPE>(skillInfoData.Act_Target);
			_skillSlotArray[(int)slot]._skillAction.ActionType = GameUtil.StringToEnum<ACTION_TYPE>(skillInfoData.ActionType);
			_skillSlotArray[(int)slot]._skillAction.SkillAttribute = GameUtil.StringToEnum<SKILL_ATTRIBUTE>(skillInfoData.SkillAttribute);
			_skillSlotArray[(int)slot]._skillAction.SkillGroup = GameUtil.StringToEnum<SKILL_GROUP>(skillInfoData.SkillGroup);
			_skillSlotArray[(int)slot]._skillAction.Action_Distance = skillInfoData.Action_Distance;
			_skillSlotArray[(int)slot]._skillAction.Action_Duration = skillInfoData.ModifyDuration;
			_skillSlotArray[(int)slot]._skillAction.Action_Tick_Time = skillInfoData.Action_Tick_Time;
			_skillSlotArray[(int)slot]._skillAction.Spell_index = skillInfoData.Spell_index;
			_skillSlotArray[(int)slot]._skillAction.Speed = skillInfoData.Speed;
			_skillSlotArray[(int)slot]._skillAction.SKILL_ICON = skillInfoData.SKILL_ICON;
			_skillSlotArray[(int)slot].nNoneSpellCondition = skillInfoData.Condition_NOT;
			_skillSlotArray[(int)slot].weaponGroup = skillInfoData.WeaponGroup;

			_skillSlotArray[(int)slot].fStartSkillTime = 0.0f;

			_skillSlotArray[(int)slot].Cooltime = skillInfoData.CoolDown;

			_skillSlotArray[(int)slot].RequiredPieceCount = skillInfoData.RequiredPieceCount;
			_skillSlotArray[(int)slot].PieceCondition = skillInfoData.PieceCondition;
			_skillSlotArray[(int)slot].CrowdControlLevel = GameUtil.StringToEnum<CROWD_CONTROL_LEVEL>(skillInfoData.CrowdControlLevel);

			//Effect 정보
			_skillSlotArray[(int)slot].preEffect = skillInfoData.preEffect;
			_skillSlotArray[(int)slot]._skillAction.preTargetEffect = skillInfoData.preTargetEffect;
			_skillSlotArray[(int)slot]._skillAction.skillEffect = skillInfoData.skillEffect;
			_skillSlotArray[(int)slot]._skillAction.skillTargetEffect = skillInfoData.skillTargetEffect;
			_skillSlotArray[(int)slot].skillCameraEffect = skillInfoData.skillCameraEffect;
			_skillSlotArray[(int)slot].skillTargetEffect = skillInfoData.skillTargetEffect;

			_skillSlotArray[(int)slot]._skillAction.skillSoundDamage = skillInfoData.skillSoundDamage;

			_skillSlotArray[(int)slot].TargetNumber = skillInfoData.TargetNumber;

			switch (slot)
			{
				case SKILL_SLOT.SLOT_0:
					_skillSlotArray[0].Skillindex = Skillindex;
					break;

				case SKILL_SLOT.SLOT_1:
					_skillSlotArray[1].Skillindex = Skillindex;
					break;

				case SKILL_SLOT.SLOT_2:
					_skillSlotArray[2].Skillindex = Skillindex;
					break;

				case SKILL_SLOT.SLOT_3:
					_skillSlotArray[3].Skillindex = Skillindex;
					break;

				case SKILL_SLOT.SLOT_4:
					_skillSlotArray[4].Skillindex = Skillindex;
					break;

				case SKILL_SLOT.SLOT_5:
					_skillSlotArray[5].Skillindex = Skillindex;
					break;
			}

			//HACK: 사운드-예외상황; CurrentGameType.HasFlag(GameType.Siege) 는 StageType 과 같음
			if (GameManager.inst.StageMode == eStageMode.Defence)
			{
				if (skillInfoData.Slot == "Attack")
				{
					_skillSlotArray[(int)slot]._skillAction.skillTargetSound = "WitchAttack1";
				}
			}

			// Same timing split as the hero overload, adding to this slot's GameActionSkill.
			foreach (var skillsinfodata in sdiroffsetskill)
			{
				if (skillsinfodata == null)
					continue;

				int Resource_GroupID = skillsinfodata.Resource_GroupID;

				if (GameUtil.StringToEnum<PLAY_TIMING>(skillsinfodata.Play_Timing) == PLAY_TIMING.Damaged)
				{
					switch (GameUtil.StringToEnum<RESOURCE_TYPE>(skillsinfodata.Resource_Type))
					{
						case RESOURCE_TYPE.FX:
							{
								DIRECTION_POSITION DirPosition = GameUtil.StringToEnum<DIRECTION_POSITION>(skillsinfodata.Direction_Position);
								SetGameActionEffectTarget(Resource_GroupID, slot, skillsinfodata, SetGameActionSpell2(DirPosition, skillInfoData));
							}
							break;

						case RESOURCE_TYPE.Sound:
							SetGameActionSoundDamage(Resource_GroupID, slot, skillsinfodata);
							break;

						case RESOURCE_TYPE.Bullet:
							{
								SetGameActionBulletEffect(Resource_GroupID, slot, skillInfoData, skillsinfodata);
							}
							break;
					}

				}
				else
				{
					switch (GameUtil.StringToEnum<RESOURCE_TYPE>(skillsinfodata.Resource_Type))
					{
						case RESOURCE_TYPE.FX:
							SetGameActionEffect(Resource_GroupID, slot, skillsinfodata);
							break;

						case RESOURCE_TYPE.Sound:
							SetGameActionSound(Resource_GroupID, slot, skillsinfodata);
							break;
					}
				}
			}


			{
				// Pre-skill group as in the hero overload: a null lookup keeps the old pre action,
				// and Damaged rows add nothing.
				var sdiroffsetpre = skilldirection.GetSkillDirectionInfoData(skillInfoData.preSkill_GroupID);

				if (sdiroffsetpre != null)
				{
					GameUtil.Delete(_skillSlotArray[(int)slot]._skillAction_pre);
					_skillSlotArray[(int)slot]._skillAction_pre = ScriptableObject.CreateInstance<GameActionSkillPre>();
					_skillSlotArray[(int)slot]._skillAction_pre.Spell_index_pre = skillInfoData.Spell_index_pre;

					foreach (var skillsinfodata in sdiroffsetpre)
					{
						if (skillsinfodata == null)
							continue;

						int Resource_GroupID = skillsinfodata.Resource_GroupID;

						if (GameUtil.StringToEnum<PLAY_TIMING>(skillsinfodata.Play_Timing) == PLAY_TIMING.Damaged)
						{
						}
						else
						{
							switch (GameUtil.StringToEnum<RESOURCE_TYPE>(skillsinfodata.Resource_Type))
							{
								case RESOURCE_TYPE.FX:
									SetGameActionEffect_Pre(Resource_GroupID, slot, skillsinfodata);
									break;
								case RESOURCE_TYPE.Sound:
									SetGameActionSound_Pre(Resource_GroupID, slot, skillsinfodata);
									break;
							}
						}
					}
				}
			}


			{
				// Main animation group, built as in the hero overload, with the last Action or
				// Action_Non_Loop row deciding the animation.
				var sdiroffsetanim = skilldirection.GetSkillDirectionInfoData(skillInfoData.Animation_GroupID);

				if (sdiroffsetanim != null)
				{
					GameUtil.Delete(_skillSlotArray[(int)slot]._skillActionAnim);
					_skillSlotArray[(int)slot]._skillActionAnim = ScriptableObject.CreateInstance<GameActionAnimationPre>();

					foreach (SkillDrectionInfoData sdi in sdiroffsetanim)
					{
						if (sdi == null)
							continue;

						switch (GameUtil.StringToEnum<RESOURCE_TYPE>(sdi.Resource_Type))
						{
							case RESOURCE_TYPE.Action:
								{
									var aconan = ScriptableObject.CreateInstance<GameActionAnimation>();
									aconan.Resource_GroupID = sdi.Resource_GroupID;
									aconan.delayTime = MathHelper.MilliSecond2Float(sdi.Time);
									aconan.effectName = sdi.Resource_Name;
									aconan.bLoop = GameUtil.StringToBool(sdi.Loop);
									aconan.bLoopSkef = GameUtil.StringToBool(sdi.Loop_Skef);
									ANIMAION_CLIP anicpe;
									anicpe = GameUtil.StringToEnum<ANIMAION_CLIP>(sdi.Resource_Name);
									aconan.AniClip = anicpe;
									if (_characterObject != null)
									{
										if (_characterObject.MODEL_TYPE == MODEL_TYPE.EMIL)
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(false, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
										else
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(true, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
									}
									aconan.time = returnGamebject.length;
									aconan.speed = skillInfoData.Animation_Speed;
									aconan.bAnimationUse = true;

									_skillSlotArray[(int)slot]._skillActionAnim.Action = aconan;
									break;
								}

							case RESOURCE_TYPE.Action_Non_Loop:
								{
									var aconan = ScriptableObject.CreateInstance<GameActionAnimation>();
									aconan.Resource_GroupID = sdi.Resource_GroupID;
									aconan.delayTime = MathHelper.MilliSecond2Float(sdi.Time);
									aconan.effectName = sdi.Resource_Name;
									aconan.bLoop = GameUtil.StringToBool(sdi.Loop);
									aconan.bLoopSkef = GameUtil.StringToBool(sdi.Loop_Skef);
									ANIMAION_CLIP anicpe;
									anicpe = GameUtil.StringToEnum<ANIMAION_CLIP>(sdi.Resource_Name);
									aconan.AniClip = anicpe;
									if (_characterObject != null)
									{
										if (_characterObject.MODEL_TYPE == MODEL_TYPE.EMIL)
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(false, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
										else
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(true, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
									}
									aconan.time = returnGamebject.length;
									aconan.speed = skillInfoData.Animation_Speed;
									aconan.bAnimationUse = true;

									_skillSlotArray[(int)slot]._skillActionAnim.Action = aconan;
									break;
								}
						}
					}
				}
			}


			{
				// Camera moves go to _skillActionAnim, which was rebuilt above only if its group
				// had rows.
				var sdiroffsetcameramove = skilldirection.GetSkillDirectionInfoData(skillInfoData.CameraMove_GroupID);

				if (sdiroffsetcameramove != null)
				{
					foreach (SkillDrectionInfoData sdi in sdiroffsetcameramove)
					{
						if (sdi == null)
							continue;

						switch (GameUtil.StringToEnum<RESOURCE_TYPE>(sdi.Resource_Type))
						{
							case RESOURCE_TYPE.CameraMove:
								var cmskill = ScriptableObject.CreateInstance<GameActionCameraMoveSkill>();
								cmskill.Resource_GroupID = sdi.Resource_GroupID;
								cmskill.delayTime = MathHelper.MilliSecond2Float(sdi.Time);
								cmskill.DirectionPosition = GameUtil.StringToEnum<DIRECTION_POSITION>(sdi.Direction_Position);
								_skillSlotArray[(int)slot]._skillActionAnim.AddCameraMove(cmskill);
								break;
						}
					}
				}
			}

			{
				// Pre animation group, stored in _skillActionAnim_pre.
				var sdiroffsetanim = skilldirection.GetSkillDirectionInfoData(skillInfoData.Animation_GroupID_Pre);

				if (sdiroffsetanim != null)
				{
					GameUtil.Delete(_skillSlotArray[(int)slot]._skillActionAnim_pre);
					_skillSlotArray[(int)slot]._skillActionAnim_pre = ScriptableObject.CreateInstance<GameActionAnimationPre>();

					foreach (SkillDrectionInfoData sdi in sdiroffsetanim)
					{
						if (sdi == null)
							continue;

						switch (GameUtil.StringToEnum<RESOURCE_TYPE>(sdi.Resource_Type))
						{
							case RESOURCE_TYPE.Action:
								{
									var aconan = ScriptableObject.CreateInstance<GameActionAnimation>();
									aconan.Resource_GroupID = sdi.Resource_GroupID;
									aconan.delayTime = MathHelper.MilliSecond2Float(sdi.Time);
									aconan.effectName = sdi.Resource_Name;
									aconan.bLoop = GameUtil.StringToBool(sdi.Loop);
									aconan.bLoopSkef = GameUtil.StringToBool(sdi.Loop_Skef);
									ANIMAION_CLIP anicpe;
									anicpe = GameUtil.StringToEnum<ANIMAION_CLIP>(sdi.Resource_Name);
									aconan.AniClip = anicpe;
									if (_characterObject != null)
									{
										if (_characterObject.MODEL_TYPE == MODEL_TYPE.EMIL)
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(false, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
										else
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(true, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
									}
									aconan.time = returnGamebject.length;
									aconan.speed = skillInfoData.Animation_Speed;
									aconan.bAnimationUse = true;


									_skillSlotArray[(int)slot]._skillActionAnim_pre.Action = aconan;
									break;
								}

							case RESOURCE_TYPE.Action_Non_Loop:
								{
									var aconan = ScriptableObject.CreateInstance<GameActionAnimation>();
									aconan.Resource_GroupID = sdi.Resource_GroupID;
									aconan.delayTime = MathHelper.MilliSecond2Float(sdi.Time);
									aconan.effectName = sdi.Resource_Name;
									aconan.bLoop = GameUtil.StringToBool(sdi.Loop);
									aconan.bLoopSkef = GameUtil.StringToBool(sdi.Loop_Skef);
									ANIMAION_CLIP anicpe;
									anicpe = GameUtil.StringToEnum<ANIMAION_CLIP>(sdi.Resource_Name);
									aconan.AniClip = anicpe;
									if (_characterObject != null)
									{
										if (_characterObject.MODEL_TYPE == MODEL_TYPE.EMIL)
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(false, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
										else
										{
											yield return StartCoroutine(GameUtil.GetAnimationClip(true, anicpe, (clip) =>
											{
												returnGamebject = clip;
											}));
										}
									}
									aconan.time = returnGamebject.length;
									aconan.speed = skillInfoData.Animation_Speed;
									aconan.bAnimationUse = true;

									_skillSlotArray[(int)slot]._skillActionAnim_pre.Action = aconan;
									break;
								}
						}
					}
				}
			}

			{
				// Camera moves for the pre group are added to _skillActionAnim_pre.
				var sdiroffsetcameramovepre = skilldirection.GetSkillDirectionInfoData(skillInfoData.CameraMove_GroupID_Pre);

				if (sdiroffsetcameramovepre != null)
				{
					foreach (SkillDrectionInfoData sdi in sdiroffsetcameramovepre)
					{
						if (sdi == null)
							continue;

						switch (GameUtil.StringToEnum<RESOURCE_TYPE>(sdi.Resource_Type))
						{
							case RESOURCE_TYPE.CameraMove:
								var cmskill = ScriptableObject.CreateInstance<GameActionCameraMoveSkill>();
								cmskill.Resource_GroupID = sdi.Resource_GroupID;
								cmskill.delayTime = MathHelper.MilliSecond2Float(sdi.Time);
								cmskill.DirectionPosition = GameUtil.StringToEnum<DIRECTION_POSITION>(sdi.Direction_Position);
								_skillSlotArray[(int)slot]._skillActionAnim_pre.AddCameraMove(cmskill);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Skill-slot version of the targeted effect. It builds the same fields from a Damaged FX
		/// row, attaches the spell list, and adds the result to the slot's main action.
		/// </summary>
		void SetGameActionEffectTarget(int Resource_GroupID, SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo, List<GameActionSpell> spellList)
		{
			var sacteff = ScriptableObject.CreateInstance<GameActionEffectTarget>();
			sacteff.Resource_GroupID = Resource_GroupID;
			sacteff.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			sacteff.effectName = tempDirectionInfo.Resource_Name;
			sacteff.ResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(tempDirectionInfo.Resource_Position);
			sacteff.ResourceLock = GameUtil.StringToEnum<RESOURCE_LOCK>(tempDirectionInfo.Resource_Lock);
			sacteff.GAME_ACTION_SPELL_LIST = spellList;
			sacteff.ReAction = GameUtil.StringToEnum<REACTION_TYPE>(tempDirectionInfo.Reaction_Ani);
			_skillSlotArray[(int)slot]._skillAction.AddEffectTarget(sacteff);

			//Effect 리소스를 PreLoad Collection에 보관시킨다.
			GameObjectManager.inst.ShowLoadEffect_PreLoad(sacteff.effectName);
		}

		/// <summary>
		/// Skill-slot version of the plain effect for non-Damaged FX rows, added to the slot's main
		/// action.
		/// </summary>
		void SetGameActionEffect(int Resource_GroupID, SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo)
		{
			var saceff = ScriptableObject.CreateInstance<GameActionEffect>();
			saceff.Resource_GroupID = Resource_GroupID;
			saceff.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			saceff.effectName = tempDirectionInfo.Resource_Name;
			saceff.ResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(tempDirectionInfo.Resource_Position);
			saceff.ResourceLock = GameUtil.StringToEnum<RESOURCE_LOCK>(tempDirectionInfo.Resource_Lock);
			saceff.DirectionPosition = GameUtil.StringToEnum<DIRECTION_POSITION>(tempDirectionInfo.Direction_Position);
			_skillSlotArray[(int)slot]._skillAction.AddEffect(saceff);

			//Effect 리소스를 PreLoad Collection에 보관시킨다.
			GameObjectManager.inst.ShowLoadEffect_PreLoad(saceff.effectName);
		}

		/// <summary>
		/// Skill-slot bullet. Every Bullet row of the skill writes the same BulletType into the
		/// action's projectile type before its bullet is added.
		/// </summary>
		void SetGameActionBulletEffect(int Resource_GroupID, SKILL_SLOT slot, SkillInfoData skillinfidata, SkillDrectionInfoData tempDirectionInfo)
		{
			var saceff = ScriptableObject.CreateInstance<GameActionBullet>();
			saceff.Resource_GroupID = Resource_GroupID;
			saceff.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			saceff.effectName = tempDirectionInfo.Resource_Name;

			saceff.ResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(tempDirectionInfo.Resource_Position);
			saceff.ResourceLock = GameUtil.StringToEnum<RESOURCE_LOCK>(tempDirectionInfo.Resource_Lock);
			_skillSlotArray[(int)slot]._skillAction.ProjectTileType = GameUtil.StringToEnum<PROJECTILE_TYPE>(skillinfidata.BulletType);
			_skillSlotArray[(int)slot]._skillAction.AddEffectBullet(saceff);

			//Effect 리소스를 PreLoad Collection에 보관시킨다.
			GameObjectManager.inst.ShowLoadEffect_PreLoad(saceff.effectName);
		}
		/// <summary>
		/// Effect for the pre-skill action. _skillAction_pre must already exist; the pre-skill loop
		/// creates it before calling this.
		/// </summary>
		void SetGameActionEffect_Pre(int Resource_GroupID, SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo)
		{
			var saceff = ScriptableObject.CreateInstance<GameActionEffect>();
			saceff.Resource_GroupID = Resource_GroupID;
			saceff.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			saceff.effectName = tempDirectionInfo.Resource_Name;
			saceff.ResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(tempDirectionInfo.Resource_Position);
			saceff.ResourceLock = GameUtil.StringToEnum<RESOURCE_LOCK>(tempDirectionInfo.Resource_Lock);
			saceff.DirectionPosition = GameUtil.StringToEnum<DIRECTION_POSITION>(tempDirectionInfo.Direction_Position);
			_skillSlotArray[(int)slot]._skillAction_pre.AddEffect(saceff);

			//Effect 리소스를 PreLoad Collection에 보관시킨다.
			GameObjectManager.inst.ShowLoadEffect_PreLoad(saceff.effectName);
		}

		/// <summary>
		/// Sound for non-Damaged skill rows. Being private, it is called only from this class, and
		/// those calls pass no voice type, so they take the default Max and skip the Speech
		/// preload.
		/// </summary>
		void SetGameActionSound(int Resource_GroupID, SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo, VOICE_TYPE inputVoiceType = VOICE_TYPE.Max)
		{
			var sace = ScriptableObject.CreateInstance<GameActionSound>();
			sace.Resource_GroupID = Resource_GroupID;
			sace.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			sace.soundName = tempDirectionInfo.Resource_Name;

			if (_characterObject != null)
				sace._characterTarget = _characterObject.CHARACTER_TARGET;

			sace._voiceType = inputVoiceType;

			// Only Speech voice sounds are preloaded, and they are attached under this gameObject,
			// which must therefore stay active.
			if (inputVoiceType == VOICE_TYPE.Speech)
			{
				//sound 오브젝트는 gameobject 의 자식으로 붙이기 때문에 이 gameobject 는 비활성화 하면 안됨. 
				StartCoroutine(sace.ExcuteEffectPreLoad(this.gameObject));
			}

			_skillSlotArray[(int)slot]._skillAction.AddSound(sace);
		}

		/// <summary>
		/// Adds a skill sound, then waits for its ExcuteEffectPreLoad with a null argument, where
		/// the Speech path passes this GameObject.
		/// </summary>
		IEnumerator SetGameActionSound_PreLoad(int Resource_GroupID, SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo)
		{
			var sace = ScriptableObject.CreateInstance<GameActionSound>();
			sace.Resource_GroupID = Resource_GroupID;
			sace.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			sace.soundName = tempDirectionInfo.Resource_Name;

			if (_characterObject != null)
				sace._characterTarget = _characterObject.CHARACTER_TARGET;

			_skillSlotArray[(int)slot]._skillAction.AddSound(sace);

			yield return StartCoroutine(sace.ExcuteEffectPreLoad(null));
		}


		/// <summary>
		/// Damaged sound for a skill slot. It differs from SetGameActionSound only in going through
		/// AddSoundDamage and in having no voice type.
		/// </summary>
		void SetGameActionSoundDamage(int Resource_GroupID, SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo)
		{
			var sace = ScriptableObject.CreateInstance<GameActionSound>();
			sace.Resource_GroupID = Resource_GroupID;
			sace.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			sace.soundName = tempDirectionInfo.Resource_Name;

			if (_characterObject != null)
				sace._characterTarget = _characterObject.CHARACTER_TARGET;

			_skillSlotArray[(int)slot]._skillAction.AddSoundDamage(sace);
		}
		/// <summary>
		/// Sound for the pre-skill action. Like the pre effect, it needs _skillAction_pre to exist
		/// already.
		/// </summary>
		void SetGameActionSound_Pre(int Resource_GroupID, SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo)
		{
			var sace = ScriptableObject.CreateInstance<GameActionSound>();
			sace.Resource_GroupID = Resource_GroupID;
			sace.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			sace.soundName = tempDirectionInfo.Resource_Name;

			if (_characterObject != null)
				sace._characterTarget = _characterObject.CHARACTER_TARGET;

			_skillSlotArray[(int)slot]._skillAction_pre.AddSound(sace);
		}

		/// <summary>
		/// Damaged-sound counterpart of SetGameActionSound_PreLoad. It adds the sound and then
		/// waits for the preload.
		/// </summary>
		IEnumerator SetGameActionSoundDamage_PreLoad(int Resource_GroupID, SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo)
		{
			var sace = ScriptableObject.CreateInstance<GameActionSound>();
			sace.Resource_GroupID = Resource_GroupID;
			sace.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
			sace.soundName = tempDirectionInfo.Resource_Name;

			if (_characterObject != null)
				sace._characterTarget = _characterObject.CHARACTER_TARGET;

			_skillSlotArray[(int)slot]._skillAction.AddSoundDamage(sace);

			yield return StartCoroutine(sace.ExcuteEffectPreLoad(null));
		}

		/// <summary>
		/// Builds a single spell from one Act block of the skill row and completes it from the
		/// spell table. Only Act01, Act02 and Act03 fill the fields; any other position leaves them
		/// at their defaults before the spell-table lookup.
		/// </summary>
		GameActionSpell SetGameActionSpell(DIRECTION_POSITION DirectPos, SkillInfoData skillData)
		{
			var newSpell = ScriptableObject.CreateInstance<GameActionSpell>();

			switch (DirectPos)
			{
				case DIRECTION_POSITION.Act01:
					//실제 데이터 
					newSpell.SpellIndex = skillData.Act01_Spell_Index;
					newSpell.ApplyType = GameUtil.StringToEnum<TARGET_APPLY_TYPE>(skillData.Act01_ApplyTarget);
					newSpell.AreaType = GameUtil.StringToEnum<TARGET_AREA_TYPE>(skillData.Act01_AreaType);
					newSpell.TargetType = GameUtil.StringToEnum<TARGET_TYPE>(skillData.Act01_AreaTarget);
					newSpell.RadiusMax = skillData.Act01_Radius_Max;
					newSpell.RadiusAngle = skillData.Act01_Radius_Angle;
					newSpell.BoxWidth = skillData.Act01_Box_Width;
					newSpell.BoxHeight = skillData.Act01_Box_Height;
					newSpell.Act_Value = skillData.Act01_Value;
					newSpell.GroundDistance = skillData.Act01_GroundDistance;
					newSpell.duration = skillData.Act01_Duration;
					newSpell.TickTime = skillData.Act01_TickTime;
					newSpell.Rate = skillData.Act01_Rate;
					break;

				case DIRECTION_POSITION.Act02:
					//실제 데이터 
					newSpell.SpellIndex = skillData.Act02_Spell_Index;
					newSpell.ApplyType = GameUtil.StringToEnum<TARGET_APPLY_TYPE>(skillData.Act02_ApplyTarget);
					newSpell.AreaType = GameUtil.StringToEnum<TARGET_AREA_TYPE>(skillData.Act02_AreaType);
					newSpell.TargetType = GameUtil.StringToEnum<TARGET_TYPE>(skillData.Act02_AreaTarget);
					newSpell.RadiusMax = skillData.Act02_Radius_Max;
					newSpell.RadiusAngle = skillData.Act02_Radius_Angle;
					newSpell.BoxWidth = skillData.Act02_Box_Width;
					newSpell.BoxHeight = skillData.Act02_Box_Height;
					newSpell.Act_Value = skillData.Act02_Value;
					newSpell.GroundDistance = skillData.Act02_GroundDistance;
					newSpell.duration = skillData.Act02_Duration;
					newSpell.TickTime = skillData.Act02_TickTime;
					newSpell.Rate = skillData.Act02_Rate;
					break;

				case DIRECTION_POSITION.Act03:
					//실제 데이터 
					newSpell.SpellIndex = skillData.Act03_Spell_Index;
					newSpell.ApplyType = GameUtil.StringToEnum<TARGET_APPLY_TYPE>(skillData.Act03_ApplyTarget);
					newSpell.AreaType = GameUtil.StringToEnum<TARGET_AREA_TYPE>(skillData.Act03_AreaType);
					newSpell.TargetType = GameUtil.StringToEnum<TARGET_TYPE>(skillData.Act03_AreaTarget);
					newSpell.RadiusMax = skillData.Act03_Radius_Max;
					newSpell.RadiusAngle = skillData.Act03_Radius_Angle;
					newSpell.BoxWidth = skillData.Act03_Box_Width;
					newSpell.BoxHeight = skillData.Act03_Box_Height;
					newSpell.Act_Value = skillData.Act03_Value;
					newSpell.GroundDistance = skillData.Act03_GroundDistance;
					newSpell.duration = skillData.Act03_Duration;
					newSpell.TickTime = skillData.Act03_TickTime;
					newSpell.Rate = skillData.Act03_Rate;
					break;
			}

			return SetGameActionSpellInfo(newSpell);
		}

		/// <summary>
		/// Looks up the spell table by the spell's SpellIndex. It copies the create, keep and apply
		/// FX with their positions, then the category, effect, apply, calculate, release and damage
		/// types, the value and the overlap count. The same spell object it received is returned.
		/// </summary>
		GameActionSpell SetGameActionSpellInfo(GameActionSpell spell)
		{
			var spellInfo = TableManager.inst.SPELL_INFO;
			var spellData = spellInfo.GetSpellInfoData(spell.SpellIndex);

			//Spell - Start Resource
			spell.CreateResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(spellData.Create_FX_Resource_Position);
			//Spell - Loop Resorce
			spell.KeepResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(spellData.Keep_FX_Resource_Position);
			//Spell - End Resorce
			spell.ApplyResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(spellData.Apply_FX_Resource_Position);
			spell.StartFX = spellData.Create_FX;
			spell.KeepFX = spellData.Keep_FX;
			spell.EndFX = spellData.Apply_FX;
			// Every spell completed here is locked, whatever Resource_Lock the direction row gives
			// the effect that carries it.
			spell.ResourceLock = RESOURCE_LOCK.Yes;

			spell.SpellCategoryType = GameUtil.StringToEnum<SPELL_CATEGORY_TYPE>(spellData.Category_Type);
			spell.SpellEffectType = GameUtil.StringToEnum<SPELL_EFFECT_TYPE>(spellData.Effect_Type);
			spell.SpellApplyType = GameUtil.StringToEnum<SPELL_APPLY_TYPE>(spellData.Apply_Type);
			spell.SpellCalculateType = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(spellData.Calculate_Type);
			spell.SpellReleaseType = GameUtil.StringToEnum<SPELL_RELEASE_TYPE>(spellData.ReleaseType);
			spell.SpellDamageType = GameUtil.StringToEnum<SPELL_DAMAGE_TYPE>(spellData.Damage_Type);
			spell.Spell_Value = spellData.Value;
			spell.Overlap_Count = spellData.Overlap_Count;

			return spell;
		}

		//20.11.22 policy:43960 버프 스킬의 1, 2, 3 번 데이터가 타겟 이펙트로 표시되는 문제 수정
		GameActionSpell SetGameActionSepllDirection_Act01(SkillInfoData skillData)
		{
			// Builds the Act01 spell without spell-table data; SetGameActionSpell2 completes it.
			// Unlike the Act02 and Act03 builders it also copies the skill attribute, and it never
			// sets Act_MainValue.
			var newSpell = ScriptableObject.CreateInstance<GameActionSpell>();

			//실제 데이터 
			newSpell.SpellIndex = skillData.Act01_Spell_Index;
			newSpell.ApplyType = GameUtil.StringToEnum<TARGET_APPLY_TYPE>(skillData.Act01_ApplyTarget);
			newSpell.AreaType = GameUtil.StringToEnum<TARGET_AREA_TYPE>(skillData.Act01_AreaType);
			newSpell.TargetType = GameUtil.StringToEnum<TARGET_TYPE>(skillData.Act01_AreaTarget);
			newSpell.RadiusMax = skillData.Act01_Radius_Max;
			newSpell.RadiusAngle = skillData.Act01_Radius_Angle;
			newSpell.BoxWidth = skillData.Act01_Box_Width;
			newSpell.BoxHeight = skillData.Act01_Box_Height;
			newSpell.Act_Value = skillData.Act01_Value;
			newSpell.GroundDistance = skillData.Act01_GroundDistance;
			newSpell.duration = skillData.Act01_Duration;
			newSpell.SkillAttribute = GameUtil.StringToEnum<SKILL_ATTRIBUTE>(skillData.SkillAttribute);
			newSpell.TickTime = skillData.Act01_TickTime;
			newSpell.SpellWeaponGroup = skillData.WeaponGroup;
			newSpell.Rate = skillData.Act01_Rate;

			return newSpell;
		}

		/// <summary>
		/// Act02 builder, with the same fields as Act01 except the skill attribute.
		/// </summary>
		GameActionSpell SetGameActionSepllDirection_Act02(SkillInfoData skillData)
		{
			var newSpell = ScriptableObject.CreateInstance<GameActionSpell>();

			//실제 데이터 
			newSpell.SpellIndex = skillData.Act02_Spell_Index;
			newSpell.ApplyType = GameUtil.StringToEnum<TARGET_APPLY_TYPE>(skillData.Act02_ApplyTarget);
			newSpell.AreaType = GameUtil.StringToEnum<TARGET_AREA_TYPE>(skillData.Act02_AreaType);
			newSpell.TargetType = GameUtil.StringToEnum<TARGET_TYPE>(skillData.Act02_AreaTarget);
			newSpell.RadiusMax = skillData.Act02_Radius_Max;
			newSpell.RadiusAngle = skillData.Act02_Radius_Angle;
			newSpell.BoxWidth = skillData.Act02_Box_Width;
			newSpell.BoxHeight = skillData.Act02_Box_Height;
			newSpell.Act_Value = skillData.Act02_Value;
			newSpell.GroundDistance = skillData.Act02_GroundDistance;
			newSpell.duration = skillData.Act02_Duration;
			newSpell.TickTime = skillData.Act02_TickTime;
			newSpell.SpellWeaponGroup = skillData.WeaponGroup;
			newSpell.Rate = skillData.Act02_Rate;

			// When Act02_Use parses to Sub, Act_MainValue takes Act01_Value. For example,
			// Act01_Value 150 gives a Sub Act02 spell an Act_MainValue of 150, which may be a
			// difficulty-scaled value during the hero build.
			if (GameUtil.StringToEnum<SPELL_ACT_USE>(skillData.Act02_Use) == SPELL_ACT_USE.Sub)
			{
				newSpell.Act_MainValue = skillData.Act01_Value;
			}

			return newSpell;
		}

		/// <summary>
		/// Act03 builder. Like Act02, a Sub Act03 spell also gets Act01_Value as its Act_MainValue.
		/// </summary>
		GameActionSpell SetGameActionSepllDirection_Act03(SkillInfoData skillData)
		{
			var newSpell = ScriptableObject.CreateInstance<GameActionSpell>();

			//실제 데이터 
			newSpell.SpellIndex = skillData.Act03_Spell_Index;
			newSpell.ApplyType = GameUtil.StringToEnum<TARGET_APPLY_TYPE>(skillData.Act03_ApplyTarget);
			newSpell.AreaType = GameUtil.StringToEnum<TARGET_AREA_TYPE>(skillData.Act03_AreaType);
			newSpell.TargetType = GameUtil.StringToEnum<TARGET_TYPE>(skillData.Act03_AreaTarget);
			newSpell.RadiusMax = skillData.Act03_Radius_Max;
			newSpell.RadiusAngle = skillData.Act03_Radius_Angle;
			newSpell.BoxWidth = skillData.Act03_Box_Width;
			newSpell.BoxHeight = skillData.Act03_Box_Height;
			newSpell.Act_Value = skillData.Act03_Value;
			newSpell.GroundDistance = skillData.Act03_GroundDistance;
			newSpell.duration = skillData.Act03_Duration;
			newSpell.TickTime = skillData.Act03_TickTime;
			newSpell.SpellWeaponGroup = skillData.WeaponGroup;
			newSpell.Rate = skillData.Act03_Rate;

			if (GameUtil.StringToEnum<SPELL_ACT_USE>(skillData.Act03_Use) == SPELL_ACT_USE.Sub)
			{
				newSpell.Act_MainValue = skillData.Act01_Value;
			}

			return newSpell;
		}

		/// <summary>
		/// Maps a direction position to one, two or three spells in Act order, each completed from
		/// the spell table. Act0102 gives Act01 then Act02, Act0103 gives Act01 then Act03, Act0203
		/// gives Act02 then Act03, and Act010203 gives all three. Any other position gives an empty
		/// list, so the targeted effect then carries no spells.
		/// </summary>
		List<GameActionSpell> SetGameActionSpell2(DIRECTION_POSITION DirectPos, SkillInfoData skillData)
		{
			var newSpellList = new List<GameActionSpell>();

			switch (DirectPos)
			{
				case DIRECTION_POSITION.Act01:
					var spellToRegister = SetGameActionSepllDirection_Act01(skillData);
					newSpellList.Add(SetGameActionSpellInfo(spellToRegister));
					break;

				case DIRECTION_POSITION.Act02:
					var spellToRegister2 = SetGameActionSepllDirection_Act02(skillData);
					newSpellList.Add(SetGameActionSpellInfo(spellToRegister2));
					break;

				case DIRECTION_POSITION.Act03:
					var spellToRegister3 = SetGameActionSepllDirection_Act03(skillData);
					newSpellList.Add(SetGameActionSpellInfo(spellToRegister3));
					break;

				case DIRECTION_POSITION.Act0102:
					var spellToRegister4 = SetGameActionSepllDirection_Act01(skillData);
					newSpellList.Add(SetGameActionSpellInfo(spellToRegister4));
					var spellToRegister5 = SetGameActionSepllDirection_Act02(skillData);
					newSpellList.Add(SetGameActionSpellInfo(spellToRegister5));
					break;

				case DIRECTION_POSITION.Act0103:
					var spellToRegister6 = SetGameActionSepllDirection_Act01(skillData);
					newSpellList.Add(SetGameActionSpellInfo(spellToRegister6));
					var spellToRegister7 = SetGameActionSepllDirection_Act03(skillData);
					newSpellList.Add(SetGameActionSpellInfo(spellToRegister7));
					break;

				case DIRECTION_POSITION.Act0203:
					var spellToRegister8 = SetGameActionSepllDirection_Act02(skillData);
					newSpellList.Add(SetGameActionSpellInfo(spellToRegister8));
					var spellToRegister9 = SetGameActionSepllDirection_Act03(skillData);
					newSpellList.Add(SetGameActionSpellInfo(spellToRegister9));
					break;

				case DIRECTION_POSITION.Act010203:
					var spellToRegister10 = SetGameActionSepllDirection_Act01(skillData);
					newSpellList.Add(SetGameActionSpellInfo(spellToRegister10));
					var spellToRegister11 = SetGameActionSepllDirection_Act02(skillData);
					newSpellList.Add(SetGameActionSpellInfo(spellToRegister11));
					var spellToRegister12 = SetGameActionSepllDirection_Act03(skillData);
					newSpellList.Add(SetGameActionSpellInfo(spellToRegister12));
					break;
			}

			return newSpellList;
		}

		//모든 쿨타임 초기화
		public void Reset_All_Skill_CoolTime()
		{
			// Makes every non-empty slot ready by setting its start time to 0 and clears its UI
			// cooldown. Without a stage controller nothing changes, which holds for every reset
			// and start method below.
			StageController _Contrl = GameObjectManager.inst.GetStageContrl();
			if (_Contrl == null)
				return;

			for (int i = 0; i < _skillSlotArray.Length; i++)
			{
				if (_skillSlotArray[i].Skillindex > 0)
				{
					_skillSlotArray[i].fStartSkillTime = 0.0f;

					if (_charObjectInfo != null)
					{
						// A hero always updates the battle UI. A co-op object updates it only
						// while a friend is active, and other kinds change only the slot state.
						switch (_charObjectInfo.ObjKind)
						{
							case OBJECT_KIND.HERO:
								UIManager.inst.CanvasBattle.ResetSkillCoolTime(i);
								break;
							case OBJECT_KIND.OTHER_COOP:
								if( GameObjectManager.inst.IS_ACTIVE_FRIEND == true )
									UIManager.inst.CanvasBattle.ResetSkillCoolTime(i);
								break;
							default:
								break;
						}
					}
				}
			}
		}

		//특정무기 스킬 쿨타임 초기화
		public void Reset_All_Skill_CoolTime(Packet.DataType.eWeaponGroup inputWeaponGroup, int SkillSlot = -2)
		{
			// Same as the full reset but limited to slots whose weaponGroup matches, and it skips
			// index SkillSlot. The default -2 matches no index, so by default no slot is skipped.
			StageController _Contrl = GameObjectManager.inst.GetStageContrl();
			if (_Contrl == null)
				return;

			for (int i = 0; i < _skillSlotArray.Length; i++)
			{
				if ((_skillSlotArray[i].Skillindex > 0) && (_skillSlotArray[i].weaponGroup == inputWeaponGroup) && (i != SkillSlot))
				{
					_skillSlotArray[i].fStartSkillTime = 0.0f;

					if (_charObjectInfo != null)
					{
						switch (_charObjectInfo.ObjKind)
						{
							case OBJECT_KIND.HERO:
								UIManager.inst.CanvasBattle.ResetSkillCoolTime(i);
								break;
							case OBJECT_KIND.OTHER_COOP:
								if ( GameObjectManager.inst.IS_ACTIVE_FRIEND == true )
									UIManager.inst.CanvasBattle.ResetSkillCoolTime(i);
								break;
							default:
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Reports whether a slot value is already in the scratch list, and a null list counts as
		/// present. The reset methods call it while filling the freshly cleared list, so each slot
		/// value enters the list at most once.
		/// </summary>
		bool Is_Exist_SkillSlotIn_CoolList(SKILL_SLOT SkillSlot)
		{
			if (_cooltimeresetsort == null)
				return true;

			foreach (var data in _cooltimeresetsort)
			{
				if (data == null)
					continue;

				if (data.slot == SkillSlot)
					return true;
			}

			return false;
		}


		//특정 스롯 스킬 쿨타임 초기화
		public void Reset_All_Skill_CoolTime(Packet.DataType.eWeaponGroup inputWeaponGroup, int Count, SKILL_SLOT SkillSlot)
		{
			// Resets up to Count slots of the given weapon group. Candidates are non-empty slots
			// for which ObjectAI's Check_SkillSlot_CoolTime returns false, taken in random order,
			// and SkillSlot itself is never reset. _ai must be cached by a setup coroutine before
			// this runs.
			int nLoopCnt = Count;

			StageController _Contrl = GameObjectManager.inst.GetStageContrl();
			if (_Contrl == null)
				return;

			if (_cooltimeresetsort == null)
				return;

			_cooltimeresetsort.Clear();
			for (int i = 0; i < _skillSlotArray.Length; i++)
			{
				// The cooldown test is delegated to ObjectAI rather than computed from the start
				// time here.
				if ((_skillSlotArray[i].Skillindex > 0) && (_skillSlotArray[i].weaponGroup == inputWeaponGroup) && (_ai.Check_SkillSlot_CoolTime(_skillSlotArray[i].slot) == false) && (Is_Exist_SkillSlotIn_CoolList(_skillSlotArray[i].slot) == false))
				{
					_cooltimeresetsort.Add(_skillSlotArray[i]);
				}
			}

			// For distinct entries the comparer returns -1 or 0 from Random.Next(-1, 1), so the
			// resulting order depends on the random sequence, and which candidates come first
			// varies between calls.
			_cooltimeresetsort.Sort(delegate (SkillSlot a, SkillSlot b)
			{
				if (a == b)
					return 0;

				return _random.Next(-1, 1);
			});

			foreach (var skillslotData in _cooltimeresetsort)
			{
				if (skillslotData == null)
					continue;

				// The excluded slot is skipped without using up any of Count.
				if (skillslotData.slot == SkillSlot)
				{
					//대상아닌거 continue;
					continue;
				}
				else
				{
					//대상 스트 수 정리
					skillslotData.fStartSkillTime = 0.0f;

					if (_charObjectInfo != null)
					{
						switch (_charObjectInfo.ObjKind)
						{
							case OBJECT_KIND.HERO:
								UIManager.inst.CanvasBattle.ResetSkillCoolTime((int)skillslotData.slot);
								break;
							case OBJECT_KIND.OTHER_COOP:
								if (GameObjectManager.inst.IS_ACTIVE_FRIEND == true)
									UIManager.inst.CanvasBattle.ResetSkillCoolTime((int)skillslotData.slot);
								break;
							default:
								break;
						}
					}

					nLoopCnt--;
					// The counter drops after each reset and the loop stops at zero or below.
					// Count 2 resets at most two slots, and a Count of 0 or less still resets the
					// first candidate, because the counter reaches -1 only after that reset.
					if (nLoopCnt <= 0)
					{
						//횟수 체크해서 break;
						break;
					}
				}
			}
		}

		//특정 스롯 스킬 쿨타임 초기화
		public void Reset_All_Skill_CoolTime(int Count, SKILL_SLOT SkillSlot)
		{
			// Same as the weapon-group version but over slots of every group: up to Count random
			// candidates that ObjectAI reports false for, never SkillSlot, and at least one reset
			// when a candidate exists.
			int nLoopCnt = Count;

			StageController _Contrl = GameObjectManager.inst.GetStageContrl();
			if (_Contrl == null)
				return;

			if (_cooltimeresetsort == null)
				return;

			_cooltimeresetsort.Clear();
			for (int i = 0; i < _skillSlotArray.Length; i++)
			{
				if ((_skillSlotArray[i].Skillindex > 0) && (_ai.Check_SkillSlot_CoolTime(_skillSlotArray[i].slot) == false) && (Is_Exist_SkillSlotIn_CoolList(_skillSlotArray[i].slot) == false))
				{
					_cooltimeresetsort.Add(_skillSlotArray[i]);
				}
			}

			_cooltimeresetsort.Sort(delegate (SkillSlot a, SkillSlot b)
			{
				if (a == b)
					return 0;

				return _random.Next(-1, 1);
			});

			foreach (var skillslotData in _cooltimeresetsort)
			{
				if (skillslotData == null)
					continue;

				if (skillslotData.slot == SkillSlot)
				{
					//대상아닌거 continue;
					continue;
				}
				else
				{
					//대상 스트 수 정리
					skillslotData.fStartSkillTime = 0.0f;

					if (_charObjectInfo != null)
					{
						switch (_charObjectInfo.ObjKind)
						{
							case OBJECT_KIND.HERO:
								UIManager.inst.CanvasBattle.ResetSkillCoolTime((int)skillslotData.slot);
								break;
							case OBJECT_KIND.OTHER_COOP:
								if( GameObjectManager.inst.IS_ACTIVE_FRIEND == true )
									UIManager.inst.CanvasBattle.ResetSkillCoolTime((int)skillslotData.slot);
								break;
							default:
								break;
						}
					}

					nLoopCnt--;
					if (nLoopCnt <= 0)
					{
						//횟수 체크해서 break;
						break;
					}
				}
			}
		}

		//특정 스롯 스킬 쿨타임 초기화
		public void Reset_All_Skill_CoolTime(int SkillSlot)
		{
			// Resets every non-empty slot except index SkillSlot and clears their UI cooldowns.
			StageController _Contrl = GameObjectManager.inst.GetStageContrl();
			if (_Contrl == null)
				return;

			for (int i = 0; i < _skillSlotArray.Length; i++)
			{
				if (_skillSlotArray[i].Skillindex > 0 && (i != SkillSlot))
				{
					_skillSlotArray[i].fStartSkillTime = 0.0f;

					if (_charObjectInfo != null)
					{
						switch (_charObjectInfo.ObjKind)
						{
							case OBJECT_KIND.HERO:
								UIManager.inst.CanvasBattle.ResetSkillCoolTime(i);
								break;
							case OBJECT_KIND.OTHER_COOP:
								if ( GameObjectManager.inst.IS_ACTIVE_FRIEND == true )
									UIManager.inst.CanvasBattle.ResetSkillCoolTime(i);
								break;
							default:
								break;
						}
					}
				}
			}
		}

		//모든쿨타임 초기화 
		public void Set_All_Skill_CoolTime()
		{
			// The opposite of the full reset: every non-empty slot starts its cooldown now, and
			// its UI cooldown is cleared and started again.
			StageController _Contrl = GameObjectManager.inst.GetStageContrl();
			if (_Contrl == null)
				return;

			for (int i = 0; i < _skillSlotArray.Length; i++)
			{
				if (_skillSlotArray[i].Skillindex > 0)
				{
					// With Time.time as the start, the slot is ready again only after its
					// effective cooldown has passed.
					_skillSlotArray[i].fStartSkillTime = Time.time;

					if (_charObjectInfo != null)
					{
						switch (_charObjectInfo.ObjKind)
						{
							case OBJECT_KIND.HERO:
								UIManager.inst.CanvasBattle.ResetSkillCoolTime(i);
								UIManager.inst.CanvasBattle.SetSkillCoolTime(i);
								break;
							case OBJECT_KIND.OTHER_COOP:
								if (GameObjectManager.inst.IS_ACTIVE_FRIEND == true)
								{
									UIManager.inst.CanvasBattle.ResetSkillCoolTime(i);
									UIManager.inst.CanvasBattle.SetSkillCoolTime(i);
								}
								break;
							default:
								break;
						}
					}
				}
			}
		}

		//특정카운드만큼의 랜덤 쿨타임 초기화. 
		public void Set_All_Skill_CoolTime(int Count)
		{
			// Starts cooldowns on up to Count randomly ordered non-empty slots. The counting
			// matches the reset overloads, so at least one slot starts when there is a candidate.
			int nLoopCnt = Count;

			StageController _Contrl = GameObjectManager.inst.GetStageContrl();
			if (_Contrl == null)
				return;

			if (_cooltimeresetsort == null)
				return;

			_cooltimeresetsort.Clear();
			for (int i = 0; i < _skillSlotArray.Length; i++)
			{
				// Candidates are slots for which Check_SkillSlot_CoolTime returns true, the
				// opposite filter to the reset overloads, and there is no excluded slot.
				if ((_skillSlotArray[i].Skillindex > 0) && (_ai.Check_SkillSlot_CoolTime(_skillSlotArray[i].slot) == true))
				{
					_cooltimeresetsort.Add(_skillSlotArray[i]);
				}
			}

			_cooltimeresetsort.Sort(delegate (SkillSlot a, SkillSlot b)
			{
				if (a == b)
					return 0;

				return _random.Next(-1, 1);
			});

			foreach (var skillslotData in _cooltimeresetsort)
			{
				if (skillslotData.Skillindex > 0)
				{
					skillslotData.fStartSkillTime = Time.time;

					if (_charObjectInfo != null)
					{
						switch (_charObjectInfo.ObjKind)
						{
							case OBJECT_KIND.HERO:
								UIManager.inst.CanvasBattle.ResetSkillCoolTime((int)skillslotData.slot);
								UIManager.inst.CanvasBattle.SetSkillCoolTime((int)skillslotData.slot);
								break;
							case OBJECT_KIND.OTHER_COOP:
								if (GameObjectManager.inst.IS_ACTIVE_FRIEND == true)
								{
									UIManager.inst.CanvasBattle.ResetSkillCoolTime((int)skillslotData.slot);
									UIManager.inst.CanvasBattle.SetSkillCoolTime((int)skillslotData.slot);
								}
								break;
							default:
								break;
						}
					}

					nLoopCnt--;
					if (nLoopCnt <= 0)
					{
						break;
					}
				}
			}
		}
		//고정 쿨타임 옵션관련
		public void SetSkillCoolTime_PassiveReduceTime(SKILL_SLOT slot, float fReduceTime = 0f)
		{
			// Stores a cooldown reduction in seconds for the slot. Negative values become 0 and
			// Max is ignored. Calculate_ActiveSkill_PassiveReduceTime writes the same field
			// directly, without the clamp.
			if (slot == SKILL_SLOT.Max)
				return;
			if (fReduceTime <= 0.0f)
				fReduceTime = 0.0f;

			_skillSlotArray[(int)slot].fPassive_ReduceTime = fReduceTime;
		}

		/// <summary>
		/// Returns the stored reduction in seconds, or 0 for Max.
		/// </summary>
		public float GetSkillCoolTime_PassiveReduceTime(SKILL_SLOT slot)
		{
			if (slot == SKILL_SLOT.Max)
				return 0;

			return _skillSlotArray[(int)slot].fPassive_ReduceTime;
		}

		// 스킬 패시브 아이템에 해당하는 쿨타임을 미리 계산시켜놓는다. 
		void Calculate_ActiveSkill_PassiveReduceTime()
		{
			// Each of the four listed passive spells that the character has maps to one weapon
			// group, and every non-empty slot of that group gets reduction = Cooltime ×
			// Act_Value%, in seconds. For example, Cooltime 8000 with Act_Value 20 gives 1600,
			// stored as 1.6 seconds. Slots of other groups keep their previous value.
			if (_charObjectInfo != null)
			{
				List<SPELL_TYPE_INDEX> NotAffectReduceTimeList = new List<SPELL_TYPE_INDEX>();
				NotAffectReduceTimeList.Add(SPELL_TYPE_INDEX.Spell_11301);
				NotAffectReduceTimeList.Add(SPELL_TYPE_INDEX.Spell_11302);
				NotAffectReduceTimeList.Add(SPELL_TYPE_INDEX.Spell_11303);
				NotAffectReduceTimeList.Add(SPELL_TYPE_INDEX.Spell_11304);

				for (int nLoop = 0; nLoop < NotAffectReduceTimeList.Count; nLoop++)
				{
					if (_charObjectInfo.CharObj.PROCESS.IsPassive(NotAffectReduceTimeList[nLoop]) == true)
					{
						//해당무기 그룹 찾기
						Packet.DataType.eWeaponGroup nWeaponGroup = Packet.DataType.eWeaponGroup.Max;
						switch (NotAffectReduceTimeList[nLoop])
						{
							case SPELL_TYPE_INDEX.Spell_11301:
								nWeaponGroup = Packet.DataType.eWeaponGroup.Justice;
								break;
							case SPELL_TYPE_INDEX.Spell_11302:
								nWeaponGroup = Packet.DataType.eWeaponGroup.Wisdom;
								break;
							case SPELL_TYPE_INDEX.Spell_11303:
								nWeaponGroup = Packet.DataType.eWeaponGroup.Proprieties;
								break;
							case SPELL_TYPE_INDEX.Spell_11304:
								nWeaponGroup = Packet.DataType.eWeaponGroup.Benevolence;
								break;
							default:
								break;
						}

						// A passive that is not a GameActionBuffBase changes nothing.
						GameActionBuffBase Skilldata = _charObjectInfo.CharObj.PROCESS.GetPassive(NotAffectReduceTimeList[nLoop]) as GameActionBuffBase;
						if (Skilldata != null)
						{
							//스킬슬릇의 무기 그룹에 맞춰 적용해야 하기때문에 모든 슬릇에 한번씩 검사를 한다.
							for (int nSlot = 0; nSlot < 7; nSlot++)
							{
								// A slot has one weapon group, so at most one of the four spells
								// writes its reduction, and index 6 is included in the scan.
								if ((_skillSlotArray[nSlot].Skillindex > 0) && (_skillSlotArray[nSlot].weaponGroup == nWeaponGroup))
								{
									float fRealReduceTime = 0.0f;
									fRealReduceTime = (int)_skillSlotArray[nSlot].Cooltime * (Skilldata.Act_Value * 0.01f);
									_skillSlotArray[nSlot].fPassive_ReduceTime = fRealReduceTime * 0.001f;
								}
							}
						}
					}
				}
			}
		}

		//스킬 슬롯에 늘릴시간 리스트에 Add시간을 추가 시킨다. 
		public void Insert_AddTime_To_SkillInfo(SPELL_TYPE_INDEX SpellIndex, float PercentValue, bool bRunningSkill)
		{
			// Skips empty slots and slots already holding this spell. For each remaining slot it
			// compares elapsed time with the effective cooldown: base seconds plus adds, minus
			// reduces, minus the passive reduction. With bRunningSkill it acts only on slots still
			// cooling whose bStartTrigger is set; otherwise only on slots already past their
			// cooldown with the trigger clear. A slot that qualifies gets an add entry.
			for (int i = 0; i < 7; i++)
			{
				if (_skillSlotArray[i].Skillindex > 0)
				{
					//이미 해당 스펠 정보가 있으면 넘어간다. 만약여기까지 왔다면 우리가 걱정해야 할 부분은 버프 보유시간일 확률이 높다.
					if (Is_Spell_In_AddCooltimeList(_skillSlotArray[i].slot, SpellIndex) == true)
					{
						continue;
					}

					float fCurTime = 0.0f;
					float fNeedCoolTime = 0.0f;
					float fPlusAddCoolTime = 0.0f;
					float fPlusReduceCoolTime = 0.0f;
					float fPassiveReduceCoolTime = 0.0f;

					// Example: a slot started at 10.0 with Cooltime 8000, one add of 2.0, no
					// reduce and a passive reduction of 1.6 has an effective cooldown of 8 + 2 − 0
					// − 1.6 = 8.4. At Time.time 15.0, fCurTime is 5.0, so the slot is still
					// cooling.
					fCurTime = Time.time - (float)_skillSlotArray[i].fStartSkillTime;
					fNeedCoolTime = (int)_skillSlotArray[i].Cooltime * 0.001f;
					fPassiveReduceCoolTime = (float)_skillSlotArray[i].fPassive_ReduceTime;

					// Null entries and entries marked Max are left out of the sums, and the same
					// rule applies to the reduce sum and in CoolTimeEnd_Condition_Process.
					for(int nTemp = 0; nTemp < _skillSlotArray[i].AddTimeList.Count; nTemp++)
					{
						if (_skillSlotArray[i].AddTimeList[nTemp] != null && _skillSlotArray[i].AddTimeList[nTemp].SpellIndex != SPELL_TYPE_INDEX.Max)
						{
							fPlusAddCoolTime += _skillSlotArray[i].AddTimeList[nTemp].fValue;
						}
					}

					for (int nTemp = 0; nTemp < _skillSlotArray[i].ReduceTimeList.Count; nTemp++)
					{
						if (_skillSlotArray[i].ReduceTimeList[nTemp] != null && _skillSlotArray[i].ReduceTimeList[nTemp].SpellIndex != SPELL_TYPE_INDEX.Max)
						{
							fPlusReduceCoolTime += _skillSlotArray[i].ReduceTimeList[nTemp].fValue;
						}
					}
					
					bool bCheck = false;
					//현재 연출 진행중인 스킬이라면
					if (bRunningSkill == true)
					{
						//현재진행중인 스킬인데 진행을 하고 있고 아직 쿨타임이 끝나지 않았다면 체크한다.
						if (fCurTime < ((fNeedCoolTime + fPlusAddCoolTime) - fPlusReduceCoolTime) - fPassiveReduceCoolTime && _skillSlotArray[i].bStartTrigger == true)
							bCheck = true;
					}
					else
					{
						//현재연출 진행중이 아닌 스킬인데 이미 쿨타임이 끝나가지고 있다면 체크한다.
						if (fCurTime >= ((fNeedCoolTime + fPlusAddCoolTime) - fPlusReduceCoolTime) - fPassiveReduceCoolTime && _skillSlotArray[i].bStartTrigger == false)
							bCheck = true;
					}

					if (bCheck == true)
					{ 
						float fRealAddTime = 0.0f;
						// Example: Cooltime 8000 and PercentValue 25 give 2000, which is pushed as
						// 2.0 seconds.
						fRealAddTime = (int)_skillSlotArray[i].Cooltime * (PercentValue * 0.01f);
															
						bool bAlreadyIn = false;
						for (int nTemp = 0; nTemp < _skillSlotArray[i].AddTimeList.Count; nTemp++)
						{
							if (_skillSlotArray[i].AddTimeList[nTemp] != null && _skillSlotArray[i].AddTimeList[nTemp].SpellIndex == SpellIndex)
							{
								bAlreadyIn = true;
							}
						}
						
						if (bAlreadyIn == false)
						{
							//Spell을 넣어놓는 임시 공간
							//Spell을 보유시간 버프로 인해 해제가 될때 지워줘야 할 녀석들.
							Push_AddTime_Slot(_skillSlotArray[i].slot, SpellIndex, fRealAddTime * 0.001f);
							
							if(_characterObject != null)
							{
								// Uses CharacterObject's OBJECTKIND, not the team info's ObjKind
								// that the reset methods use, and sends no UI update when no
								// CharacterObject is cached.
								switch (_characterObject.OBJECTKIND)
								{
									case OBJECT_KIND.HERO:
										UIManager.inst.CanvasBattle.AddSkillCoolTime((SKILL_SLOT)i);
										break;
									case OBJECT_KIND.OTHER_COOP:
										if (GameObjectManager.inst.IS_ACTIVE_FRIEND == true)
										{
											UIManager.inst.CanvasBattle.AddSkillCoolTime((SKILL_SLOT)i);
										}
										break;
									default:
										break;
								}
							}
						}
					}
				}
			}
		}

		//스킬 슬롯에 늘었던 시간 리스트 비우기 
		public void Release_AddTime_InSkillInfo()
		{
			// Drops the add entries of every non-empty slot at once. It first sums the
			// non-negative ones and asks the UI to correct that slot's remaining cooldown by the
			// total. For example, entries of 2.0 and 0.5 pass 2.5 to Correction_Remain_CoolTime.
			for (int i = 0; i < 7; i++)
			{
				if (_skillSlotArray[i].Skillindex > 0)
				{
					float fRealAddTime = 0.0f;
					//해제 대상이 되는 SpellIndex의 버프 시간을 찾아서 참조하자. 

					for (int nTemp = 0; nTemp < _skillSlotArray[i].AddTimeList.Count; nTemp++)
					{
						// Negative entries are left out of the correction but still removed by the
						// Clear below.
						if (_skillSlotArray[i].AddTimeList[nTemp] != null && _skillSlotArray[i].AddTimeList[nTemp].SpellIndex != SPELL_TYPE_INDEX.Max && _skillSlotArray[i].AddTimeList[nTemp].fValue >= 0.0f)
						{
							fRealAddTime += _skillSlotArray[i].AddTimeList[nTemp].fValue;
						}
					}

					//해제대상이 되는 스로트 SpellIndex 를 찾아 지우기 
					_skillSlotArray[i].AddTimeList.Clear();

					if (_characterObject != null)
					{
						switch (_characterObject.OBJECTKIND)
						{
							case OBJECT_KIND.HERO:
								UIManager.inst.CanvasBattle.Correction_Remain_CoolTime(i, fRealAddTime);
								break;
							case OBJECT_KIND.OTHER_COOP:
								if (GameObjectManager.inst.IS_ACTIVE_FRIEND == true)
								{
									UIManager.inst.CanvasBattle.Correction_Remain_CoolTime(i, fRealAddTime);
								}
								break;
							default:
								break;
						}
					}
				}
			}
		}

		//스킬 슬롯에 줄일시간 리스트에 줄일시간을 추가시키기
		public void Insert_ReduceTime_To_SkillInfo(SPELL_TYPE_INDEX SpellIndex, float PercentValue, bool bRunningSkill)
		{
			// Uses the same selection as Insert_AddTime_To_SkillInfo, but pushes a reduce entry
			// and sends nothing to the UI.
			for (int i = 0; i < 7; i++)
			{
				if (_skillSlotArray[i].Skillindex > 0)
				{
					//이미 해당 스펠 정보가 있으면 넘어간다. 만약여기까지 왔다면 우리가 걱정해야 할 부분은 버프 보유시간일 확률이 높다.
					if (Is_Spell_In_ReduceCooltimeList(_skillSlotArray[i].slot, SpellIndex) == true)
					{
						continue;
					}

					float fCurTime = 0.0f;
					float fNeedCoolTime = 0.0f;
					float fPlusAddCoolTime = 0.0f;
					float fPlusReduceCoolTime = 0.0f;
					float fPassiveReduceCoolTime = 0.0f;

					fCurTime = Time.time - (float)_skillSlotArray[i].fStartSkillTime;
					fNeedCoolTime = (int)_skillSlotArray[i].Cooltime * 0.001f;
					fPassiveReduceCoolTime = (float)_skillSlotArray[i].fPassive_ReduceTime;

					for (int nTemp = 0; nTemp < _skillSlotArray[i].AddTimeList.Count; nTemp++)
					{
						if (_skillSlotArray[i].AddTimeList[nTemp] != null && _skillSlotArray[i].AddTimeList[nTemp].SpellIndex != SPELL_TYPE_INDEX.Max)
						{
							fPlusAddCoolTime += _skillSlotArray[i].AddTimeList[nTemp].fValue;
						}
					}

					for (int nTemp = 0; nTemp < _skillSlotArray[i].ReduceTimeList.Count; nTemp++)
					{
						if (_skillSlotArray[i].ReduceTimeList[nTemp] != null && _skillSlotArray[i].ReduceTimeList[nTemp].SpellIndex != SPELL_TYPE_INDEX.Max)
						{
							fPlusReduceCoolTime += _skillSlotArray[i].ReduceTimeList[nTemp].fValue;
						}
					}

					bool bCheck = false;
					//현재 연출 진행중인 스킬이라면
					if (bRunningSkill == true)
					{
						//현재진행중인 스킬인데 진행을 하고 있고 아직 쿨타임이 끝나지 않았다면 체크한다.
						if (fCurTime < ((fNeedCoolTime + fPlusAddCoolTime) - fPlusReduceCoolTime) - fPassiveReduceCoolTime && _skillSlotArray[i].bStartTrigger == true)
							bCheck = true;
					}
					else
					{
						//현재연출 진행중이 아닌 스킬인데 이미 쿨타임이 끝나가지고 있다면 체크한다.
						if (fCurTime >= ((fNeedCoolTime + fPlusAddCoolTime) - fPlusReduceCoolTime) - fPassiveReduceCoolTime && _skillSlotArray[i].bStartTrigger == false)
							bCheck = true;
					}

					if (bCheck == true)
					{
						float fRealReduceTime = 0.0f;
						// Example: Cooltime 12000 and PercentValue 10 give 1200, stored as 1.2
						// seconds.
						fRealReduceTime = (int)_skillSlotArray[i].Cooltime * (PercentValue * 0.01f);


						bool bAlreadyIn = false;
						for (int nTemp = 0; nTemp < _skillSlotArray[i].ReduceTimeList.Count; nTemp++)
						{
							if (_skillSlotArray[i].ReduceTimeList[nTemp] != null && _skillSlotArray[i].ReduceTimeList[nTemp].SpellIndex == SpellIndex)
							{
								bAlreadyIn = true;
							}
						}
						
						if (bAlreadyIn == false)
						{
							//Spell을 넣어놓는 임시 공간
							//Spell을 보유시간 버프로 인해 해제가 될때 지워줘야 할 녀석들.
							Push_ReduceTime_Slot(_skillSlotArray[i].slot, SpellIndex, fRealReduceTime * 0.001f);
						}
					}
				}
			}
		}

		//줄였던 시간 리스트 초기화 하기 
		public void Release_ReduceTime_InSkillInfo()
		{
			//현재는 사용하지 않음. 
		}

		// 스킬에 추가시간을 설정해 놓는 정보를 설정한다.
		public bool Push_AddTime_Slot(SKILL_SLOT Slot, SPELL_TYPE_INDEX SpellIndex, float fValue)
		{
			// Appends an entry even when the spell is already listed; bFirstAdd only records
			// whether this is the first entry for that spell. Returns false only for slots that
			// GetSkillSlot rejects.
			SkillSlot _Skillslot = GetSkillSlot(Slot);
			if (_Skillslot == null)
				return false;
			
			bool bFirstAdd = true;
			for (int i = 0; i < _Skillslot.AddTimeList.Count; i++)
			{
				if (_Skillslot.AddTimeList[i] != null && _Skillslot.AddTimeList[i].SpellIndex == SpellIndex)
				{
					bFirstAdd = false;
				}
			}

			FlexibleCoolTime _data = new FlexibleCoolTime();
			_data.SpellIndex = SpellIndex;
			_data.fValue = fValue;
			_data.bFirstAdd = bFirstAdd;
			_Skillslot.AddTimeList.Add(_data);

			return true;
		}

		public void Release_AddTime_Slot(SKILL_SLOT Slot, SPELL_TYPE_INDEX SpellIndex)
		{
			// Rebuilds the list keeping only non-null entries whose spell is neither Max nor the
			// given one. Every entry for that spell goes, and null and Max entries go with it. The
			// slot's AddTimeList is then replaced by the new list.
			SkillSlot _Skillslot = GetSkillSlot(Slot);
			if (_Skillslot == null)
				return;

			List<FlexibleCoolTime> testList = new List<FlexibleCoolTime>();

			for(int i = 0; i < _Skillslot.AddTimeList.Count; i++)
			{
				//지워주려는 정보가 아닌것만 남겨놓는다. 
				if (_Skillslot.AddTimeList[i] != null && _Skillslot.AddTimeList[i].SpellIndex != SPELL_TYPE_INDEX.Max && _Skillslot.AddTimeList[i].SpellIndex != SpellIndex)
				{
					testList.Add(_Skillslot.AddTimeList[i]);
				}
			}

			_Skillslot.AddTimeList = testList;
		}

		// 스킬에 줄이는 시간을 설정해 놓는 정보를 설정한다.
		public bool Push_ReduceTime_Slot(SKILL_SLOT Slot, SPELL_TYPE_INDEX SpellIndex, float fValue)
		{
			// Reduce-list counterpart of Push_AddTime_Slot, with the same duplicate and bFirstAdd
			// behaviour.
			SkillSlot _Skillslot = GetSkillSlot(Slot);
			if (_Skillslot == null)
				return false;

			bool bFirstAdd = true;
			for (int i = 0; i < _Skillslot.ReduceTimeList.Count; i++)
			{
				if (_Skillslot.ReduceTimeList[i] != null && _Skillslot.ReduceTimeList[i].SpellIndex == SpellIndex)
				{
					bFirstAdd = false;
				}
			}

			FlexibleCoolTime _data = new FlexibleCoolTime();
			_data.SpellIndex = SpellIndex;
			_data.fValue = fValue;
			_data.bFirstAdd = bFirstAdd;

			_Skillslot.ReduceTimeList.Add(_data);

			return true;
		}

		public void Release_ReduceTime_Slot(SKILL_SLOT Slot, SPELL_TYPE_INDEX SpellIndex)
		{
			// Reduce-list counterpart of Release_AddTime_Slot; it also drops null and Max entries
			// while removing the given spell.
			SkillSlot _Skillslot = GetSkillSlot(Slot);
			if (_Skillslot == null)
				return;

			List<FlexibleCoolTime> testList = new List<FlexibleCoolTime>();

			for(int i = 0; i < _Skillslot.ReduceTimeList.Count; i++)
			{
				//지워주려는 정보가 아닌것만 남겨놓는다. 
				if (_Skillslot.ReduceTimeList[i] != null && _Skillslot.ReduceTimeList[i].SpellIndex != SPELL_TYPE_INDEX.Max && _Skillslot.ReduceTimeList[i].SpellIndex != SpellIndex)
				{
					testList.Add(_Skillslot.ReduceTimeList[i]);
				}
			}

			_Skillslot.ReduceTimeList = testList;
		}

		//쿨타임이 끝나게 되는 조건에서 호출하는 함수. 
		void Call_UsedSkill_CoolTime_End(SKILL_SLOT Slot)
		{
			// Runs when a slot's cooldown ends. It collects the spells in the slot's add and
			// reduce lists and asks the character's PROCESS for each one as a buff. Entries whose
			// buff is gone are removed, while entries whose buff is still active stay and keep
			// shifting later cooldowns. It ends by clearing bStartTrigger. Slots outside 0 to 5,
			// or a missing CharacterObject, leave everything unchanged.
			SkillSlot _Skillslot = GetSkillSlot(Slot);
			if (_Skillslot == null)
				return;

			if(_characterObject == null)
				return;

			//스킬 슬롯에 존재하는 Add, Reduce SpellIndex 들을 받아온다.
			//리스트 SpellIndex는 정보만 가지고 있으므로 문제되지 않을것
			List<SPELL_TYPE_INDEX> AddSpellIndexList = new List<SPELL_TYPE_INDEX>();
			List<SPELL_TYPE_INDEX> ReduceSpellIndexList = new List<SPELL_TYPE_INDEX>();

			int nLoop = 0;
			//Add리스트에서 SpellIndex를 받아온다. 
			if (_Skillslot.AddTimeList.Count > 0)
			{
				for (nLoop = 0; nLoop < _Skillslot.AddTimeList.Count; nLoop++)
				{
					if(_Skillslot.AddTimeList[nLoop] != null && _Skillslot.AddTimeList[nLoop].SpellIndex != SPELL_TYPE_INDEX.Max)
					{
						AddSpellIndexList.Add(_Skillslot.AddTimeList[nLoop].SpellIndex);
					}
				}
			}

			//Reduce리스트에서 SpellIndex를 받아온다.
			if (_Skillslot.ReduceTimeList.Count > 0)
			{
				for (nLoop = 0; nLoop < _Skillslot.ReduceTimeList.Count; nLoop++)
				{
					if (_Skillslot.ReduceTimeList[nLoop] != null && _Skillslot.ReduceTimeList[nLoop].SpellIndex != SPELL_TYPE_INDEX.Max)
					{
						ReduceSpellIndexList.Add(_Skillslot.ReduceTimeList[nLoop].SpellIndex);
					}
				}
			}

			//길에 따라 진행되는 버프인데도 불구하고 현재 주인장이 보유하고 있지 않아서 지워주어야 하는 SpellIndex를 받아올 리스트.
			List<SPELL_TYPE_INDEX> ListForAddRelease = new List<SPELL_TYPE_INDEX>();
			List<SPELL_TYPE_INDEX> ListForReduceRelease = new List<SPELL_TYPE_INDEX>();

			//어떤항목들이 지워져야 하는가 판별
			if (AddSpellIndexList.Count > 0)
			{
				for (nLoop = 0; nLoop < AddSpellIndexList.Count; nLoop++)
				{
					// A spell listed twice is looked up twice and released twice; the second
					// release finds nothing left to remove.
					IGameAction CurSpell = _characterObject.PROCESS.GetBuff(AddSpellIndexList[nLoop]);
					if (CurSpell == null)
					{
						ListForAddRelease.Add(AddSpellIndexList[nLoop]);
					}
				}
			}

			if (ReduceSpellIndexList.Count > 0)
			{
				for (nLoop = 0; nLoop < ReduceSpellIndexList.Count; nLoop++)
				{
					IGameAction CurSpell = _characterObject.PROCESS.GetBuff(ReduceSpellIndexList[nLoop]);
					if (CurSpell == null)
					{
						ListForReduceRelease.Add(ReduceSpellIndexList[nLoop]);
					}
				}
			}

			if (ListForAddRelease.Count > 0)
			{
				for (nLoop = 0; nLoop < ListForAddRelease.Count; nLoop++)
				{
					Release_AddTime_Slot(Slot, ListForAddRelease[nLoop]);
				}
			}

			if (ListForReduceRelease.Count > 0)
			{
				for (nLoop = 0; nLoop < ListForReduceRelease.Count; nLoop++)
				{
					Release_ReduceTime_Slot(Slot, ListForReduceRelease[nLoop]);
				}
			}

			AddSpellIndexList.Clear();
			ReduceSpellIndexList.Clear();
			ListForAddRelease.Clear();
			ListForReduceRelease.Clear();

			// With the trigger clear, the Insert methods treat this slot through their
			// bRunningSkill false branch, and CoolTimeEnd_Condition_Process no longer picks it up.
			_Skillslot.bStartTrigger = false;
		}

		void Update()
		{
			// Returns while bInitSkillSlot is false, which means until Init_Async has finished.
			if (bInitSkillSlot == false)
				return;
		}

		//20.12.02 policy:44595 카드 스킬 재사용 시간 종료 후 표시 바 버그 수정
		void CoolTimeEnd_Condition_Process()
		{
			// For each non-empty slot with bStartTrigger set, computes the end time as start +
			// Cooltime seconds + adds − reduces − passive reduction. Once Time.time reaches it,
			// Call_UsedSkill_CoolTime_End runs for that slot and clears the trigger, so the slot
			// is handled once per cooldown.
			for (int i = 0; i < 7; i++)
			{
				if (_skillSlotArray[i] != null && _skillSlotArray[i].Skillindex > 0 && _skillSlotArray[i].bStartTrigger == true)
				{
					float fTriggerStart = 0.0f;
					float fNeedCoolTime = 0.0f;
					float fPluriCoolTime = 0.0f;
					float fMinusCoolTime = 0.0f;
					float fPassiveReduceCoolTime = 0.0f;
					float fCheckTime = 0.0f;
					float fRealSkillCoolTime = 0.0f;

					//쿨타임 끝나는 연계 처리
					fRealSkillCoolTime = Time.time;
					fTriggerStart = (float)_skillSlotArray[i].fStartSkillTime;
					fNeedCoolTime = (int)_skillSlotArray[i].Cooltime * 0.001f;
					fPassiveReduceCoolTime = (float)_skillSlotArray[i].fPassive_ReduceTime;

					for (int nTemp = 0; nTemp < _skillSlotArray[i].AddTimeList.Count; nTemp++)
					{
						if (_skillSlotArray[i].AddTimeList[nTemp] != null && _skillSlotArray[i].AddTimeList[nTemp].SpellIndex != SPELL_TYPE_INDEX.Max)
						{
							fPluriCoolTime += _skillSlotArray[i].AddTimeList[nTemp].fValue;
						}
					}

					for (int nTemp = 0; nTemp < _skillSlotArray[i].ReduceTimeList.Count; nTemp++)
					{
						if (_skillSlotArray[i].ReduceTimeList[nTemp] != null && _skillSlotArray[i].ReduceTimeList[nTemp].SpellIndex != SPELL_TYPE_INDEX.Max)
						{
							fMinusCoolTime += _skillSlotArray[i].ReduceTimeList[nTemp].fValue;
						}
					}

					// Example: start 10.0, Cooltime 8000, one add of 2.0, one reduce of 1.0 and a
					// passive reduction of 1.6 give 10 + 8 + 2 − 1 − 1.6 = 17.4.
					fCheckTime = fTriggerStart + fNeedCoolTime + fPluriCoolTime - fMinusCoolTime - fPassiveReduceCoolTime;
					if (fRealSkillCoolTime >= fCheckTime)
					{
						//쿨타임이 끝난 슬롯에 대한 부분 자료 처리를 실시한다. 
						Call_UsedSkill_CoolTime_End(_skillSlotArray[i].slot);
					}
				}
			}
		}

		//해당 슬롯에 쿨타임을 늘리는 조건의 버프가 들어가 있는가
		public bool Is_Spell_In_AddCooltimeList(SKILL_SLOT Slot, SPELL_TYPE_INDEX SpellIndex)
		{
			// Values outside SLOT_0 to SLOT_5 report false. Insert_AddTime_To_SkillInfo relies on
			// this answer to skip slots that already hold the spell.
			if (Slot < 0 || (int)Slot > 5)
				return false;

			SkillSlot _pSkillslot = GetSkillSlot(Slot);
			if (_pSkillslot != null)
			{
				for (int i = 0; i < _pSkillslot.AddTimeList.Count; i++)
				{
					if (_pSkillslot.AddTimeList[i] != null && _pSkillslot.AddTimeList[i].SpellIndex == SpellIndex)
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool Is_Spell_In_ReduceCooltimeList(SKILL_SLOT Slot, SPELL_TYPE_INDEX SpellIndex)
		{
			// Reduce-list counterpart with the same range rule; Insert_ReduceTime_To_SkillInfo
			// uses it to avoid adding a spell twice.
			if (Slot < 0 || (int)Slot > 5)
				return false;

			SkillSlot _pSkillslot = GetSkillSlot(Slot);
			if (_pSkillslot != null)
			{
				for (int i = 0; i < _pSkillslot.ReduceTimeList.Count; i++)
				{
					if (_pSkillslot.ReduceTimeList[i] != null && _pSkillslot.ReduceTimeList[i].SpellIndex == SpellIndex)
					{
						return true;
					}
				}
			}

			return false;
		}

	}
}
