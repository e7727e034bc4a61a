/*
 * Drives a cooperating character's combat behaviour as an integer state machine that advances once
 * per Update call. SetBaseObject must run before InitAI, because InitAI resolves the character and
 * its skill components from the base object and only then enters Search_N_NormalAttack. Until that
 * succeeds, or while the stop flag is set, Update does nothing. Each tick first applies any status
 * parked in aiStatusBank, then dispatches on currentAIStatus to the search, trace or skill-attack
 * routine. Those routines share one pattern: pick a target, pick a skill slot that is off
 * cooldown, derive its range, test distance and line of sight, then attack, move toward the target
 * or change state through SetCharAI.
 */
using UnityEngine;
using System;
using System.Linq;

namespace DORTATIA
{
	public class CharCoopAI : ScriptableObject
	{
		/// <summary>
		/// Status held before the last change accepted by SetCharAI; only SwitchCondition reads it,
		/// and Release_Death resets it to 0.
		/// </summary>
		private int prevAIStatus;
		/// <summary>
		/// Status that CoopAI_Process dispatches on; it changes through SetCharAI, except in
		/// Release_Death, which writes it directly.
		/// </summary>
		private int currentAIStatus;
		private BaseObject baseObject;
		private CharacterObject charObject;
		private ObjectSkill charObjSkill;
		private ObjectSkillSlot charObjSkillSlot;

		MonsterObject userSelectTargetMon;
		
		/// <summary>
		/// When true, Update returns before applying banked status or running any state; InitAI
		/// clears it and Check_GameComplete_Condition sets it.
		/// </summary>
		bool bAIStop;
		
		/// <summary>
		/// Deferred status: ACTIVE_SKILL_USE stores a status here instead of switching at once, and
		/// Status_Bank_Process applies it at the start of the next Update, then resets it to None.
		/// </summary>
		int aiStatusBank;

		BattleFieldInfoData currentBattleFieldInfo;

		/// <summary>
		/// If baseObject is unset or has no CharacterObject, this returns early and leaves
		/// charObject null, so Update keeps exiting at its first check; nothing here retries later.
		/// </summary>
		public void InitAI()
		{
			if( baseObject == null)
			{
				return;
			}

			charObject = baseObject.gameObject.GetComponent<CharacterObject>();

			if ( charObject == null) 
			{
				return;
			}
			
			// These two components are read by the slot and cooldown helpers without null checks,
			// so the character must carry both before any state routine runs.
			charObjSkill = charObject.GetComponent<ObjectSkill>();
			charObjSkillSlot = charObject.GetComponent<ObjectSkillSlot>();

			// Goes through SetCharAI, so if currentAIStatus is already PVP_Dead this entry is
			// ignored and the character stays dead.
			SetCharAI( (int)Define_Battle.AIStatus.Search_N_NormalAttack );
			
			SetAIStopFlag( false );
		}

		public void Update()
		{
			if( charObject == null) return;

			if(GetAIStopFlag()) return;

			// Banked status is applied before dispatch, so a status deferred during the previous
			// tick decides which routine runs in this one.
			Status_Bank_Process();
			
			CoopAI_Process();
		}

		private void Status_Bank_Process()
		{
			// None marks the bank as empty; any other value is handed to SetCharAI, which may
			// still reject it (for example while dead), yet the bank is cleared either way.
			if(aiStatusBank != (int)Define_Battle.AIStatus.None)
			{
				SetCharAI( aiStatusBank );
				
				aiStatusBank = (int)Define_Battle.AIStatus.None;
			}
		}
		
		private bool Check_Death_Status()
		{
			if( charObject != null)
			{
				if( charObject.aspBase.HP <= 0 )
				{
					SetCharAI( (int)Define_Battle.AIStatus.PVP_Dead );
					
					return true;
				}
			}
			
			return false;
		}
				
