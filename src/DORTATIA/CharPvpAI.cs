/*
 * Runs a character's PvP combat behaviour as an integer state machine that advances once per
 * Update call. SetBaseObject and then InitAI bind the character and its skill-slot components.
 * Each Update first applies any deferred status held in aiStatusBank, then runs the handler for
 * the current status. SEARCH and TRACE pick a target, choose the first ready skill slot and
 * measure its range, then either chase the target or switch to SKILL_ATTACK, which fires the skill
 * or a normal attack. Knockback waits for animator flags to clear, death locks the status until
 * Release_Death, and EndAttack returns the machine to SEARCH.
 */
using UnityEngine;

namespace DORTATIA {
	public class CharPvpAI : ScriptableObject {

		/// <summary>
		/// Status values come from both AI_STATUS and eCharAI, so both enums share this one integer
		/// space.
		/// </summary>
		int prevAIStatus;
		int currentAIStatus;
		/// <summary>
		/// Must be supplied through SetBaseObject before InitAI runs. Otherwise charObject stays
		/// null and Update returns at once on every frame.
		/// </summary>
		BaseObject baseObject = null;
		CharacterObject charObject = null;
		ObjectSkill charObjSkill = null;
		ObjectSkillSlot charObjSkillSlot = null;
		MonsterObject userSelectTargetMon = null;
		/// --------------------------------------
		/// AI Process
		/// --------------------------------------
		//	Blocking AI
		private bool bAIStop = false;
		//	SetCharAI() 딜레이 작용.
		private int aiStatusBank = 0;
		//	Current BattleField 
		private BattleFieldInfoData currentBattleFieldInfo = null;

		public CharPvpAI() {
		}
		
		/// <summary>
		/// Resolves the CharacterObject from the base object's GameObject and reads the skill
		/// components from it. It then sets the starting status and clears the stop flag, so the AI
		/// runs from the next Update.
		/// </summary>
		public void InitAI() {
			if(baseObject == null) return;
			//UnitObject를 받아온다.
			charObject    = baseObject.gameObject.GetComponent<CharacterObject>();
			if(charObject == null) return;
			charObjSkill     = charObject.GetComponent<ObjectSkill>();
			charObjSkillSlot = charObject.GetComponent<ObjectSkillSlot>();

			SetCharAI(3);
			SetAIStopFlag(false);
		}
		
		//AI Update				
		public void Update() {
			// Until InitAI has found a CharacterObject, the AI does nothing.
			if(charObject == null) return;
			if(GetAIStopFlag() == false) {
				// The deferred status is applied before dispatch, so a transition banked in one
				// frame is handled by its own status handler in the next frame.
				Status_Bank_Process();
				PVPAI_Process();
			}
		}

		private void Status_Bank_Process() {
			// Zero means no transition is pending. The bank is cleared after use, so a banked
			// status is applied only once.
			if(aiStatusBank != 0) {
				SetCharAI(aiStatusBank);
				aiStatusBank = 0;
			}
		}

		//	죽은상태에서 AI를 풀어준다.
		private bool Check_Death_Status() {
			if(charObject != null) {
				// Any HP at or below zero counts as death. Once in that status, SetCharAI refuses
				// all further changes.
				if(charObject.aspBase.HP <= 0) {
					SetCharAI((int)AI_STATUS.STATUS_DEATH);
					return true;
				}
			}
			return false;
		}

