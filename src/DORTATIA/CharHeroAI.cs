/*
 * Runs a hero character's combat behaviour as a state machine keyed by integer AI_STATUS values.
 * The owner calls SetBaseObject, then InitAI, which resolves the character and skill-slot
 * components and enters the search-and-attack state, then calls Update every frame. Update applies
 * any deferred status in aiStatusBank, then runs the handler for the current status. The handlers
 * pick a target, choose a skill slot from reservations and cooldowns, and test range and line of
 * sight. They then start an attack, move toward the target, or, in auto-combat, head for the
 * stage's current battle field. Public setters change the auto-combat flags, save them per stage
 * type, and redirect the current status.
 */
using UnityEngine;
using DORTATIA;

namespace DORTATIA {
	public class CharHeroAI : ScriptableObject {
		/// <summary>
		/// Status held before the last accepted SetCharAI call; Release_Death resets it directly.
		/// </summary>
		int prevAIStatus = 0;
		/// <summary>
		/// Status that HeroAI_Process dispatches on. Once it is DEATH, SetCharAI refuses every
		/// change, and only Release_Death can leave it by writing the field directly.
		/// </summary>
		int currentAIStatus = 0;

		/// <summary>
		/// Set through SetBaseObject before InitAI; while it is null, InitAI returns without
		/// resolving anything. The auto-combat flags and GotoBatleField's move destination are read
		/// from it.
		/// </summary>
		BaseObject baseObject = null;
		/// <summary>
		/// Resolved by InitAI from baseObject's GameObject. Update returns at once while it is
		/// null, so the AI stays idle until InitAI succeeds.
		/// </summary>
		CharacterObject charObject = null;
		ObjectSkill charObjSkill = null;
		/// <summary>
		/// Source of skill slot arrays, cooldown data and attack ranges for slot selection and
		/// range checks.
		/// </summary>
		ObjectSkillSlot charObjSkillSlot = null;
		MonsterObject userSelectTargetMon = null;

		/// <summary>
		/// While true, Update skips all processing. Check_GameComplete_Condition sets it when the
		/// stage has no current battle field left.
		/// </summary>
		bool bAIStop = false;
		/// <summary>
		/// Status waiting to be applied at the start of the next Update instead of at once. A value
		/// of 0 means nothing is pending.
		/// </summary>
		int aiStatusBank = 0;
		/// <summary>
		/// Battle field last sent to GotoBatleField. Its BattleField_Index is compared with the
		/// stage's current field to detect that the stage has moved on.
		/// </summary>
		BattleFieldInfoData currentBattleFieldInfo = null;
		/// <summary>
		/// Time.time of the last GotoBatleField call that passed the throttle; 0 means no call has
		/// passed yet.
		/// </summary>
		float fCalltime_GotoBattleField = 0.0f;

		/// <summary>
		/// Initialisation stops early if baseObject or the CharacterObject is missing, leaving the
		/// status unchanged. SetCharAI here is also ignored if the status is already DEATH, but the
		/// stop flag is cleared in either case.
		/// </summary>
		public void InitAI() {
			if(baseObject==null)
				return;
			charObject = baseObject.gameObject.GetComponent<CharacterObject>();
			if(charObject==null)
				return;
			charObjSkill = charObject.GetComponent<ObjectSkill>();
			charObjSkillSlot = charObject.GetComponent<ObjectSkillSlot>();

			SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
			SetAIStopFlag(false);
		}


		public void InitCombatAutoUI() {
			// Works out the auto-combat flags for the current stage and mirrors them onto the
			// battle UI toggles. The whole method is skipped when there is no stage controller or
			// stage info.
			StageController _sc = GameObjectManager.inst.GetStageContrl();
			if(_sc != null && _sc.STAGE_INFO_DATA!=null) {

				bool bCombatAuto = false;
				bool bCombatAutoWithSkill = false;

				STAGE_TYPE eSType = _sc.STAGE_INFO_DATA.Stage_Type;

				switch (eSType) 
				{
					// These three stage types force both auto flags on and ignore the saved
					// settings. All other types read the per-stage values stored by SetCombatAuto
					// and SetCombatAutoWithSkill.
					case STAGE_TYPE.Arena:
					case STAGE_TYPE.GuildRace:
					case STAGE_TYPE.GuildMatchUpWeekdays: 
						bCombatAuto = true;
						bCombatAutoWithSkill = true;
						break;

					default:
						bCombatAuto = DataManager.inst.GetCombatAuto(eSType);
						bCombatAutoWithSkill = DataManager.inst.GetCombatAutoWithSkill(eSType);
						break;
				}

				// A hero with no skill slots can never auto-cast skills, even on the forced stage
				// types.
				if(!baseObject.IS_SKILLSLOT_EXIST) {
					bCombatAutoWithSkill = false;
				}

				baseObject.COMBAT_AUTO = bCombatAuto;
				baseObject.COMBAT_AUTO_WITH_SKILL = bCombatAutoWithSkill;

				// At most one toggle is touched, and the skill toggle wins. isOn is assigned only
				// true here, so a false flag leaves the toggle's current state as it is. The
				// toggle is set only when its object also carries a tempAutoBattle component.
				if(bCombatAutoWithSkill) {
					GameObject _go = GameObject.Find("Toggle_AutoSkill");
					if(_go!=null) {
						UnityEngine.UI.Toggle _t = _go.GetComponent<UnityEngine.UI.Toggle>();
						if(_t!=null) {
						
							tempAutoBattle _temp = _go.GetComponent<tempAutoBattle>();
							if(_temp!=null) {
								_t.isOn = bCombatAutoWithSkill;
							}
						}
					}
				} else {
					if(bCombatAuto) {
						GameObject _go = GameObject.Find("Toggle_AutoBattle");
						if(_go!=null) {
							UnityEngine.UI.Toggle _t = _go.GetComponent<UnityEngine.UI.Toggle>();
							if(_t!=null) {
								
								tempAutoBattle _temp = _go.GetComponent<tempAutoBattle>();
								if(_temp!=null) {
									_t.isOn = bCombatAuto;
								}
							}
						}
					}
				}
			}
		}