		private void CoopAI_Process()
		{
			// Only four states do work per tick; the dead, pause, faint, fear, victory, stop and
			// start-wait states stay idle until something else calls SetCharAI.
			switch( currentAIStatus )
			{
			case (int)Define_Battle.AIStatus.PVP_Dead:
				break;
				
			case (int)Define_Battle.AIStatus.Pause:
				break;
				
			case (int)Define_Battle.AIStatus.Search_N_NormalAttack:
				SEARCH_N_SKILL_ATTACK();
				break;
				
			case (int)Define_Battle.AIStatus.Trace_For_Search:
				// While the process sequence is in a Battle, SkillPre or SkillBattle block,
				// tracing is skipped, so movement logic never runs during an attack sequence.
				if(IsProcess_BattleState()) {
					return;
				}

				TRACE_FOR_SEARCH_UPDATE();
				break;

			case (int)Define_Battle.AIStatus.Skill_Attack:
				SKILL_ATTACK_PROCESS();
				break;

			case (int)Define_Battle.AIStatus.Wait_Release_KnocbackStatus:
				WAIT_RELEASE_KNOCKBACKSTATUS();
				break;

			case (int)Define_Battle.AIStatus.Wait_Fainting_Release:
			case (int)Define_Battle.AIStatus.Wait_Fear_Release:
			case (int)Define_Battle.AIStatus.Victory_Dance:
			case (int)Define_Battle.AIStatus.Stop:
			case (int)Define_Battle.AIStatus.Start_Wait:
				break;
			}
		}
		