		void PVPAI_Process() {
			// Only SEARCH, TRACE, SKILL_ATTACK and STATUS_KNOCKBACK do any work here. Every other
			// status, including death, leaves the character untouched for this frame.
			switch( currentAIStatus ) {
			case (int)AI_STATUS.STATUS_DEATH://죽은상태
					break;
				
			case (int)eCharAI.IDLE:
					break;

			case (int)eCharAI.SEARCH:
					SEARCH_N_SKILL_ATTACK();
					break;

			case (int)eCharAI.TRACE:
					// While an attack or skill sequence is playing, tracing is paused so that
					// movement does not cut into the animation.
					if(IsProcess_BattleState() == true) 
						return;
					TRACE_FOR_SEARCH_UPDATE();
					break;

			case (int)eCharAI.SKILL_ATTACK:
					SKILL_ATTACK_PROCESS();
					break;

			case (int)eCharAI.STATUS_KNOCKBACK:
					WAIT_RELEASE_KNOCKBACKSTATUS();
					break;

			case (int)eCharAI.STATUS_CHANGE:
			case (int)eCharAI.ATTACK_ACTIVE:
			case (int)eCharAI.ATTACK_PASSIVE:
			case (int)eCharAI.PATROL:
			case (int)eCharAI.RETURN:
			case (int)eCharAI.PVP_IDLE:
					break;
			}
		}
		
		//	Target 유무 파악.
		bool Check_Target_Live() {
			// The target counts as alive only when it has a BaseObject with positive HP. A missing
			// component counts the same as a dead target.
			if(charObject.TARGET != null) {
				BaseObject Base = charObject.TARGET.GetComponent<BaseObject>();
				if(Base != null) {
					if(Base.aspBase.HP > 0) {
						return true;
					}							
				}
			}
			return false;
		}
		
		//Unit Object 획득.
		public void SetBaseObject(BaseObject Obj) {
			this.baseObject = Obj;
		}
		
		
		public void SetCharAI(int Status) {
			// A status is accepted only when it lies strictly between STATUS_BEGIN and STATUS_END.
			// This applies to eCharAI values too, since they are checked against the same bounds.
			if((Status <= (int)AI_STATUS.STATUS_BEGIN) || (Status >= (int)AI_STATUS.STATUS_END)) 
				return;
			// Death is sticky, and only Release_Death can move the machine out of it, because it
			// writes currentAIStatus directly.
			if((currentAIStatus == (int)AI_STATUS.STATUS_DEATH)) 
				return;

			prevAIStatus = currentAIStatus;
			currentAIStatus = Status;
			SwitchCondition();
		}

		public int GetCurrentStatus() {
			return currentAIStatus;
		}
		

		//	Select Target in Scene		
		bool Is_NewTarget_Close_More_OldTarget(GameObject OldTarget, GameObject NewTarget) {
			// Returns true only when the new target is strictly closer. Equal distances or a null
			// argument give false.
			if(OldTarget == null) return false;
			if(NewTarget == null) return false;
			float OldTargetDist = Vector3.Distance( charObject.gameObject.transform.position, OldTarget.transform.position );
			float NewTargetDist = Vector3.Distance( charObject.gameObject.transform.position, NewTarget.transform.position );
			if(NewTargetDist < OldTargetDist) return true;
			return false;
		}

		/// CHAR OBJECT의 ATTACKER에 의해서만 동작. charObject.TARGET에의해 공격 당한 대상이 없을 때 그 타겟을 잡아줌..
		GameObject Get_Target_Object() {
			GameObject NewTarget = null;

			// The nearest attacker takes priority and is also written into TARGET. After this
			// call, charObject.TARGET therefore matches the returned object whenever an attacker
			// exists.
			GameObject Attacker = charObject.GetNearestDistanceAttackerObject( charObject.gameObject );
			if(Attacker != null) {
				NewTarget = Attacker;
				charObject.TARGET = NewTarget;
				return NewTarget;
			}
			else if(charObject.TARGET != null) 
				//  타겟이 있으면 타겟을 잡아줌.
				NewTarget = charObject.TARGET;

			return NewTarget;
		}

		void SetNextSkillSlot(SKILL_SLOT SlotIndex) {
			if(!charObject) {
				return;
			}

			charObject.CURRENT_SKILLSLOT_INDEX = SlotIndex;
		}