		public void Update() {
			if(charObject == null)
				return;

			if(GetAIStopFlag()) {
				return;
			}
			
			// The deferred status is applied before dispatch so the handler runs on it in this
			// same frame.
			Status_Bank_Process();
			HeroAI_Process();
		}

		void Status_Bank_Process() {
			// The test is against 0, while the reset uses AI_STATUS.NONE. SetCharAI rejects values
			// of 0 or below, so a bank of 0 would change nothing anyway.
			if(aiStatusBank != 0) {
				SetCharAI(aiStatusBank);
				aiStatusBank = (int)AI_STATUS.NONE;
			}
		}

		/// <summary>
		/// Switches to DEATH once HP is 0 or below and reports it. After that, SetCharAI ignores
		/// all further changes.
		/// </summary>
		private bool Check_Death_Status() {
			if(charObject != null) {
				if(charObject.aspBase.HP <= 0) {
					SetCharAI((int)AI_STATUS.DEATH);
					return true;
				}
			}
			return false;
		}

		void HeroAI_Process() {
			// Per-frame dispatch. DEATH and MOVE do nothing here. In auto-combat, the search state
			// hands over to TRACE_FOR_SEARCH, which is first processed on the next Update.
			switch (currentAIStatus) {
				case (int)AI_STATUS.DEATH:
				case (int)AI_STATUS.MOVE:
					break;
				case (int)AI_STATUS.SEARCH_N_SKILL_ATTACK:
					if(charObject.IsCombatAuto()) {
						SetCharAI((int)AI_STATUS.TRACE_FOR_SEARCH);
					} else {
						SEARCH_N_SKILL_ATTACK();
					}
					break;
				case (int)AI_STATUS.TRACE_FOR_SEARCH:
					// Tracing pauses while an attack animation or a battle-type sequence block is
					// still running, so movement does not cut into an attack.
					if(IsProcess_BattleState()) {
						return;
					}
					TRACE_FOR_SEARCH_UPDATE();
					break;
				case (int)AI_STATUS.SKILL_ATTACK_PROCESS:
					SKILL_ATTACK_PROCESS();
					break;
				case (int)AI_STATUS.WAITING_RELEASE_KNOCKBACK:
					WAIT_RELEASE_KNOCKBACKSTATUS();
					break;

				case (int)AI_STATUS.RESPAWN:
				case (int)AI_STATUS.REVIVAL:
				case (int)AI_STATUS.GOTO_BATTLE_FIELD:
				case (int)AI_STATUS.GOTO__FREE_FIELD:
					if(charObject.IsCombatAuto()) {

					}
					break;
			}
		}

		bool Check_Target_Live() {
			// True only when TARGET has a BaseObject whose HP is above 0. A missing target or
			// component counts as dead.
			if(charObject.TARGET != null) {
				BaseObject _bo = charObject.TARGET.GetComponent<BaseObject>();
				if(_bo != null) {
					if(_bo.aspBase.HP > 0) {
						return true;
					}
				}
			}
			return false;
		}

		bool Check_SuperNormal_ProcessBlockType() {
			if(baseObject.PROCESS.GetCurrentSequenceBlockType() == OBJECT_STATE.SuperNormal) {
				return true;
			}

			return false;
		}

		public void SetBaseObject(BaseObject Obj) {
			baseObject = Obj;
		}

		public void SetCharAI(int Status) {
			// Values of 0 or below and values at or above the upper bound are dropped silently.
			// For example, SetCharAI(0) does nothing.
			if(Status <= 0 || Status >= (int)AI_STATUS.MAX) { //MAX
				return;
			}

			if(currentAIStatus == (int)AI_STATUS.DEATH) {
				return;
			}
			
			// Setting the same status again still overwrites prevAIStatus and runs
			// SwitchCondition.
			prevAIStatus = currentAIStatus;
			currentAIStatus = Status;
			SwitchCondition();
		}

		public int GetCurrentStatus() {
			return currentAIStatus;
		}

		bool Is_NewTarget_Close_More_OldTarget(GameObject OldTarget, GameObject NewTarget) {
			// Returns false if either target is missing or both are at the same distance; only
			// strictly closer counts.
			if(OldTarget == null || NewTarget == null) return false;

			float prevDist = Vector3.Distance(charObject.gameObject.transform.position, OldTarget.transform.position);
			float newDist = Vector3.Distance(charObject.gameObject.transform.position, NewTarget.transform.position);

			if(newDist < prevDist) {
				return true;
			}
			return false;
		}

		GameObject Get_Target_Object() {
			GameObject Target = null;

			// Priority order is: a user-selected target that is still alive, then the nearest
			// attacker, then the previous TARGET. A dead selection is cleared from both
			// SELECT_TARGET and TARGET so it is not picked again.
			if(charObject.SELECT_TARGET != null) {
				Target = charObject.SELECT_TARGET;

				charObject.TARGET = Target;
				if(Check_Target_Live()) {
					return Target;
				} else {
					Target = null;
					charObject.TARGET = Target;

					charObject.SELECT_TARGET = null;
				}
			}

			GameObject _goAttackNearest = charObject.GetNearestDistanceAttackerObject(charObject.gameObject);
			if(_goAttackNearest != null) {
				Target = _goAttackNearest;
				charObject.TARGET = Target;
				return Target;
			} else {
				// The previous TARGET is kept without checking its HP here. SKILL_ATTACK_PROCESS
				// is where a dead target is found and cleared.
				if(charObject.TARGET != null) {
					Target = charObject.TARGET;
					return Target;
				}
			}
			return Target;
		}

		// CHAR's SKILL

		void SetNextSkillSlot(SKILL_SLOT SlotIndex) {
			// Records the slot on the character; a null character is ignored.
			if(charObject != null) {
				charObject.CURRENT_SKILLSLOT_INDEX = SlotIndex;
			}
		}


