/*
 * Sets up a lobby character's weapon, physics, navigation, key, process, skill, animation and
 * skill-slot components on Awake, and passes target and slot queries on to the skill and slot
 * components. Movement and attacks go through the ObjectProcess queue: the type of the current
 * block decides whether a request is refused, whether the queue is cleared first, and what is
 * enqueued. State, speed and battle status are read from the process, the animator and the
 * Rigidbody rather than stored here.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace DORTATIA
{
	public class CharacterObjectLobby : BaseObject
	{
		/***********************************************************************************************/

		public CharacterObjectLobby() : base()
		{
		}


		/***********************************************************************************************/
		//초기화
		void	Awake()
		{
			// The weapon and Rigidbody are only looked up, so they are null if absent; the other
			// components are added, so each Awake attaches fresh ones.
			WEAPON		= gameObject.GetComponent<ObjectWeapon>();
			RIGID_BODY	= gameObject.GetComponent<Rigidbody>();
			NAVIAGENT	= gameObject.AddComponent<NavMeshAgent>();
			OBJECTKEY	= gameObject.AddComponent<ObjectKey>();
			
			InitActionProcess();
			
			SKILL		= gameObject.AddComponent<ObjectSkill>();
			ANI			= gameObject.AddComponent<ObjectAnimation>();
			SLOT		= gameObject.AddComponent<ObjectSkillSlot>();
		}

		void	Start()
		{			
		}

		public override void	InitActionProcess()
		{
			PROCESS = gameObject.AddComponent<ObjectProcess>();
		}

		public override void	AddAttackableTarget( GameObject mon )
		{
			SKILL.AddAttackableMonster( mon );
		}
		public override void	RemoveAttackableTarget( GameObject mon )
		{
			// The current target is dropped when it is the monster being removed, so TARGET does
			// not keep pointing at a monster just taken out of the skill list.
			if (TARGET == mon)
				TARGET = null;

			SKILL.RemoveAttackableMonster( mon );
		}
		public override void	RemovAllAttackableTarget()
		{
			SKILL.RemoveAllAttackableMonster();
		}
		public override List<GameObject>	GetAttackableTargets()
		{
			return SKILL.GetAttackalbeMonsters();
		}
		public override GameObject	GetNearestDistanceAttackerObject( GameObject basepos )
		{
			return SKILL.GetNearestDistanceAttackerObject( basepos );
		}
		public override OBJECT_STATE	GetState()
		{
			// Without a process component the state reads as none.
			if (PROCESS == null)
				return OBJECT_STATE.none;

			return PROCESS.GetCurrentSequenceBlockType();
		}
		public override float GetSpeed()
		{
			return ANI.GetAnimFloat( ANIMATION.Speed ); 
		}
		public override float GetSpeedForRigdbody()
		{
			return RIGID_BODY.velocity.magnitude;
		}
		public override bool	IsBattle()
		{
			return ANI.GetAnimBool( ANIMATION.Attack );
		}
		public override bool	IsSkillBattle()
		{
			return false;
		}
		public override int GetSkillforSkillSlot( SKILL_SLOT slotindex )
		{
			return SLOT.GetSkillIndex( slotindex );
		}
		public override WEAPON_TYPE	GetSkillClassforSkillSlot(SKILL_SLOT slotindex)
		{
			return SLOT.GetSkillWeapon( slotindex );
		}
		public override bool	StartMove( Vector3 pos, bool bNormalAttackCancel, bool bTowardBattleField )
		{
			// A move is refused during a skill block and also during a Normal block; since the
			// move block is typed Normal, a second move is refused while one is still queued. A
			// current Battle block is cleared so the move replaces the attack.
			if( PROCESS == null )
				return false;

			if( PROCESS.GetCurrentSequenceBlockType() == OBJECT_STATE.SkillBattle )
				return false;

			if( PROCESS.GetCurrentSequenceBlockType() == OBJECT_STATE.Normal )
				return false;

			if( PROCESS.GetCurrentSequenceBlockType() == OBJECT_STATE.Battle )
			{
				PROCESS.ClearSequenceGameAction();
			}

			ProcessBlock pblock = ScriptableObject.CreateInstance<ProcessBlock>();
			
			pblock.Type = OBJECT_STATE.Normal;

			GameActionMove paction = ScriptableObject.CreateInstance<GameActionMove>();
			paction.Init( this );
			pblock.AddGameAction( paction );

			PROCESS.AddSequenceGameAction( pblock );

			return true;
		}
		public override void	StartNormalAttack()
		{
			if( PROCESS == null )
				return;

			if( PROCESS.GetCurrentSequenceBlockType() == OBJECT_STATE.Battle ||
			    PROCESS.GetCurrentSequenceBlockType() == OBJECT_STATE.SkillBattle ||
			    PROCESS.GetCurrentSequenceBlockType() == OBJECT_STATE.ReAction )
			{
				return;
			}

			SKILL.StartNormalSkill();
		}
		public override bool	StartSkill( SKILL_SLOT skillSlot )
		{			
			if( PROCESS == null )
				return false;

			// While a skill block is current the request is ignored but still returns true;
			// otherwise the queue is cleared before the slot is set, cancelling any move or
			// attack.
			if( PROCESS.GetCurrentSequenceBlockType() != OBJECT_STATE.SkillBattle )
			{
				PROCESS.ClearSequenceGameAction();

				SKILL.CURRENT_SKILL_SLOT = skillSlot;
				SKILL.StartSkill();
            }

			return true;
		}
	}

}