		SKILL_SLOT GetNextSkillSlot() {
			// A character without skill slots always uses the normal attack.
			if(!charObject.IS_SKILLSLOT_EXIST) {
				return SKILL_SLOT.NORMAL_ATTACK;
			}

			int CheckNum = 0;
			int index = 0;
			bool UseSkill = false;

			// Scans slots from index 0 and takes the first one that is off cooldown and has a
			// positive Skillindex. The array position is used directly as the SKILL_SLOT value.
			// For example, if slot 0 is cooling down and slot 1 holds a skill that is ready, the
			// result is SLOT_1.
			for(index = 0; index < charObjSkillSlot._skillSlotArray.Length; index++) {
				if(Check_SkillSlot_CoolTime( (SKILL_SLOT)index ) == true) { 
					if(charObjSkillSlot._skillSlotArray[index].Skillindex > 0) {
						CheckNum = index;
						UseSkill = true;
						break;
					}
				}
			}

			if(UseSkill == true) {
				// An index matching none of SLOT_0 to SLOT_5 falls through to the normal attack.
				switch(CheckNum) {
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
				}
			}
			//Skill로 사용할 Slot이 없는 경우. 모든 스킬들이 Cool time 대기중.
			// -> NORMAL_ATTACK.. 스킬이 NORAML인 것. 마지막에 UE4에서 Normal이 셋팅됨.
			return SKILL_SLOT.NORMAL_ATTACK;
		}


		public bool Check_SkillSlot_CoolTime(SKILL_SLOT Slot) {
			switch(Slot) {
			case SKILL_SLOT.NORMAL_ATTACK:
					//기본 공격인 경우에는 딜레이가 없이 쓸 수 있다.
					return true;
			case SKILL_SLOT.SLOT_0:
			case SKILL_SLOT.SLOT_1:
			case SKILL_SLOT.SLOT_2:
			case SKILL_SLOT.SLOT_3:
			case SKILL_SLOT.SLOT_4:
			case SKILL_SLOT.SLOT_5:
				// Slots above the character's MAX_SKILLSLOT_INDEX are never ready.
				if((int)Slot <= (int)charObject.MAX_SKILLSLOT_INDEX) {
					SkillSlot DataSlot = charObjSkillSlot.GetSkillSlot(Slot);

					if(DataSlot != null) {
						//스킬 Index 확인.
						if(DataSlot.Skillindex <= 0) {
							return false;
						}
						//쿨타임이 1초 이하면 OK.
						if(DataSlot.Cooltime <= 1000f) {
							return true;
						}
						//스킬을 사용한 적이 없으면 OK.
						if(DataSlot.fStartSkillTime <= 0f) {
							return true;
						}
						
						//지난 사용 시점 계산.
						float PastTime   = (Time.time - DataSlot.fStartSkillTime);
						//쿨타임 확인.
						float ReleaseCoolTime = (float)DataSlot.Cooltime * 0.001f;
						//증가시킬 시간 확인
						float AddBaseTime = 0f;
						int index = 0;
						// Null entries and entries whose SpellIndex is Max are ignored. The
						// remaining fValue amounts are summed straight onto the cooldown in
						// seconds.
						for(index = 0; index < DataSlot.AddTimeList.Count; index++) {
							if(DataSlot.AddTimeList[index] != null) {
								if(DataSlot.AddTimeList[index].SpellIndex != SPELL_TYPE_INDEX.Max) {
									AddBaseTime += DataSlot.AddTimeList[index].fValue;
								}
							}
						}
						//감소시킬 시간 확인
						float SubtBaseTime = 0f;
						for(index = 0; index < DataSlot.ReduceTimeList.Count; index++) {
							if(DataSlot.ReduceTimeList[index] != null) {
								if(DataSlot.ReduceTimeList[index].SpellIndex != SPELL_TYPE_INDEX.Max) {
									SubtBaseTime += DataSlot.ReduceTimeList[index].fValue;
								}
							}
						}

						//버프에 의해서 감소 or 증가 되어진 시간을 얻어온다.
						float BuffReduceTime = DataSlot.fPassive_ReduceTime;

						//사용시간이 지났으면 Pass.											(현재 사용 사점 계산) < (쿨타임 + 특성으로 인한 증가시간 - 감소시간 - 버프에 의한 감소시간 )
						if(PastTime < ReleaseCoolTime + AddBaseTime - SubtBaseTime - BuffReduceTime) {
							return false;
						}
						return true;
					}
					return false;
				}
				return false;

			default:
				return false;
			}
		}