		SKILL_SLOT GetNextSkillSlot() {
			// In every mode, a reserved skill comes before anything else. Otherwise, with no skill
			// slots or without auto-with-skill, the result is the normal attack.
			if(!charObject.IS_SKILLSLOT_EXIST) {
				return SKILL_SLOT.NORMAL_ATTACK;
			}

			if(charObject.COMBAT_AUTO_WITH_SKILL) {

				//Reserve 여부 체크해서 처리하도록...
				if(charObject.IsExistReserveSkill()) {
					SKILL_SLOT Slot = charObject.Get_Current_ReserveSkill_Info();
					return Slot;
				}

				// Auto-with-skill scans slots in array order and takes the first one that has a
				// skill and is off cooldown. Example: slot 0 empty, slot 1 cooling down, slot 2
				// ready gives SLOT_2. An index that matches none of SLOT_0 to SLOT_5 falls through
				// to the normal attack.
				int _slot_index = 0;
				int iFoundSlot = 0;
				bool bFound = false;
				
				for(int i = 0; i < charObjSkillSlot._skillSlotArray.Length; i++) {
					if((int)charObjSkillSlot._skillSlotArray[i].Skillindex > 0) {
						if(Check_SkillSlot_CoolTime((SKILL_SLOT)i)) {
							_slot_index = i;
							bFound = true;
							break;
						}
					}
				}

				if(bFound) {
					switch(_slot_index) {
						case (int)SKILL_SLOT.SLOT_0:
							return SKILL_SLOT.SLOT_0;
						case (int)SKILL_SLOT.SLOT_1:
							return SKILL_SLOT.SLOT_1;
						case (int)SKILL_SLOT.SLOT_2:
							return SKILL_SLOT.SLOT_2;
						case (int)SKILL_SLOT.SLOT_3:
							return SKILL_SLOT.SLOT_3;
						case (int)SKILL_SLOT.SLOT_4:
							return SKILL_SLOT.SLOT_4;
						case (int)SKILL_SLOT.SLOT_5:
							return SKILL_SLOT.SLOT_5;
						default:
							break;
					}
				}
			} else {
				if(charObject.COMBAT_AUTO) {

					//Reserve 여부 체크해서 처리하도록...
					if(charObject.IsExistReserveSkill()) {
						SKILL_SLOT Slot = charObject.Get_Current_ReserveSkill_Info();

						return Slot;
					} else { 
						return SKILL_SLOT.NORMAL_ATTACK;
					}
				} else {
					//Reserve 여부 체크해서 처리하도록...
					if(charObject.IsExistReserveSkill()) {
						SKILL_SLOT Slot = charObject.Get_Current_ReserveSkill_Info();
						return Slot;
					} else {
						return SKILL_SLOT.NORMAL_ATTACK;
					}
				}
			}

			return SKILL_SLOT.NORMAL_ATTACK;
		}

		public bool Check_SkillSlot_CoolTime(SKILL_SLOT Slot) {
			// The normal attack is always ready. A skill slot counts as not ready if it is past
			// MAX_SKILLSLOT_INDEX, missing, or holds no skill.
			switch (Slot) {
				case SKILL_SLOT.NORMAL_ATTACK:
					return true;
				case SKILL_SLOT.SLOT_0:
				case SKILL_SLOT.SLOT_1:
				case SKILL_SLOT.SLOT_2:
				case SKILL_SLOT.SLOT_3:
				case SKILL_SLOT.SLOT_4:
				case SKILL_SLOT.SLOT_5:
					if(Slot <= charObject.MAX_SKILLSLOT_INDEX) {
						SkillSlot _skillslot = charObjSkillSlot.GetSkillSlot(Slot);
						if(_skillslot != null) {
							if(_skillslot.Skillindex <= 0) 
								return false;
							// A Cooltime of 1000 or less, or a slot that has never fired
							// (fStartSkillTime of 0 or below), counts as ready at once.
							if((float)_skillslot.Cooltime <= 1000) 									return true;
							if((float)_skillslot.fStartSkillTime <= 0f) 							return true;

							float currentTime = 0;
							float cooltime = 0;
							float addProcessTimes = 0;
							float reduceProcessTimes = 0;
							float passiveProcessTimes = 0;

							// Cooltime is scaled by 0.001 to compare with Time.time seconds. Spell
							// add-time entries lengthen the wait, while reduce-time entries and
							// the passive reduction shorten it. Example: Cooltime 8000, started at
							// 10.0, add 1.0, reduce 2.0, passive 0.5 gives a 6.5 s wait, so the
							// slot is ready from 16.5.
							currentTime = Time.time - (float)_skillslot.fStartSkillTime;
							cooltime = ((float)_skillslot.Cooltime*0.001f);

							for(int i = 0; i < _skillslot.AddTimeList.Count; i++) {
								if(_skillslot.AddTimeList[i] != null) {
									// Null entries and entries whose SpellIndex is Max are left
									// out of the sum; the same rule applies to the reduce list
									// below.
									if(_skillslot.AddTimeList[i].SpellIndex != SPELL_TYPE_INDEX.Max) {
										addProcessTimes += _skillslot.AddTimeList[i].fValue;
									}
								}
							}

							for(int i = 0; i < _skillslot.ReduceTimeList.Count; i++) {
								if(_skillslot.ReduceTimeList[i] != null) {
									if(_skillslot.ReduceTimeList[i].SpellIndex != SPELL_TYPE_INDEX.Max) {
										reduceProcessTimes += _skillslot.ReduceTimeList[i].fValue;
									}
								}
							}

							passiveProcessTimes = (float)_skillslot.fPassive_ReduceTime;

							if(currentTime <(cooltime + addProcessTimes - reduceProcessTimes - passiveProcessTimes))
								return false;

							return true;
						}
						return false;
					}
					return false;
				default:
					return false;
			}
		}