		/// <summary>
		/// Returns true only when TARGET exists, carries a BaseObject and that object's HP is above
		/// zero; a missing target or missing component counts as dead.
		/// </summary>
		private bool Check_Target_Live()
		{
			if( charObject.TARGET != null)
			{
				BaseObject targetBaseObject = charObject.TARGET.GetComponent<BaseObject>();
			
				if ( targetBaseObject != null) 
				{
					if( targetBaseObject.aspBase.HP > 0 )
					{
						return true;
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// Must be called before InitAI, which reads this field to find the character.
		/// </summary>
		public void SetBaseObject(BaseObject Obj)
		{
			baseObject = Obj;
		}

		public void SetCharAI( int Status )
		{
			// Rejects anything at or below None or at or above Max, so the bounds work as
			// sentinels rather than usable states.
			if( Status <= (int)Define_Battle.AIStatus.None || Status >= (int)Define_Battle.AIStatus.Max)
			{
				return;
			}

			// Death is sticky: once PVP_Dead, every further request is refused; Release_Death
			// leaves the state by writing currentAIStatus directly first. Setting the current
			// status again is not refused and still shifts it into prevAIStatus.
			if(currentAIStatus == (int)Define_Battle.AIStatus.PVP_Dead)
			{
				return;
			}

			prevAIStatus = currentAIStatus;

			currentAIStatus = Status;
			
			SwitchCondition();
		}
		
		public int GetCurrentStatus()
		{
			return currentAIStatus;
		}

		private bool Is_NewTarget_Close_More_OldTarget(GameObject OldTarget, GameObject NewTarget)
		{
			if(OldTarget == null || NewTarget == null) return false;

			float oldTargetDist = Vector3.Distance(charObject.gameObject.transform.position, OldTarget.transform.position);
			float newTargetDist = Vector3.Distance(charObject.gameObject.transform.position, NewTarget.transform.position);

			if(newTargetDist < oldTargetDist)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Prefers the nearest attacker reported by charObject and stores it as TARGET; otherwise
		/// keeps the existing TARGET; returns null when neither exists. The result may have zero
		/// HP, so liveness is checked separately by Check_Target_Live.
		/// </summary>
		private GameObject Get_Target_Object()
		{
			GameObject targetObj = null;
			
			GameObject nearTarget = charObject.GetNearestDistanceAttackerObject( charObject.gameObject );
			
			if( nearTarget != null )
			{
				targetObj = nearTarget;
				charObject.TARGET = targetObj;
				
				return targetObj;
			}

			if(charObject.TARGET != null)
			{
				targetObj = charObject.TARGET;

				return targetObj;
			}

			return targetObj;
		}
		
		private void SetNextSkillSlot(SKILL_SLOT SlotIndex )
		{
			if( charObject != null )
			{
				charObject.CURRENT_SKILLSLOT_INDEX = SlotIndex;
			}
		}
		
		/// <summary>
		/// Chooses the skill slot to try next, falling back to NORMAL_ATTACK whenever no ready slot
		/// with a positive Skillindex is found.
		/// </summary>
		private SKILL_SLOT GetNextSkillSlot()
		{
			//스킬 슬롯에 스킬이 없을경우..
			if(charObject.IS_SKILLSLOT_EXIST == false)
			{
				return SKILL_SLOT.NORMAL_ATTACK;
			}
			
			int index = 0;
			
			int i = 0;
			bool bExect = false;
			
			if(charObject.REQUEST_SKILLSLOT_INDEX == SKILL_SLOT.NONE )
			{
				// With no requested slot, the first slot in array order that passes the cooldown
				// test and holds a skill wins.
				for(i = 0; i < charObjSkillSlot._skillSlotArray.Length; i++)
				{
					if(Check_SkillSlot_CoolTime((SKILL_SLOT)i))
					{
						if((int)charObjSkillSlot._skillSlotArray[i].Skillindex > 0)
						{
							index = i;
	
							bExect = true;
							break;
						}
					}
				}
			}
			else
			{
				// With a requested slot, the search starts one slot later and wraps to 0 past
				// MAX_SKILLSLOT_INDEX. Example: request SLOT_1 with slots 0 and 3 ready gives
				// start 2; slot 0 is skipped because it is below 2, and slot 3 is returned.
				index = (int)charObject.REQUEST_SKILLSLOT_INDEX;
				index++;
				
				if(index > (int)charObject.MAX_SKILLSLOT_INDEX)
				{
					index = 0;
				}
					
				for(i = 0; i < charObjSkillSlot._skillSlotArray.Length; i++)
				{
					if(Check_SkillSlot_CoolTime((SKILL_SLOT)i))
					{
						if((int)charObjSkillSlot._skillSlotArray[i].Skillindex > 0 )
						{
							// The scan does not wrap back to slots below the start index: if only
							// slot 0 is ready in the example above, the result is NORMAL_ATTACK.
							if(i >= index)
							{
								index = i;

								bExect = true;
								break;
							}
						}
					}
				}
			}
			
			
			
			// Only found indices 0 to 5 map to a slot; any other index falls through to
			// NORMAL_ATTACK.
			if(bExect)
			{
				switch( index )
				{
				case 0:
					return SKILL_SLOT.SLOT_0;
					
				case 1:
					return SKILL_SLOT.SLOT_1;
					
				case 2:
					return SKILL_SLOT.SLOT_2;
					
				case 3:
					return SKILL_SLOT.SLOT_3;
					
				case 4:
					return SKILL_SLOT.SLOT_4;
					
				case 5:
					return SKILL_SLOT.SLOT_5;
				}
			}
			
			return SKILL_SLOT.NORMAL_ATTACK;
		}

		/// <summary>
		/// NORMAL_ATTACK is always ready. A skill slot is not ready if it lies past
		/// MAX_SKILLSLOT_INDEX, has no SkillSlot, or holds no skill (Skillindex at most 0).
		/// </summary>
		public bool Check_SkillSlot_CoolTime( SKILL_SLOT Slot )
		{
			switch(Slot)
			{
			case SKILL_SLOT.NORMAL_ATTACK:
				return true;

			case SKILL_SLOT.SLOT_0:
			case SKILL_SLOT.SLOT_1:
			case SKILL_SLOT.SLOT_2:
			case SKILL_SLOT.SLOT_3:
			case SKILL_SLOT.SLOT_4:
			case SKILL_SLOT.SLOT_5:
				if((int)Slot <= (int)charObject.MAX_SKILLSLOT_INDEX)
				{
					SkillSlot charSkillSlot = charObjSkillSlot.GetSkillSlot( Slot );
					
					if(charSkillSlot != null)
					{
						if((int)charSkillSlot.Skillindex <= 0)
						{
							return false;
						}


						// Cooltime is in milliseconds (see the 0.001 scale below); cooldowns of a
						// second or less skip the elapsed-time check and always count as ready.
						if (charSkillSlot.Cooltime <= 1000f) return true;
						
						// A start time at or below zero is treated as never used, so the slot is
						// ready.
						if(charSkillSlot.fStartSkillTime <= 0f)
						{
							return true;
						}
						
						float fCurrlTime = 0f;
						
						float fSrcCoolTime = 0f;
						float fAdd_CoolTime = 0f;
						float fReduce_CoolTime = 0f;
						float fPassive_ReduceTime = 0f;

						// Elapsed seconds are measured against Time.time, so fStartSkillTime must
						// be recorded on the same clock for this comparison to hold.
						fCurrlTime = (Time.time - (float)charSkillSlot.fStartSkillTime);
						
						fSrcCoolTime = (float)charSkillSlot.Cooltime * 0.001f;
						
						int i = 0;
						
						for(i = 0; i < charSkillSlot.AddTimeList.Count; i++)
						{
							if(charSkillSlot.AddTimeList[i] != null)
							{
								// Entries whose SpellIndex is Max are ignored, as are null
								// entries; the remaining values are summed in the same seconds
								// scale as the converted base.
								if(charSkillSlot.AddTimeList[i].SpellIndex != SPELL_TYPE_INDEX.Max)
								{
									fAdd_CoolTime += charSkillSlot.AddTimeList[i].fValue;
								}
							}
						}
						
						for(i = 0; i < charSkillSlot.ReduceTimeList.Count; i++)
						{
							if(charSkillSlot.ReduceTimeList[i] != null)
							{
								if(charSkillSlot.ReduceTimeList[i].SpellIndex != SPELL_TYPE_INDEX.Max)
								{
									fReduce_CoolTime += charSkillSlot.ReduceTimeList[i].fValue;
								}
							}
						}
						
						fPassive_ReduceTime = (float)charSkillSlot.fPassive_ReduceTime;
						
						// Ready once elapsed time reaches base + additions - reductions - passive
						// reduction. Example: Cooltime 5000, one addition 1.0, one reduction 0.5,
						// passive 0.5 gives 5 s; a skill started at Time.time 10 becomes ready at
						// 15.
						if(fCurrlTime < (fSrcCoolTime + fAdd_CoolTime - fReduce_CoolTime - fPassive_ReduceTime))
						{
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
		
		/// <summary>
		/// Range for the chosen slot. Normal attacks, and skill slots that are past
		/// MAX_SKILLSLOT_INDEX or have no SkillSlot, call NORMAL_ATTACK_NEXT_INDEX before reading
		/// NORMAL_ATTACK_INDEX. That call therefore runs on every range query, including the
		/// per-tick reach tests.
		/// </summary>
		private float Get_Attack_Range( SKILL_SLOT Slot )
		{
			float rangeValue = 0f;
			
			NORMAL_ATTACK_SLOT normalAttIndex = NORMAL_ATTACK_SLOT.SLOT_0;
			
			switch(Slot)
			{
			case SKILL_SLOT.NORMAL_ATTACK:
				baseObject.NORMAL_ATTACK_NEXT_INDEX();
				
				normalAttIndex = (NORMAL_ATTACK_SLOT)baseObject.NORMAL_ATTACK_INDEX;

				NormalAttackSlot normalSlot = charObjSkillSlot.GetNormalAttackSlot(normalAttIndex);
				if(normalSlot != null)
				{
					rangeValue = (float)normalSlot.MaxRange;
				}
				break;

			case SKILL_SLOT.SLOT_0:
			case SKILL_SLOT.SLOT_1:
			case SKILL_SLOT.SLOT_2:
			case SKILL_SLOT.SLOT_3:
			case SKILL_SLOT.SLOT_4:
			case SKILL_SLOT.SLOT_5:
				if((int)Slot <= (int)charObject.MAX_SKILLSLOT_INDEX)
				{
					SkillSlot charSkillSlot = charObjSkillSlot.GetSkillSlot( Slot );
					
					if(charSkillSlot != null)
					{
						// Rush skills measure reach by RushRange; every other action type uses
						// MaxRange.
						ACTION_TYPE actionType = charSkillSlot._skillAction.ActionType;
						
						switch(actionType)
						{
						case ACTION_TYPE.Rush:
							rangeValue = (float)charSkillSlot.RushRange;
							break;

						default:
							rangeValue = (float)charSkillSlot.MaxRange;
							break;
						}
					}
					else
					{
						baseObject.NORMAL_ATTACK_NEXT_INDEX();
						
						normalAttIndex = (NORMAL_ATTACK_SLOT)baseObject.NORMAL_ATTACK_INDEX;
						
						NormalAttackSlot normalAttackSlot = charObjSkillSlot.GetNormalAttackSlot(normalAttIndex);
						if(normalAttackSlot != null)
						{
							rangeValue = (float)normalAttackSlot.MaxRange;
						}
					}
				}
				else
				{
					baseObject.NORMAL_ATTACK_NEXT_INDEX();
					
					normalAttIndex = (NORMAL_ATTACK_SLOT)baseObject.NORMAL_ATTACK_INDEX;
					
					NormalAttackSlot normalAttackSlot = charObjSkillSlot.GetNormalAttackSlot(normalAttIndex);
					if(normalAttackSlot != null)
					{
						rangeValue = (float)normalAttackSlot.MaxRange;
					}
				}
				
				break;
			}
			
			// Stays 0 when no slot data is found, which makes Enable_Skill_Use pass only at zero
			// distance.
			return rangeValue;
		}

		/// <summary>
		/// True when the target is within Range and nothing tagged "Untagged" lies on the line
		/// between the two objects. Example: Range 3, distance 2.5 with only tagged colliders on
		/// the line gives true; distance 3.2 returns false without any ray cast.
		/// </summary>
		private bool Enable_Skill_Use(GameObject TargetObj, float Range)
		{
			bool bCheck  = false;

			if( TargetObj == null) return bCheck;
			if( charObject == null) return bCheck;
			
			float targetLineLen = Vector3.Distance( charObject.gameObject.transform.position, TargetObj.transform.position );
			
			if( targetLineLen <= Range )
			{
				bCheck = true;
				
				// Both endpoints are raised 0.5 units so the ray runs above ground level between
				// the two objects.
				Vector3 charLine = new Vector3( charObject.gameObject.transform.position.x, charObject.gameObject.transform.position.y + 0.5f, charObject.gameObject.transform.position.z );
				Vector3 targetLine = new Vector3( TargetObj.transform.position.x, TargetObj.transform.position.y + 0.5f, TargetObj.transform.position.z );
				// Direction runs from target to character, and the cast length equals their
				// separation, so colliders beyond the character are not considered.
				Vector3 VectorDir = (charLine - targetLine);
				
				RaycastHit[] detectedObject = Physics.RaycastAll( targetLine, VectorDir, targetLineLen );
				
				if(detectedObject.Length > 0)
				{
					int i = 0;
					
					for( i = 0; i < detectedObject.Length; i++)
					{
						// Any single Untagged collider on the line blocks the attack; colliders
						// with any other tag never do.
						if(detectedObject[i].collider.gameObject.tag.Equals("Untagged"))
						{
							bCheck = false;
							break;
						}
					}
				}
			}
			else 
				return bCheck;
			
			return bCheck;
		}

		public bool IsOriginScale( Vector3 Scale )
		{
			if(Scale.x != 1f) return false;
			if(Scale.y != 1f) return false;
			if(Scale.z != 1f) return false;
			
			return true;
		}

		public void SetAIStopFlag(bool bCheck)
		{
			bAIStop = bCheck;
		}
		
		public bool GetAIStopFlag()
		{
			return bAIStop;
		}
		
		//========================================================================================================================
        //아래 코드들은 사용중.
        //========================================================================================================================

        #region=================================[ Main AI ]
        private void SEARCH_N_SKILL_ATTACK()
		{
			// Entry state. It picks a target and slot, downgrades to normal attack if the slot
			// fails its cooldown, and aims DEST_POS at the target. In reach it switches to
			// Skill_Attack, otherwise to Trace_For_Search. With no target it stays here and
			// retries next tick.
			if(charObject.aspBase.HP <= 0) return;

			OBJECT_STATE processObjState = charObject.PROCESS.GetCurrentSequenceBlockType();

			GameObject targetObj = Get_Target_Object();
			if( targetObj != null)
			{
				// The cooldown recheck keeps the range lookup from using a skill slot that is not
				// ready.
				SKILL_SLOT skillSlotBank = GetNextSkillSlot();
				if(!Check_SkillSlot_CoolTime(skillSlotBank))
				{
					skillSlotBank = SKILL_SLOT.NORMAL_ATTACK;
				}

				float atkRange = Get_Attack_Range(skillSlotBank);
				bool bUseSkill = Enable_Skill_Use(targetObj, atkRange);
				
				charObject.DEST_POS = targetObj.transform.position;
				
				if(bUseSkill) 
				{
					SetCharAI( (int)Define_Battle.AIStatus.Skill_Attack );
				}
				else 
				{
					switch( currentAIStatus )
					{
					case (int)Define_Battle.AIStatus.Search_N_NormalAttack:
						SetCharAI( (int)Define_Battle.AIStatus.Trace_For_Search );
						break;

					case (int)Define_Battle.AIStatus.Trace_For_Search:
						switch( processObjState )
						{
						case OBJECT_STATE.none:
						
							charObject.StartMove( charObject.DEST_POS );
							break;

						case OBJECT_STATE.Normal:
							break;
						}
						
						break;
					}
				}
			}
			else
			{
				
			}
		}

		private void TRACE_FOR_SEARCH_UPDATE()
		{
			if(charObject.aspBase.HP <= 0) return;

			// Same selection as the search state, but it also commits the found target to TARGET
			// before deciding whether to attack or keep moving.
			OBJECT_STATE processObjState = charObject.PROCESS.GetCurrentSequenceBlockType();
			GameObject targetObj = Get_Target_Object();
			if( targetObj != null)
			{
				SKILL_SLOT skillSlotBank = GetNextSkillSlot();
				if(!Check_SkillSlot_CoolTime(skillSlotBank))
				{
					skillSlotBank = SKILL_SLOT.NORMAL_ATTACK;
				}

				float atkRange = Get_Attack_Range(skillSlotBank);
				bool bUseSkill = Enable_Skill_Use(targetObj, atkRange);
				
				charObject.TARGET = targetObj;
				
				charObject.DEST_POS = targetObj.transform.position;
				if( bUseSkill ) 
				{
					SetCharAI( (int)Define_Battle.AIStatus.Skill_Attack );
				}
				else
				{
					// When out of reach, StartMove is issued only while the process sequence block
					// is none; in Normal or any other block nothing is issued this tick.
					switch( processObjState )
					{
					case OBJECT_STATE.none:
					
						charObject.StartMove( charObject.DEST_POS );
						break;

					case OBJECT_STATE.Normal:
						break;
					}
				}
			}
			else 
			{
				// With no target left, the destination is parked on the character's own position
				// before falling back to search.
				charObject.DEST_POS = charObject.transform.position;
				SetCharAI( (int)Define_Battle.AIStatus.Search_N_NormalAttack );
			}
		}
		
		private void ACTIVE_SKILL_USE()
		{
			if(charObject.aspBase.HP <= 0) return;

			GameObject targetObj = Get_Target_Object();
			
			if( targetObj != null)
			{
				SKILL_SLOT skillSlotBank = GetNextSkillSlot();
				if(!Check_SkillSlot_CoolTime(skillSlotBank))
				{
					skillSlotBank = SKILL_SLOT.NORMAL_ATTACK;
				}

				float atkRange = Get_Attack_Range(skillSlotBank);
				bool bUseSkill = Enable_Skill_Use(targetObj, atkRange);
				
				charObject.DEST_POS = targetObj.transform.position;
				
				if( bUseSkill ) 
				{
					if(charObject.TARGET.GetComponent<BaseObject>().aspBase.HP > 0)
					{
						charObject.DEST_POS = charObject.transform.position;
						
						switch(skillSlotBank)
						{
						case SKILL_SLOT.NORMAL_ATTACK:
							charObject.Start_Other_NormalAttack();
							break;
							
						case SKILL_SLOT.SLOT_0:
						case SKILL_SLOT.SLOT_1:
						case SKILL_SLOT.SLOT_2:
						case SKILL_SLOT.SLOT_3:
						case SKILL_SLOT.SLOT_4:
						case SKILL_SLOT.SLOT_5:
							if(charObject.Start_Other_Skill(skillSlotBank) == false)
							{
								skillSlotBank = SKILL_SLOT.NORMAL_ATTACK;
								
								atkRange = Get_Attack_Range(skillSlotBank);
								
								bUseSkill = Enable_Skill_Use(targetObj, atkRange);
								
								if( bUseSkill )
								{
									charObject.DEST_POS = charObject.transform.position;
									charObject.Start_Other_NormalAttack();
								}
							}
							break;
						}
					}
					else
					{
						aiStatusBank = (int)Define_Battle.AIStatus.Search_N_NormalAttack;
						return;
					}
				}
				else
				{
					aiStatusBank = (int)Define_Battle.AIStatus.Search_N_NormalAttack;
					return;
				}
			}
			else
			{
				SetCharAI( (int)Define_Battle.AIStatus.Search_N_NormalAttack );
			}
		}

		private void SKILL_ATTACK_PROCESS()
		{
			// While an attack or skill block is active this returns at once, so a new attack
			// starts only after the current sequence has ended.
			OBJECT_STATE processObjState = charObject.PROCESS.GetCurrentSequenceBlockType();
			
			bool bCheck = false;
			
			switch(processObjState)
			{
			case OBJECT_STATE.Battle:
			case OBJECT_STATE.SkillPre:
			case OBJECT_STATE.SkillBattle:
				bCheck = true;
				break;
			}
			
			if(bCheck) 
			{
				return;
			}

			GameObject targetObj = Get_Target_Object();

			if( targetObj != null)
			{
				// Checks the same object Get_Target_Object just returned or stored in TARGET.
				bool bTargetLive = Check_Target_Live();
				
				SKILL_SLOT skillSlotBank = GetNextSkillSlot();
				if(!Check_SkillSlot_CoolTime(skillSlotBank))
				{
					skillSlotBank = SKILL_SLOT.NORMAL_ATTACK;
				}
				
				float atkRange = Get_Attack_Range(skillSlotBank);
				bool bUseSkill = Enable_Skill_Use(targetObj, atkRange);
				
				if(bTargetLive) 
				{
					if( bUseSkill ) 
					{
						// The destination is pinned to the character's own position before
						// attacking.
						charObject.DEST_POS = charObject.transform.position;
						
						switch(skillSlotBank)
						{
						case SKILL_SLOT.NORMAL_ATTACK:
							charObject.Start_Other_NormalAttack();
							break;

						case SKILL_SLOT.SLOT_0:
						case SKILL_SLOT.SLOT_1:
						case SKILL_SLOT.SLOT_2:
						case SKILL_SLOT.SLOT_3:
						case SKILL_SLOT.SLOT_4:
						case SKILL_SLOT.SLOT_5:
							
							// The result of Start_Other_Skill is not checked here; if it fails,
							// the state remains Skill_Attack and the next tick selects again.
							charObject.Start_Other_Skill(skillSlotBank);
							break;
						}
					} 
					else 
					{
						// A live target out of reach or out of sight sends the character back to
						// searching, which will trace it.
						SetCharAI( (int)Define_Battle.AIStatus.Search_N_NormalAttack );
					}
				} 
				else
				{
					charObject.TARGET = null;
					// DEST_POS is zeroed first and replaced by the character's position only when
					// the nav agent is enabled; with the agent disabled it stays at Vector3.zero.
					charObject.DEST_POS = Vector3.zero;
					
					if(charObject.NAVIAGENT.enabled)
					{
						charObject.DEST_POS = charObject.transform.position;
					}
					
					SetCharAI( (int)Define_Battle.AIStatus.Search_N_NormalAttack );
				}
			}
			else
			{
				charObject.TARGET = null;
				charObject.DEST_POS = Vector3.zero;
				
				if(charObject.NAVIAGENT.enabled)
				{
					charObject.DEST_POS = charObject.transform.position;
				}
				
				SetCharAI( (int)Define_Battle.AIStatus.Search_N_NormalAttack );
			}
		}
		
		/// <summary>
		/// Uses the same three states as the inline check in SKILL_ATTACK_PROCESS; Trace_For_Search
		/// uses this to hold off while an attack plays.
		/// </summary>
		private bool IsProcess_BattleState()
		{
			bool bReturn = false;
			
			OBJECT_STATE processObjState = charObject.PROCESS.GetCurrentSequenceBlockType();
			
			switch(processObjState)
			{
			case OBJECT_STATE.Battle:
			case OBJECT_STATE.SkillPre:
			case OBJECT_STATE.SkillBattle:
				bReturn = true;
				break;
			}
			
			return bReturn;
		}

		/// <summary>
		/// Returns to search only when all three knockback animator flags are false; any one still
		/// set keeps the character waiting another tick.
		/// </summary>
		private void WAIT_RELEASE_KNOCKBACKSTATUS()
		{
			bool bCheck = true;
			
			if(charObject.ANI.anim.GetBool("Knockback"))
			{
				bCheck = false;
			}
			
			if(charObject.ANI.anim.GetBool("KnockbackBounce"))
			{
				bCheck = false;
			}
			
			if(charObject.ANI.anim.GetBool("KnockbackStand"))
			{
				bCheck = false;
			}
				
			if(bCheck) SetCharAI((int)Define_Battle.AIStatus.Search_N_NormalAttack);
		}
		#endregion
		
		private bool Check_PVP_Enable_Status(int Status)
		{
			switch(Status)
			{
			case (int)Define_Battle.AIStatus.PVP_Dead:
			case (int)Define_Battle.AIStatus.Pause:
			
				break;
				
			case (int)Define_Battle.AIStatus.Search_N_NormalAttack:
			case (int)Define_Battle.AIStatus.Trace_For_Search:
			case (int)Define_Battle.AIStatus.Skill_Attack:
				if(currentAIStatus == (int)Define_Battle.AIStatus.PVP_Dead)
				{
					return false;
				}
				
				if(currentAIStatus == (int)Define_Battle.AIStatus.Pause)
				{
					return false;
				}
				
				if(currentAIStatus == (int)Define_Battle.AIStatus.Wait_Release_KnocbackStatus)
				{
					return false;
				}

				if(currentAIStatus == (int)Define_Battle.AIStatus.Wait_Fainting_Release)
				{
					return false;
				}
				
				if(currentAIStatus == (int)Define_Battle.AIStatus.Wait_Fear_Release)
				{
					return false;
				}
				break;
					
			case (int)Define_Battle.AIStatus.Wait_Release_KnocbackStatus:
			case (int)Define_Battle.AIStatus.Wait_Fainting_Release:
			case (int)Define_Battle.AIStatus.Wait_Fear_Release:
			case (int)Define_Battle.AIStatus.Victory_Dance:
			case (int)Define_Battle.AIStatus.Stop:
			case (int)Define_Battle.AIStatus.Start_Wait:
				if(currentAIStatus == (int)Define_Battle.AIStatus.PVP_Dead)
				{
					return false;
				}
				
				if(currentAIStatus == (int)Define_Battle.AIStatus.Pause)
				{
					return false;
				}
	
				break;
			}
			
			return true;
		}
		
		private void SwitchCondition()
		{
			switch(prevAIStatus)
			{
			case (int)Define_Battle.AIStatus.PVP_Dead:
			case (int)Define_Battle.AIStatus.Pause:
		
				break;
				
			case (int)Define_Battle.AIStatus.Search_N_NormalAttack:
			case (int)Define_Battle.AIStatus.Trace_For_Search:
			case (int)Define_Battle.AIStatus.Skill_Attack:
				
				break;

			case (int)Define_Battle.AIStatus.Wait_Release_KnocbackStatus:
			case (int)Define_Battle.AIStatus.Wait_Fainting_Release:
			case (int)Define_Battle.AIStatus.Wait_Fear_Release:
			case (int)Define_Battle.AIStatus.Victory_Dance:
			case (int)Define_Battle.AIStatus.Stop:
			case (int)Define_Battle.AIStatus.Start_Wait:
				
				break;		
			}

			switch(currentAIStatus)
			{
			case (int)Define_Battle.AIStatus.PVP_Dead:
			
				break;
				
			case (int)Define_Battle.AIStatus.Pause:
				
				break;
				
			case (int)Define_Battle.AIStatus.Search_N_NormalAttack:

				break;

			case (int)Define_Battle.AIStatus.Trace_For_Search:
	
				break;

			case (int)Define_Battle.AIStatus.Skill_Attack:

				break;

			case (int)Define_Battle.AIStatus.Wait_Release_KnocbackStatus:
				
				break;

			case (int)Define_Battle.AIStatus.Wait_Fainting_Release:
			case (int)Define_Battle.AIStatus.Wait_Fear_Release:
			case (int)Define_Battle.AIStatus.Victory_Dance:
			case (int)Define_Battle.AIStatus.Stop:
			case (int)Define_Battle.AIStatus.Start_Wait:
	
				break;

			default:
				break;
			}
		}

		#region===========================[ AI Logic ]
		public void Search_AI_Target()
        {
		}
		
        public void StartAttack()
        {
		}

		/// <summary>
		/// Re-enables the nav agent if it was switched off, then returns to search; while dead,
		/// SetCharAI ignores the request but the agent is still re-enabled.
		/// </summary>
		public void EndAttack()
		{
			if(charObject.NAVIAGENT.enabled == false)
			{
				charObject.NAVIAGENT.enabled = true;
			}
			
			SetCharAI( (int)Define_Battle.AIStatus.Search_N_NormalAttack );
		}

		private void Check_GameComplete_Condition()
		{
			SetAIStopFlag(true);
		}

		/// <summary>
		/// currentAIStatus is written directly because SetCharAI refuses every change while
		/// PVP_Dead. The following SetCharAI call then succeeds, records Search_N_NormalAttack as
		/// the previous status and runs SwitchCondition.
		/// </summary>
		public void Release_Death()
		{
			prevAIStatus = 0;
			currentAIStatus = (int)Define_Battle.AIStatus.Search_N_NormalAttack;
			
			SetCharAI( (int)Define_Battle.AIStatus.Search_N_NormalAttack );
		}

		public void SetCombatAuto(bool bCheck)
		{
		}
		
		public void SetCombatAutoWithSkill(bool bCheck)
		{
		}
		#endregion
	}
}