		// 스킬의 슬롯 타입에 의해 계산한 Range값을 리턴함.
		float Get_Attack_Range(SKILL_SLOT Slot) {
			float Range = 0f;
			NORMAL_ATTACK_SLOT CheckNormalSkill = NORMAL_ATTACK_SLOT.SLOT_0;

			switch(Slot) {
			case SKILL_SLOT.NORMAL_ATTACK:
					// Each call advances the base object's normal-attack index before reading it.
					// Asking for a normal-attack range therefore also moves the attack sequence
					// forward.
					baseObject.NORMAL_ATTACK_NEXT_INDEX();
					CheckNormalSkill = (NORMAL_ATTACK_SLOT)(baseObject.NORMAL_ATTACK_INDEX);
					NormalAttackSlot NormalAtkSlot = charObjSkillSlot.GetNormalAttackSlot(CheckNormalSkill);
					if(NormalAtkSlot != null) {
						Range = (float)NormalAtkSlot.MaxRange;
					}
					break;

			case SKILL_SLOT.SLOT_0:
			case SKILL_SLOT.SLOT_1:
			case SKILL_SLOT.SLOT_2:
			case SKILL_SLOT.SLOT_3:
			case SKILL_SLOT.SLOT_4:
			case SKILL_SLOT.SLOT_5:
				if((int)Slot <= (int)charObject.MAX_SKILLSLOT_INDEX) {
					SkillSlot DataSlot = charObjSkillSlot.GetSkillSlot(Slot);
					if(DataSlot != null) {	
						ACTION_TYPE ActionType = DataSlot._skillAction.ActionType;
						switch(ActionType) {
						// Rush skills are measured by their rush distance, and every other action
						// type by MaxRange.
						case ACTION_TYPE.Rush:
								Range = (float)DataSlot.RushRange;
								break;
						default:
								Range = (float)DataSlot.MaxRange;
								break;
						}
					}
					else {	
								//실수로 DataTableSkillSlot 에서 null 이 반환되면 방어하기 위해 추가함.
								//AI 처리를 감당할 뿐. Range계산을 위한 것이 아님. 
								baseObject.NORMAL_ATTACK_NEXT_INDEX();
								CheckNormalSkill = (NORMAL_ATTACK_SLOT)(baseObject.NORMAL_ATTACK_INDEX);
								NormalAttackSlot NormalAtkSlot2 = charObjSkillSlot.GetNormalAttackSlot( CheckNormalSkill );
									if(NormalAtkSlot2 != null) {
										 Range = (float)NormalAtkSlot2.MaxRange;
									}	
						    }
					} else {						
								// A slot index above the character's maximum falls back to the
								// current normal attack's range. If no normal slot is found
								// either, the range stays 0, so only a target at zero distance
								// passes Enable_Skill_Use.
								baseObject.NORMAL_ATTACK_NEXT_INDEX();
								CheckNormalSkill = (NORMAL_ATTACK_SLOT)(baseObject.NORMAL_ATTACK_INDEX);
								NormalAttackSlot NormalAtkSlot3 = charObjSkillSlot.GetNormalAttackSlot( CheckNormalSkill );
								if(NormalAtkSlot3 != null) {
									Range = (float)NormalAtkSlot3.MaxRange;
								}
					   }
					break;
			}
			return Range;
		}
		