		float Get_Attack_Range(SKILL_SLOT Slot) {
			// Returns 0 when no slot data is found, so Enable_Skill_Use then only succeeds when
			// the distance is exactly 0.
			float Range = 0.0f;
			NORMAL_ATTACK_SLOT NAttSlot = NORMAL_ATTACK_SLOT.SLOT_0;
			switch (Slot) {
				case SKILL_SLOT.NORMAL_ATTACK:
					// The normal attack range comes from the normal attack slot chosen by the
					// object's NORMAL_ATTACK_INDEX.
					NAttSlot = (NORMAL_ATTACK_SLOT)baseObject.NORMAL_ATTACK_INDEX;
					NormalAttackSlot normalslot = charObjSkillSlot.GetNormalAttackSlot(NAttSlot);
					if(normalslot!=null) {
						Range = normalslot.MaxRange;
					}
					break;
				case SKILL_SLOT.SLOT_0:
				case SKILL_SLOT.SLOT_1:
				case SKILL_SLOT.SLOT_2:
				case SKILL_SLOT.SLOT_3:
				case SKILL_SLOT.SLOT_4:
				case SKILL_SLOT.SLOT_5:
					if(Slot <= charObject.MAX_SKILLSLOT_INDEX) {
						SkillSlot skillslot = charObjSkillSlot.GetSkillSlot(Slot);
						if(skillslot != null) {

							// Rush skills use RushRange and all other action types use MaxRange. A
							// missing slot, or one past MAX_SKILLSLOT_INDEX, falls back to the
							// normal attack range.
							ACTION_TYPE _t = skillslot._skillAction.ActionType;
							switch(_t) {
								case ACTION_TYPE.Rush:
									Range = skillslot.RushRange;
									break;
								default:
									Range = skillslot.MaxRange;
									break;
							}
						} else {
							NAttSlot = (NORMAL_ATTACK_SLOT)baseObject.NORMAL_ATTACK_INDEX;
							NormalAttackSlot normslot = charObjSkillSlot.GetNormalAttackSlot(NAttSlot);
							if(normslot!=null) {
								Range = normslot.MaxRange;
							}
						}
					} else {
						NAttSlot = (NORMAL_ATTACK_SLOT)baseObject.NORMAL_ATTACK_INDEX;
						NormalAttackSlot normslot = charObjSkillSlot.GetNormalAttackSlot(NAttSlot);
						if(normslot!=null) {
							Range = normslot.MaxRange;
						}
					}
					break;
			}

			return Range;
		}

		bool Enable_Skill_Use(GameObject TargetObj, float Range) {
			// An attack is possible when the target is within Range (inclusive) and no collider
			// tagged Untagged lies between them. Example: Range 3, distance 2.5, an Untagged wall
			// in between gives false.
			bool _is_use = false;

			if(TargetObj == null) {
				return _is_use;
			}

			if(charObject == null) {
				return _is_use;
			}

			float Dist = Vector3.Distance(charObject.gameObject.transform.position, TargetObj.transform.position);
			if(Dist <= Range) {
				_is_use = true;

				// Both ends are raised by 0.5 before the ray is cast from the target toward the
				// character over the full distance. Any Untagged hit along it blocks the attack.
				Vector3 v1 = new Vector3(charObject.gameObject.transform.position.x
										, charObject.gameObject.transform.position.y + 0.5f
										, charObject.gameObject.transform.position.z);
				Vector3 v2 = new Vector3(TargetObj.transform.position.x 
										, TargetObj.transform.position.y + 0.5f
										, TargetObj.transform.position.z);

				Vector3 direction = v1 - v2;
				RaycastHit[] _hit = Physics.RaycastAll(v2, direction, Dist);
				if(_hit.Length > 0) {
					for(int i=0; i<_hit.Length; i++) {
						if(_hit[i].collider.gameObject.tag.Equals("Untagged")) {
							_is_use = false;
							break;
						}
					}
				}
			} else {
				return _is_use;
			}

			return _is_use; 
		}

		public bool IsOriginScale(Vector3 Scale) {
			// Uses exact float equality with 1, with no tolerance.
			if(Scale.x != 1.0f)						return false;
			if(Scale.y != 1.0f)						return false;
			if(Scale.z != 1.0f)						return false;

			return true;
		}

		/// <summary>
		/// Only stops or restarts Update processing; the current status is kept.
		/// </summary>
		public void SetAIStopFlag(bool bCheck) { 
			bAIStop = bCheck; 
		}

		public bool GetAIStopFlag() { 
			return bAIStop; 
		}		

