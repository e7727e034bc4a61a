/*
 * Base class for timed game actions and buffs. Run counts delayTime down by each delta. Once it
 * reaches zero or below, Run calls Excute and returns false; while it returns true the action is
 * still waiting. delayTime is another name for leftTime, so setting either resets the timer. The
 * other virtual members are defaults: Init(BaseObject) succeeds, the buff Init and ReInit fail,
 * OverlapTest returns Max, and Play_EndFX destroys the action. Unity's OnDestroy calls Final.
 */
using UnityEngine;
using System.Collections;

namespace DORTATIA
{

	public abstract class IGameAction : ActionBase
	{
		public SPELL_TYPE_INDEX INDEX { get; set; }

		/// <summary>
		/// 메시지 저장한다.
		/// </summary>
		public GAME_ACTION_TYPE type { get; set; }
		
		public float TotalTime = 0;
		public float leftTime = 0;

		public float delayTime
		{ get { return leftTime; } set { leftTime = value; } }
		
		public int targetKey = 0;
		public int buffKey = 0;
		public int Resource_GroupID = -1;
		public GameObject _TargetTypeEffectPosionObject = null;
		public BaseObject _baseObject = null;
		
		public bool RECIEVE_DESTORY_MSG { get; set; }

		
		protected IGameAction()
		{}
				
		
		public virtual bool Init(BaseObject inputBaseObject) 
		{
			return true;
		}
		public virtual BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget) 
		{
			return BUFF_RETURN.Fail;
		}
		
		public virtual BUFF_RETURN ReInit(BaseObject inputBaseObject, BaseObject inputTarget) 
		{
			return BUFF_RETURN.Fail;
		}		
		public virtual void FinalSteal() {}
		public virtual void Final() {}
		
		private void OnDestroy()
		{
			Final();
		}
		
		public virtual bool Run(GameObject inputObject, float deltaTime) 
		{			
			// For example, delayTime 0.5 with deltaTime 0.2 returns true twice; on the third call
			// it reaches -0.1, runs Excute and returns false.
			delayTime -= deltaTime;
			
			if (delayTime <= 0)
			{
				Excute(inputObject);
				return false;
			}
			
			return true;
		}
		
		
		public virtual void Excute(GameObject input) 
		{
			
		}
		
		public virtual void KeepExcute(GameObject input) 
		{
			
		}		
		
		public virtual void EndKeepFX()
		{}
		
		
		public virtual void EndEffect(GameObjectEffectPoolData inputFX)
		{}
		
		public virtual BUFF_RETURN OverlapTest(SPELL_TYPE_INDEX inputSpellTypeINdex, BaseObject inputTarget, ObjectBattle objectBattleMonster)
		{ return BUFF_RETURN.Max; }
		
		
		public virtual System.Collections.IEnumerator Play_StartFX()
		{
			yield return null;
		}
		
		public virtual System.Collections.IEnumerator Play_KeepFX()
		{
			yield return null;
		}
		
		public virtual System.Collections.IEnumerator Play_EndFX()
		{
			Object.Destroy(this);
			yield return null;
		}
		
		public virtual System.Collections.IEnumerator ExcuteEffect (UnityEngine.GameObject input)
		{
			yield return null;
		}
		
		public virtual System.Collections.IEnumerator ExcuteEffectPreLoad (UnityEngine.GameObject input)
		{
			yield return null;
		}
		
		public virtual void Update_SpellFX()
		{}
	}	
	
	
	
	
	
	public class GameActionBuff : IGameAction
	{
		public GameActionBuff()
		{}
	}



}