		//Enemy가 사용 가능 범위 안에 들어 왔는지를 체크... 무조건 Skill에 의한 공격임. 사용 불가 대상 이면 False를 리턴해 줌.
		//	@ Using Raycast.( In UE4 ) 
		bool Enable_Skill_Use(GameObject TargetObj, float Range) {
			bool bUse = false;
			if(TargetObj == null) return bUse;
			if(charObject == null) return bUse;

			//Get Length From  Target.
			float Distance = Vector3.Distance(charObject.gameObject.transform.position, TargetObj.transform.position);
			// The distance check uses the raw positions, while the line-of-sight ray is cast
			// between points raised 0.5 units. Both points are raised by the same amount, so the
			// ray length still matches the measured distance.
			if(Distance <= Range) {
				bUse = true;
				//Raycast.. 사이에 다른것이 있는지 파악하기.
				Vector3 trgPos = new Vector3(charObject.gameObject.transform.position.x, charObject.gameObject.transform.position.y + 0.5f, charObject.gameObject.transform.position.z);
				Vector3 targetPos = new Vector3(TargetObj.transform.position.x, TargetObj.transform.position.y + 0.5f, TargetObj.transform.position.z);
				Vector3 direction = trgPos - targetPos;
				// The ray runs from the target back toward this character. The trgPos variable
				// holds the character's own position.
				RaycastHit[] hits  = Physics.RaycastAll(targetPos, direction, Distance);
				if(hits.Length > 0) {
					for(int i = 0; i < hits.Length; i++) {
						// Only colliders tagged "Untagged" block the attack. Tagged objects in
						// between, such as other units, do not block it.
						if(hits[i].collider.gameObject.tag.Equals("Untagged") ) {
							bUse = false;
							break;
						}
					}
				}
			}
			else {
				return bUse;
			}
			return bUse;
		} 


		//For Accurate Target Search.
		public bool  IsOriginScale(Vector3 Scale) {
			// The comparison is exact with no tolerance, so a scale of 0.9999 on any axis returns
			// false.
			if(Scale.x != 1.0f) return false;
			if(Scale.y != 1.0f) return false;
			if(Scale.z != 1.0f) return false;
			return true;
		}

		/// ----------------------------------------------------------------
		/// AI Process 
		/// ----------------------------------------------------------------
		//전체 AI를 멈춰 주고 싶을때 사용 하는 함수.
		public void SetAIStopFlag(bool bCheck) {
			// While the flag is set, Update skips both the banked transition and the state
			// handler, which freezes the AI entirely.
			bAIStop = bCheck;
		}
		public bool GetAIStopFlag() {
			return bAIStop;
		}
		void SEARCH_N_SKILL_ATTACK() {
			if(charObject.aspBase.HP <= 0) return;
			// The sequence state is read before targeting, because the TRACE branch below only
			// starts a move when no sequence block is running.
			OBJECT_STATE CheckState  = charObject.PROCESS.GetCurrentSequenceBlockType();
			GameObject NewTarget = Get_Target_Object();
			
			if(NewTarget != null) {
				SKILL_SLOT NextSkill = GetNextSkillSlot();
				if(Check_SkillSlot_CoolTime(NextSkill) == false) {
					NextSkill = SKILL_SLOT.NORMAL_ATTACK;
				}

				float SkillRange = Get_Attack_Range( NextSkill );
				bool CheckRange = Enable_Skill_Use(NewTarget, SkillRange);					
				// The destination is updated even when the target is in range, so a later TRACE
				// starts toward the latest position.
				charObject.DEST_POS = NewTarget.transform.position;

				// In range with clear line of sight goes straight to SKILL_ATTACK. Otherwise a
				// searching character switches to TRACE. With no target at all, the status stays
				// SEARCH and the search repeats next frame.
				if(CheckRange == true) {
					SetCharAI((int)eCharAI.SKILL_ATTACK);
				}
				else {
					switch( currentAIStatus ) {
					case (int)eCharAI.SEARCH:
							SetCharAI( (int)eCharAI.TRACE );
							break;
					case (int)eCharAI.TRACE:
						switch(CheckState) {
						case OBJECT_STATE.none:
								charObject.StartMove( charObject.DEST_POS, false, false );
								break;

						case OBJECT_STATE.Normal:
								break;
						}
						break;
					}
				}
			}
		}