		/// <summary>
		/// Called from HeroAI_Process only in manual mode, but Set_SkillSlot_Manual and
		/// Call_AI_UserTarget_Select call it in any status, so its out-of-range branch switches on
		/// currentAIStatus. The block type is read before target selection changes anything.
		/// </summary>
		void SEARCH_N_SKILL_ATTACK() {
			if(charObject.aspBase.HP <= 0) return;

			OBJECT_STATE processBlockType = charObject.PROCESS.GetCurrentSequenceBlockType();
			GameObject Target = Get_Target_Object();
			if(Target != null) {
				SKILL_SLOT nextSlot = GetNextSkillSlot();
				// A chosen slot still on cooldown falls back to the normal attack before its range
				// is measured.
				if(!Check_SkillSlot_CoolTime(nextSlot)) {
					nextSlot = SKILL_SLOT.NORMAL_ATTACK;
				}

				float _Range = Get_Attack_Range(nextSlot);
				bool _bEnable = Enable_Skill_Use(Target, _Range);
				// DEST_POS follows the target even when it is already in range.
				// SKILL_ATTACK_PROCESS later resets it to the hero's own position when the attack
				// starts.
				charObject.DEST_POS = Target.transform.position;

				if(_bEnable) {
					SetCharAI((int)AI_STATUS.SKILL_ATTACK_PROCESS);
				} else {
					switch(currentAIStatus) {
						case (int)AI_STATUS.SEARCH_N_SKILL_ATTACK:
							SetCharAI((int)AI_STATUS.TRACE_FOR_SEARCH);
							break;
						case (int)AI_STATUS.TRACE_FOR_SEARCH:
							// While tracing, Normal blocks are left alone, Battle blocks move with
							// the extra true argument, and none or SuperNormal blocks move
							// plainly.
							switch(processBlockType) {
								case OBJECT_STATE.none:
									charObject.StartMove(charObject.DEST_POS);
									break;
								case OBJECT_STATE.Normal:
									break;
								case OBJECT_STATE.SuperNormal:
									charObject.StartMove(charObject.DEST_POS);
									break;
								case OBJECT_STATE.Battle:
									charObject.StartMove(charObject.DEST_POS, true);
									break;
							}
							break;
						case (int)AI_STATUS.SKILL_ATTACK_PROCESS:
							// During attack processing, the hero only moves toward an out-of-range
							// target in a Battle block with a reserved skill waiting.
							switch(processBlockType) {
								case OBJECT_STATE.Battle:
									if(charObject.IsExistReserveSkill()) {
										charObject.StartMove(charObject.DEST_POS, true);
									}
									break;
							}
							break;
					}
				}
			} else {
				// With no target, only auto-combat in the trace state looks for the next battle
				// field; otherwise nothing changes.
				if(charObject.IsCombatAuto()) {
					switch(currentAIStatus) {
						case (int)AI_STATUS.TRACE_FOR_SEARCH:
							CHECK_BATTLEFIELD_INFO();
							break;
					}
				}
			}
		}

		
		void TRACE_FOR_SEARCH_UPDATE() {
			// Dead heroes and SuperNormal sequence blocks skip the whole update.
			if(charObject.aspBase.HP <= 0) return;

			OBJECT_STATE processBlockType = charObject.PROCESS.GetCurrentSequenceBlockType();
			if(processBlockType == OBJECT_STATE.SuperNormal) {
				return;
			}

			GameObject Target = Get_Target_Object();
			if(Target != null) {
				SKILL_SLOT nextSlot = GetNextSkillSlot();
				if(!Check_SkillSlot_CoolTime(nextSlot)) {
					nextSlot = SKILL_SLOT.NORMAL_ATTACK;
				}

				float _Range = Get_Attack_Range(nextSlot);
				bool _bEnable = Enable_Skill_Use(Target, _Range);
					
				charObject.TARGET = Target;
				charObject.DEST_POS = Target.transform.position;

					// Out of range, the hero moves only when no sequence block is active; Normal
					// and Battle blocks leave the movement as it is.
					if(_bEnable) {
					SetCharAI((int)AI_STATUS.SKILL_ATTACK_PROCESS);
					} else {
						switch(processBlockType) {
							case OBJECT_STATE.none:
								charObject.StartMove(charObject.DEST_POS);
								break;

							case OBJECT_STATE.Normal:
								break;
							case OBJECT_STATE.Battle:
								break;
						}
					}
				} else {
					// With no target, auto-combat heads for a battle field, while manual play
					// stops in place and returns to search.
					if(charObject.IsCombatAuto()) {
						CHECK_BATTLEFIELD_INFO();
					} else {
						charObject.DEST_POS = charObject.transform.position;
						SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
					}
				}
		}

		void ACTIVE_SKILL_USE() {
			if(charObject.aspBase.HP <= 0) return;

			GameObject Target = Get_Target_Object();
			if(Target != null) {
				SKILL_SLOT nextSlot = GetNextSkillSlot();
				if(!Check_SkillSlot_CoolTime(nextSlot)) {
					nextSlot = SKILL_SLOT.NORMAL_ATTACK;
				}

				float _Range = Get_Attack_Range(nextSlot);
				bool _bEnable = Enable_Skill_Use(Target, _Range);
				charObject.DEST_POS = Target.transform.position;

				if(_bEnable) {
					if(charObject.TARGET.GetComponent<BaseObject>().aspBase.HP > 0) {
						charObject.DEST_POS = charObject.transform.position;

						switch(nextSlot) {
							case SKILL_SLOT.NORMAL_ATTACK:
								charObject.StartNormalAttack();
								break;
							case SKILL_SLOT.SLOT_0:
							case SKILL_SLOT.SLOT_1:
							case SKILL_SLOT.SLOT_2:
							case SKILL_SLOT.SLOT_3:
							case SKILL_SLOT.SLOT_4:
							case SKILL_SLOT.SLOT_5:
								charObject.StartSkill(nextSlot);
								break;
						}
					} else {
						aiStatusBank = (int)AI_STATUS.SEARCH_N_SKILL_ATTACK;
						return;
					}
				} else {
					aiStatusBank = (int)AI_STATUS.SEARCH_N_SKILL_ATTACK;
					return;
				}
			} else {
				if(charObject.IsCombatAuto()) {
					CHECK_BATTLEFIELD_INFO();
				} else {
					SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
				}
			}
		}

		void SKILL_ATTACK_PROCESS() {
			// Nothing is started while a SuperNormal, Battle, SkillPre or SkillBattle block is
			// active, so one action finishes before the next begins. The status stays here after
			// an attack starts; EndAttack returns it to search.
			OBJECT_STATE processBlockType = charObject.PROCESS.GetCurrentSequenceBlockType();
			bool _block_type = false;

			switch(processBlockType) {
				case OBJECT_STATE.SuperNormal:
					_block_type = true;
					break;
				case OBJECT_STATE.Battle:
				case OBJECT_STATE.SkillPre:
				case OBJECT_STATE.SkillBattle:
					_block_type = true;
					break;
			}

			if(_block_type) {
				return;
			}

			GameObject Target = Get_Target_Object();
			if(Target != null) {
				bool bLive = Check_Target_Live();

				SKILL_SLOT nextSlot = GetNextSkillSlot();
					if(!Check_SkillSlot_CoolTime(nextSlot)) {
						nextSlot = SKILL_SLOT.NORMAL_ATTACK;
					}

					float _Range = Get_Attack_Range(nextSlot);
					bool _bEnable = Enable_Skill_Use(Target, _Range);
					if(bLive) {
						if(_bEnable) {
							// Setting the destination to the hero's own position stops movement
							// before the attack begins.
							charObject.DEST_POS = charObject.transform.position;
							
							switch(nextSlot) {
								case SKILL_SLOT.NORMAL_ATTACK:
									charObject.StartNormalAttack();
									break;
								case SKILL_SLOT.SLOT_0:
								case SKILL_SLOT.SLOT_1:
								case SKILL_SLOT.SLOT_2:
								case SKILL_SLOT.SLOT_3:
								case SKILL_SLOT.SLOT_4:
								case SKILL_SLOT.SLOT_5:
									// When StartSkill reports failure, range and line of sight are
									// checked again for the normal attack, which is used instead
									// only if it can reach.
									if(!charObject.StartSkill(nextSlot)) {
										nextSlot = SKILL_SLOT.NORMAL_ATTACK;
										_Range = Get_Attack_Range(nextSlot);
										_bEnable = Enable_Skill_Use(Target, _Range);
										if(_bEnable) {
											charObject.DEST_POS = charObject.transform.position;
											charObject.StartNormalAttack();
										}
									}
									break;
							}
						} else {
							SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
						}
					} else {
						// A dead target is dropped. The destination becomes the hero's own
						// position when the nav agent is enabled, and Vector3.zero otherwise,
						// before returning to search.
						charObject.TARGET = null;
						charObject.DEST_POS = Vector3.zero;
						if(charObject.NAVIAGENT.enabled) {
							charObject.DEST_POS = charObject.transform.position;
						}
						SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
					}
			} else {
				charObject.TARGET = null;
				charObject.DEST_POS = Vector3.zero;
				if(charObject.NAVIAGENT.enabled) {
					charObject.DEST_POS = charObject.transform.position;
				}
				SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
			}
		}