		void TRACE_FOR_SEARCH_UPDATE() {
			if(charObject.aspBase.HP <= 0)  return;
			OBJECT_STATE CheckState  = charObject.PROCESS.GetCurrentSequenceBlockType();
			GameObject NewTarget = Get_Target_Object();
			
			if(NewTarget != null) {
				SKILL_SLOT NextSkill = GetNextSkillSlot();
				
				if(Check_SkillSlot_CoolTime(NextSkill) == false) {
					NextSkill = SKILL_SLOT.NORMAL_ATTACK;
				}
			
				float SkillRange = Get_Attack_Range( NextSkill );
				bool CheckRange = Enable_Skill_Use(NewTarget, SkillRange);					
				// Re-pins TARGET each frame, so a closer attacker found by Get_Target_Object takes
				// over the chase.
				charObject.TARGET   = NewTarget;
				charObject.DEST_POS = NewTarget.transform.position;
				
				if(CheckRange == true) {
					SetCharAI( (int)eCharAI.SKILL_ATTACK );
				}
				else {
					// A new move is issued only when no sequence block is active. During other
					// states the character keeps whatever motion it already has.
					switch(CheckState) {
					case OBJECT_STATE.none:
							charObject.StartMove( charObject.DEST_POS, false, false );
							break;
					}
				}
			} 
			else {
				// Losing the target stops the chase by aiming at the current position before
				// returning to SEARCH.
				charObject.DEST_POS    = charObject.transform.position;
				SetCharAI((int)eCharAI.SEARCH);
			}
		}
		
			
		void ACTIVE_SKILL_USE() {
			if(charObject.aspBase.HP <= 0) return;
			GameObject NewTarget = Get_Target_Object();
			
			if(NewTarget != null) {
				SKILL_SLOT NextSkill = GetNextSkillSlot();
				if(Check_SkillSlot_CoolTime(NextSkill) == false) {
					NextSkill = SKILL_SLOT.NORMAL_ATTACK;
				}
				
				float SkillRange = Get_Attack_Range( NextSkill );
				bool CheckRange  = Enable_Skill_Use(NewTarget, SkillRange);					
				charObject.DEST_POS = NewTarget.transform.position;
				

				// Failures in range or life go through aiStatusBank rather than SetCharAI, so the
				// switch to SEARCH takes effect at the start of the next Update.
				if(CheckRange == true) {
					//타겟의 기력이 있는지의 체크.
					if(charObject.TARGET.GetComponent<BaseObject>().aspBase.HP > 0) {
						// Setting the destination to the current position holds the character in
						// place while the attack plays.
						charObject.DEST_POS = charObject.transform.position;
						switch(NextSkill) {
						case SKILL_SLOT.NORMAL_ATTACK:
								charObject.Start_Other_NormalAttack();
								break;
						case SKILL_SLOT.SLOT_0:
						case SKILL_SLOT.SLOT_1:
						case SKILL_SLOT.SLOT_2:
						case SKILL_SLOT.SLOT_3:
						case SKILL_SLOT.SLOT_4:
						case SKILL_SLOT.SLOT_5:
								charObject.Start_Other_Skill( NextSkill );
								break;
						}
					}
					else {
						aiStatusBank = (int)eCharAI.SEARCH;
						return;
					}
				} 
				else {
					aiStatusBank = (int)eCharAI.SEARCH;
					return;
				}
			} else {
				SetCharAI((int)eCharAI.SEARCH);
			}
		}
		
		void SKILL_ATTACK_PROCESS() {

			OBJECT_STATE CheckState = charObject.PROCESS.GetCurrentSequenceBlockType();
			bool bBattle = false;

			//Skill Proecess인 경우는 AI를 하지 않는다. 하지만, Normal 인경우는 AI는 가동하되.. Normal애니메이션이 종료되어 Script로 넘어 왔는지 체크가 필요하다.
			switch(CheckState) {
			case OBJECT_STATE.Battle:
			case OBJECT_STATE.SkillPre:
			case OBJECT_STATE.SkillBattle:
					bBattle = true;
					break;
			}

			if(bBattle == true) {
				return;
			}

			GameObject NewTarget = Get_Target_Object();

			if(NewTarget != null) {
				// Liveness is read from charObject.TARGET, which Get_Target_Object has just
				// aligned with NewTarget.
				bool bLive = Check_Target_Live();
				SKILL_SLOT NextSkill = GetNextSkillSlot();
				
				if(Check_SkillSlot_CoolTime(NextSkill) == false) {
					NextSkill = SKILL_SLOT.NORMAL_ATTACK;
				}
				
				float SkillRange = Get_Attack_Range( NextSkill );
				bool CheckRange = Enable_Skill_Use(NewTarget, SkillRange);					
				if(bLive == true) {
					if(CheckRange == true) {
						charObject.DEST_POS = charObject.transform.position;
						switch(NextSkill) {
						case SKILL_SLOT.NORMAL_ATTACK:
								charObject.Start_Other_NormalAttack();
								break;
						case SKILL_SLOT.SLOT_0:
						case SKILL_SLOT.SLOT_1:
						case SKILL_SLOT.SLOT_2:
						case SKILL_SLOT.SLOT_3:
						case SKILL_SLOT.SLOT_4:
						case SKILL_SLOT.SLOT_5:
								// When a skill cannot start, the range is recomputed for the
								// normal attack. That attack fires only if the target is still
								// within its range; otherwise the character simply waits for the
								// next frame.
								if(charObject.Start_Other_Skill(NextSkill) == false) {
									NextSkill = SKILL_SLOT.NORMAL_ATTACK;
									SkillRange   = Get_Attack_Range( NextSkill );
									CheckRange   = Enable_Skill_Use(NewTarget, SkillRange);	

									if(CheckRange == true) {
										charObject.DEST_POS = charObject.transform.position;
										charObject.Start_Other_NormalAttack();
									}
								}
								break;
						}
					}
					else {
						// A target that leaves range sends the character back to SEARCH, which
						// re-measures and will switch to TRACE.
						SetCharAI( (int)eCharAI.SEARCH );
					}
				} 
				else {
					charObject.TARGET = null;
					// The destination is reset to zero. When the navigation agent is active, it is
					// set instead to the current position, so the agent is not sent toward the
					// world origin.
					charObject.DEST_POS = Vector3.zero;
					if(charObject.NAVIAGENT.enabled) {
						charObject.DEST_POS =charObject.transform.position;
					}
					SetCharAI( (int)eCharAI.SEARCH );
					
				}
			}
			else {
				charObject.TARGET = null;
				charObject.DEST_POS = Vector3.zero;
				if(charObject.NAVIAGENT.enabled) {
					charObject.DEST_POS = charObject.transform.position;
				}
				SetCharAI( (int)eCharAI.SEARCH );
			}
		}
			

		//	BattleState 진행 파악.
		bool IsProcess_BattleState() {
			// Same three-state test that SKILL_ATTACK_PROCESS uses to wait out a running attack.
			bool bBattle = false;
			OBJECT_STATE CheckState  = charObject.PROCESS.GetCurrentSequenceBlockType();
			switch(CheckState) {
			case OBJECT_STATE.Battle:
			case OBJECT_STATE.SkillPre:
			case OBJECT_STATE.SkillBattle:
					bBattle = true;
					break;
			}
			return bBattle;
		}
		void WAIT_RELEASE_KNOCKBACKSTATUS() {
			// Release happens only when all three knockback animator flags are false. Any one of
			// them still set keeps the character in knockback for another frame.
			bool bRelease = true;
							
			if(charObject.ANI.anim.GetBool("Knockback")) {
				bRelease = false;
			}
			if(charObject.ANI.anim.GetBool("KnockbackBounce")) { //	생성 순서 때문에 null임.
				bRelease = false;
			}
			if(charObject.ANI.anim.GetBool("KnockbackStand")) { //	생성 순서 때문에 null임.
				bRelease = false;
			}
			if(bRelease == true) {
				SetCharAI((int)eCharAI.SEARCH);
			}
		}