		/// <summary>
		/// When the Attack animation flag is set, this returns true right away and the sequence
		/// block type is not checked.
		/// </summary>
		bool IsProcess_BattleState() {
			bool bAnimBattleType = false;
			ObjectAnimation _anim = charObject.GetComponent<ObjectAnimation>();
			if(_anim != null) {
				bool anim = _anim.GetAnimBool(ANIMATION.Attack);
				if(anim) {
					return true;
				}
			}

			// Without the Attack flag, only Battle, SkillPre and SkillBattle blocks count.
			// SuperNormal does not count here, unlike in SKILL_ATTACK_PROCESS.
			OBJECT_STATE processBlockType = charObject.PROCESS.GetCurrentSequenceBlockType();
			switch(processBlockType) {
				case OBJECT_STATE.Battle:
				case OBJECT_STATE.SkillPre:
				case OBJECT_STATE.SkillBattle:
					bAnimBattleType = true;
					break;
			}

			return bAnimBattleType;
		}

		void CHECK_BATTLEFIELD_INFO() {
			// Does nothing during battle, and on TabooTower stages it never moves the hero to a
			// battle field.
			if(IsProcess_BattleState()) {
				return;
			}

			StageController _sc = GameObjectManager.inst.GetStageContrl();
			if(_sc!=null) {
				if(_sc.STAGE_INFO_DATA.Stage_Type == STAGE_TYPE.TabooTower) {
					return;
				}

				BattleField _curBattleField = _sc.GetCurrentBattleField();
				if(_curBattleField != null) {
					float distance = Vector3.Distance(charObject.transform.position, _curBattleField.CENTER_POS);

					//현재의 BATTLE_FIELD_INFO 와 다른지 체크하고 다르면 해당 필드로 이동하여 AI_STATUS.SEARCH_N_SKILL_ATTACK을 처리해주고
					if(currentBattleFieldInfo == null) {
						charObject.DEST_POS = _curBattleField.CENTER_POS;

						currentBattleFieldInfo = _curBattleField.BATTLE_FIELD_INFO;
						GotoBatleField(distance);
					} else {
						BattleFieldInfoData _bfi = _curBattleField.BATTLE_FIELD_INFO;

						// A changed BattleField_Index means the stage has advanced, so the new
						// field's centre becomes the destination.
						if(currentBattleFieldInfo.BattleField_Index != _bfi.BattleField_Index) {
							charObject.DEST_POS = _curBattleField.CENTER_POS;

							currentBattleFieldInfo = _bfi;
							GotoBatleField(distance);
						} else {
							//같은 필드지만 이동되지 않았다면 다시 이동..
							if(!_curBattleField.IsFirstLoad) {
								charObject.DEST_POS = _curBattleField.CENTER_POS;

								currentBattleFieldInfo = _bfi;
								GotoBatleField(distance);
							}
						}
					}
				} else {
					// No current battle field is taken as the end of the stage: the AI stops and
					// the stage controller is asked to end the game.
					Check_GameComplete_Condition();
				}
			}
		}

		void GotoBatleField(float Dist) {
			//일정 시간 전투 상태에서 멈칫거리는 문제 해결
			float currentTime2 = Time.time - charObject.NORMALATTACK_END_RECORDTIME;
			// No move starts within 0.5 s of the last normal attack ending.
			if(currentTime2 < 0.5f) {
				return;
			}

			// Calls are throttled to one per second. Example: an accepted call at 10.0 makes a
			// call at 10.6 return early, and the next one at 11.0 or later goes through. A
			// throttled call has already updated currentBattleFieldInfo, so the retry comes
			// through the IsFirstLoad branch.
			if(fCalltime_GotoBattleField <= 0) {
				fCalltime_GotoBattleField = Time.time;
			} else {
				float currentTime = Time.time - fCalltime_GotoBattleField;
				if(currentTime < 1.0f) {
					return;
				}
				fCalltime_GotoBattleField = Time.time;
			}

			// Dist is measured from the hero to the field centre before this call. Under 1 unit,
			// the hero stops in place instead of moving.
			if(Dist >= 1f) {
				charObject.StartMove(baseObject.DEST_POS, false, true);
			} else {
				charObject.DEST_POS = charObject.transform.position;
			}
		}

		void WAIT_RELEASE_KNOCKBACKSTATUS() {
			// Returns to search only when none of the three knockback animator flags is still set.
			bool _bChange = true;
			if(charObject.ANI.anim.GetBool("Knockback"))				_bChange = false;
			if(charObject.ANI.anim.GetBool("KnockbackBounce"))		_bChange = false;
			if(charObject.ANI.anim.GetBool("KnockbackStand"))		_bChange = false;
			if(_bChange) {
				SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
			}
		}

		bool Check_Hero_Enable_Status(int Status) {
			switch(Status) {
				case((int)AI_STATUS.DEATH):
				case((int)AI_STATUS.MOVE):
					break;
				case((int)AI_STATUS.SEARCH_N_SKILL_ATTACK):
				case((int)AI_STATUS.TRACE_FOR_SEARCH):
				case((int)AI_STATUS.SKILL_ATTACK_PROCESS):
					if(currentAIStatus == (int)AI_STATUS.DEATH)
						return false;
					if(currentAIStatus == (int)AI_STATUS.MOVE)
						return false;
					if(currentAIStatus == (int)AI_STATUS.WAITING_RELEASE_KNOCKBACK)
						return false;
					if(currentAIStatus == (int)AI_STATUS.GOTO_BATTLE_FIELD)
						return false;
					if(currentAIStatus == (int)AI_STATUS.GOTO__FREE_FIELD)
						return false;
					break;

				case((int)AI_STATUS.RESPAWN):
				case((int)AI_STATUS.REVIVAL):
				case((int)AI_STATUS.WAITING_RELEASE_KNOCKBACK):
				case((int)AI_STATUS.GOTO_BATTLE_FIELD):
				case((int)AI_STATUS.GOTO__FREE_FIELD):
					if(currentAIStatus == (int)AI_STATUS.DEATH)
						return false;
					if(currentAIStatus == (int)AI_STATUS.MOVE)
						return false;
					break;
			}
			
			return true;
		}

		void SwitchCondition() {
			switch (prevAIStatus) {
				case (int)AI_STATUS.NONE:
				case (int)AI_STATUS.MOVE:
				case (int)AI_STATUS.SEARCH_N_SKILL_ATTACK:
				case (int)AI_STATUS.TRACE_FOR_SEARCH:
				case (int)AI_STATUS.SKILL_ATTACK_PROCESS:
				case (int)AI_STATUS.DEATH:
				case (int)AI_STATUS.RESPAWN:
				case (int)AI_STATUS.REVIVAL:
				case (int)AI_STATUS.WAITING_RELEASE_KNOCKBACK:
				case (int)AI_STATUS.GOTO_BATTLE_FIELD:
				case (int)AI_STATUS.GOTO__FREE_FIELD:

					break;
			}

			switch (currentAIStatus) {
				case (int)AI_STATUS.NONE:
				case (int)AI_STATUS.MOVE:
					break;

				case (int)AI_STATUS.SEARCH_N_SKILL_ATTACK:
					if(charObject.IsCombatAuto()) {
					}
					break;

				case (int)AI_STATUS.TRACE_FOR_SEARCH:
					break;

				case (int)AI_STATUS.SKILL_ATTACK_PROCESS:
					break;

				case (int)AI_STATUS.DEATH:
					break;

				case (int)AI_STATUS.RESPAWN:
				case (int)AI_STATUS.REVIVAL:
					break;
				case (int)AI_STATUS.WAITING_RELEASE_KNOCKBACK:
					break;
				case (int)AI_STATUS.GOTO_BATTLE_FIELD:
				case (int)AI_STATUS.GOTO__FREE_FIELD:
					break;
			}

		}
		
		
		public void SetCombatAuto(bool bCheck) {
			// Does nothing when the value is unchanged, when auto-with-skill is on, or for any
			// object that is not a HERO. This means plain auto cannot be switched off while
			// skill-auto is active.
			if(baseObject.COMBAT_AUTO == bCheck) {
				return;
			}

			if(baseObject.COMBAT_AUTO_WITH_SKILL) {
				return;
			}

			OBJECT_KIND _kind = baseObject.OBJECTKIND;
			switch(_kind) {
				case OBJECT_KIND.HERO:
					break;
				default:
					return;
			}

			baseObject.COMBAT_AUTO = bCheck;

			// The choice is saved per stage type, except for friend characters.
			StageController _sc = GameObjectManager.inst.GetStageContrl();
			if(_sc != null && _sc.STAGE_INFO_DATA != null) {
				if(!charObject.IS_FRIEND) {
					DataManager.inst.SetCombatAuto(_sc.STAGE_INFO_DATA.Stage_Type, baseObject.COMBAT_AUTO);
				}
			}
			
			// Turning auto on sends idle, search or trace states to tracing. Turning it off sends
			// them back to search. During attack processing, only turning it off interrupts.
			switch (currentAIStatus) {
				case (int)AI_STATUS.NONE:
				case (int)AI_STATUS.SEARCH_N_SKILL_ATTACK:
				case (int)AI_STATUS.TRACE_FOR_SEARCH:
					if(bCheck) {
						SetCharAI((int)AI_STATUS.TRACE_FOR_SEARCH);
					} else {
						SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
					}
					break;
				case (int)AI_STATUS.SKILL_ATTACK_PROCESS:
					if(!bCheck) {
						SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
					}
					break;

				case (int)AI_STATUS.DEATH:
				case (int)AI_STATUS.RESPAWN:
				case (int)AI_STATUS.REVIVAL:
				case (int)AI_STATUS.WAITING_RELEASE_KNOCKBACK:
				case (int)AI_STATUS.GOTO_BATTLE_FIELD:
				case (int)AI_STATUS.GOTO__FREE_FIELD:
					break;
			}
		}
			