		bool Check_PVP_Enable_Status(int Status) {
			// Reports whether moving into Status is allowed from the current status. Death and
			// idle targets are always allowed, and statuses not listed also return true.
			switch(Status) {
			case (int)AI_STATUS.STATUS_DEATH:
			case (int)AI_STATUS.STATUS_IDLE:
				break;
			case (int)eCharAI.SEARCH:
			case (int)eCharAI.TRACE:
			case (int)eCharAI.SKILL_ATTACK:
				// Combat statuses are refused while dead, idle, knocked back or in an active or
				// passive attack.
				if(currentAIStatus == (int)AI_STATUS.STATUS_DEATH) return false;
				if(currentAIStatus == (int)AI_STATUS.STATUS_IDLE) return false;
				if(currentAIStatus == (int)eCharAI.STATUS_KNOCKBACK) return false;
				if(currentAIStatus == (int)eCharAI.ATTACK_ACTIVE) return false;
				if(currentAIStatus == (int)eCharAI.ATTACK_PASSIVE) return false;
				break;

			case (int)eCharAI.STATUS_CHANGE:
			case (int)eCharAI.STATUS_KNOCKBACK:
			case (int)eCharAI.ATTACK_ACTIVE:
			case (int)eCharAI.ATTACK_PASSIVE:
			case (int)eCharAI.PATROL:
			case (int)eCharAI.RETURN:
				if(currentAIStatus == (int)AI_STATUS.STATUS_DEATH) return false;
				if(currentAIStatus == (int)AI_STATUS.STATUS_IDLE) return false;
				break;
			}

			return true;
		}

		void SwitchCondition() {
			//이전 조건 체크
			switch(prevAIStatus) {
			case (int)AI_STATUS.STATUS_DEATH:
						break;

			case (int)eCharAI.IDLE:
						break;

			case (int)eCharAI.SEARCH:
						break;

			case (int)eCharAI.TRACE:
						break;

			case (int)eCharAI.SKILL_ATTACK:
			case (int)eCharAI.ATTACK_ACTIVE:
			case (int)eCharAI.ATTACK_PASSIVE:
						break;

			case (int)eCharAI.STATUS_CHANGE:
						break;

			case (int)eCharAI.PATROL:
						break;

			case (int)eCharAI.RETURN:
						break;

			case (int)eCharAI.PVP_IDLE:
						break;

			case (int)eCharAI.STEALTH:
						break;	
			}
			
			//현재 조건 체크
			switch(currentAIStatus) {
			case (int)AI_STATUS.STATUS_DEATH:
						break;

			case (int)eCharAI.IDLE:
						break;

			case (int)eCharAI.SEARCH:
						break;

			case (int)eCharAI.TRACE:
						break;

			case (int)eCharAI.SKILL_ATTACK:
						break;

			case (int)eCharAI.STATUS_KNOCKBACK:
						break;

			case (int)eCharAI.STATUS_CHANGE:
			case (int)eCharAI.ATTACK_ACTIVE:
			case (int)eCharAI.ATTACK_PASSIVE:
			case (int)eCharAI.PATROL:
			case (int)eCharAI.RETURN:
			case (int)eCharAI.PVP_IDLE:
			case (int)eCharAI.STEALTH:
						break;
			}
		}

		public void Search_AI_Target() {
		}

		//(AI_DeathDelegate)
		public void Release_Death() {
			// currentAIStatus is written directly to get past the death lock in SetCharAI. That
			// call then records SEARCH as the previous status as well.
			prevAIStatus    = (int)AI_STATUS.STATUS_BEGIN;
			currentAIStatus = (int)eCharAI.SEARCH;
			SetCharAI((int)eCharAI.SEARCH);
		}

		
		//TimeLine Function.
		public void StartAttack() {
		}

		//Animation End Callback.
		public void EndAttack() {
			// The navigation agent is turned back on before searching, so that TRACE can move the
			// character again. If the character is dead, the SEARCH request is ignored.
			if(!charObject.NAVIAGENT.enabled) {
				charObject.NAVIAGENT.enabled = true;
			}			
			SetCharAI((int)eCharAI.SEARCH);		
		}

		void Check_GameComplete_Condition() {
			// Stops the AI until SetAIStopFlag(false) is called again; the current status is left
			// as it was.
			SetAIStopFlag( true );
		}
	}
}