		public void SetCombatAutoWithSkill(bool bCheck) {
			if(baseObject.COMBAT_AUTO_WITH_SKILL == bCheck) {
				return;
			}

			StageController _sc = GameObjectManager.inst.GetStageContrl();
			if(_sc == null) {
				return;
			}

			if(_sc.STAGE_INFO_DATA == null) {
				return;
			}

			// Turning skill-auto on also turns plain auto on; turning it off leaves plain auto as
			// it is. Without skill slots, bCheck sets plain auto and skill-auto stays false.
			if(baseObject.IS_SKILLSLOT_EXIST) {
				if(bCheck) {
					baseObject.COMBAT_AUTO = bCheck;
					baseObject.COMBAT_AUTO_WITH_SKILL = bCheck;
				} else {
					baseObject.COMBAT_AUTO_WITH_SKILL = bCheck;
				}

				if(!charObject.IS_FRIEND) {
					DataManager.inst.SetCombatAuto(_sc.STAGE_INFO_DATA.Stage_Type, baseObject.COMBAT_AUTO);
					DataManager.inst.SetCombatAutoWithSkill(_sc.STAGE_INFO_DATA.Stage_Type, baseObject.COMBAT_AUTO_WITH_SKILL);
				}
			} else {
				baseObject.COMBAT_AUTO = bCheck;
				baseObject.COMBAT_AUTO_WITH_SKILL = false;

				if(!charObject.IS_FRIEND) {
					DataManager.inst.SetCombatAuto(_sc.STAGE_INFO_DATA.Stage_Type, baseObject.COMBAT_AUTO);
					DataManager.inst.SetCombatAutoWithSkill(_sc.STAGE_INFO_DATA.Stage_Type, baseObject.COMBAT_AUTO_WITH_SKILL);
				}
			}

			// The flags are written and saved before this kind check, so objects that are not
			// HEROs get the new flags without any status change.
			OBJECT_KIND _kind = baseObject.OBJECTKIND;
			switch(_kind) {
				case OBJECT_KIND.HERO:
					break;
				default:
					return;
			}

			switch (currentAIStatus) {
				case (int)AI_STATUS.NONE:
				case (int)AI_STATUS.SEARCH_N_SKILL_ATTACK:
				case (int)AI_STATUS.TRACE_FOR_SEARCH:
					if(bCheck) {
						SetCharAI((int)AI_STATUS.TRACE_FOR_SEARCH);
					} else {
						SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
					}
					break;
				case (int)AI_STATUS.SKILL_ATTACK_PROCESS:
					if(!bCheck) {
						SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
					}
					break;

				case (int)AI_STATUS.DEATH:
				case (int)AI_STATUS.RESPAWN:
				case (int)AI_STATUS.REVIVAL:
				case (int)AI_STATUS.WAITING_RELEASE_KNOCKBACK:
				case (int)AI_STATUS.GOTO_BATTLE_FIELD:
				case (int)AI_STATUS.GOTO__FREE_FIELD:
					break;
			}
		}

		public void SetCombatAuto_ReturnHero() {
			// Restores the saved per-stage flags without changing the status. Unlike
			// InitCombatAutoUI, it neither forces the arena-type stages nor checks for skill
			// slots.
			StageController _sc = GameObjectManager.inst.GetStageContrl();
			if(_sc == null) {
				return;
			}

			if(_sc.STAGE_INFO_DATA == null) {
				return;
			}

			baseObject.COMBAT_AUTO = DataManager.inst.GetCombatAuto(_sc.STAGE_INFO_DATA.Stage_Type);
			baseObject.COMBAT_AUTO_WITH_SKILL = DataManager.inst.GetCombatAutoWithSkill(_sc.STAGE_INFO_DATA.Stage_Type);
		}

		public void Search_AI_Target() {
			if(charObject != null) {
				if(charObject.aspBase.HP <= 0) {
					return;
				}
			}

			// Only an idle (NONE) AI is started tracing; any other status is left running.
			switch(currentAIStatus) {
				case (int)AI_STATUS.NONE:
					SetCharAI((int)AI_STATUS.TRACE_FOR_SEARCH);
					break;
				default:
					break;
			}
		}

		public void StartAttack() {
		}

		public void EndAttack() {
			// The nav agent is re-enabled so the next search can move the hero again.
			if(!charObject.NAVIAGENT.enabled) {
				charObject.NAVIAGENT.enabled = true;
			}

			SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
		}

		public bool Set_SkillSlot_Manual(SKILL_SLOT Slot) {
			if(charObject!=null) {
				if(charObject.OBJECTKIND==OBJECT_KIND.HERO) {
					if(currentAIStatus==(int)AI_STATUS.DEATH) {
						return false;
					}

					if(charObject.HP <= 0) {
						return false;
					}

					// Called for its side effect of refreshing TARGET and clearing a dead
					// selection; the returned object is not used.
					GameObject Target = Get_Target_Object();

					// When exactly one reservation exists for a different slot, that reservation
					// is updated with true before the requested slot is reserved with false.
					if(charObject.SKILL_RESERVECOUNT==1 && charObject.IsExistReserveSkill()) {
						SKILL_SLOT NextSlot = charObject.Get_Current_ReserveSkill_Info();
						if(Slot != NextSlot) {
							charObject.Set_ReserveSkill_Info(NextSlot, true);
						}
					}
						
					charObject.Set_ReserveSkill_Info(Slot, false);

					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.RefreshSkillReserveUI();

					// Only the search state acts at once. Other states pick up the reservation
					// through GetNextSkillSlot on their next update.
					switch(currentAIStatus) {
						case (int)AI_STATUS.SEARCH_N_SKILL_ATTACK:
							if(charObject.IsCombatAuto()) {
								SetCharAI((int)AI_STATUS.TRACE_FOR_SEARCH);
							} else {
								SEARCH_N_SKILL_ATTACK();
							}
							break;
						case (int)AI_STATUS.TRACE_FOR_SEARCH:
							break;
						case (int)AI_STATUS.SKILL_ATTACK_PROCESS:
							break;
						default:
							break;
					}

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Re-runs target search at once for heroes, whatever the current status, so a new user
		/// selection takes effect without waiting for Update.
		/// </summary>
		public void Call_AI_UserTarget_Select() {
			if(charObject!=null) {
				if(charObject.OBJECTKIND==OBJECT_KIND.HERO) {
					SEARCH_N_SKILL_ATTACK();
				}
			}
		}

		void Check_GameComplete_Condition() {
			// The AI is stopped first, so Update does no more processing after the game-end call.
			SetAIStopFlag(true);
			StageController _sc = GameObjectManager.inst.GetStageContrl();
			if(_sc!=null) {
					_sc.Call_Game_End();
			}
		}

		public void Release_Death() {
			prevAIStatus = (int)AI_STATUS.NONE;
			// Writing the field directly gets around SetCharAI's DEATH lock. The SetCharAI call
			// that follows leaves both the previous and current status at SEARCH_N_SKILL_ATTACK.
			currentAIStatus = (int)AI_STATUS.SEARCH_N_SKILL_ATTACK;
			SetCharAI((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
		}
	}
}
