/*
 * Applies a stun from a caster to a target and reports the outcome as a BUFF_RETURN. It follows
 * the same steps as the sleep buff, with one difference in order: the start effect plays before
 * the battle-data checks, so it plays even when Init then fails. Immunity comes from the
 * stun-immune flag, two blocking buffs, or a passive rolled as a percentage. Only after the
 * effect-accuracy roll passes does OverlapTest choose between refreshing an existing Spell_1301
 * buff and stunning anew.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuffStun : GameActionBuffBase
	{
		GameObject _baseGameObject;
		BaseObject _baseObject;
		public override BUFF_RETURN Init (BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_baseGameObject = inputBaseObject.gameObject;
			_TargetObject = inputTarget;

			if (inputTarget.HP <= 0) {
				return BUFF_RETURN.Fail;
			}
			if (_TargetObject == null) {
				return BUFF_RETURN.Fail;
			}
			Play_StartFX ();

			ObjectBattle ObjectBattleMonster = _baseObject.BATTLE;
			if (ObjectBattleMonster == null) {
				return BUFF_RETURN.Fail;
			}

			ObjectBattle ObjectBattlePlayer = inputTarget.BATTLE;
			if (ObjectBattlePlayer == null) {
				return BUFF_RETURN.Fail;
			}
			ObjectBattleMonster.ReCalculate ();
			ObjectBattlePlayer.ReCalculate ();

			if (_TargetObject.StunImmune == STUN_IMMUNE.Immune) {
				return BUFF_RETURN.Immune;
			}
			if (_TargetObject.BATTLE.IsBuff (SPELL_TYPE_INDEX.Spell_4305)) {
				return BUFF_RETURN.Immune;
			}
			if (_TargetObject.BATTLE.IsBuff (SPELL_TYPE_INDEX.Spell_4309)) {
				return BUFF_RETURN.Immune;
			}

			GameActionBuffBase passiveEff = (GameActionBuffBase)_TargetObject.BATTLE.GetPassive (SPELL_TYPE_INDEX.Spell_11101);
			if (passiveEff != null) {
				// TestValue lies in 1 to 100, so Act_Value works as a percent chance: 100 or more
				// always gives immunity, and 0 or less never does.
				int TestValue = Random.Range (1, 100 + 1);
				if (passiveEff.Act_Value >= TestValue) {
					return BUFF_RETURN.Immune;
				}
			}
			if (!GetEffAcc (Rate, ObjectBattleMonster, ObjectBattlePlayer, weaponGroup)) {
				return BUFF_RETURN.Resist;
			}

			return OverlapTest (SPELL_TYPE_INDEX.Spell_1301,inputTarget,ObjectBattlePlayer);
		}

		public override BUFF_RETURN OverlapTest (SPELL_TYPE_INDEX inputSpellTypeINdex, BaseObject inputTarget, ObjectBattle objectBattleMonster)
		{
			GameActionBuffBase passivebuff = (GameActionBuffBase)objectBattleMonster.GetBuff (SPELL_TYPE_INDEX.Spell_1301);
			// When the target already carries this stun, the old buff keeps its key and only has
			// its duration reset to TotalTime. The restart is reported as Already.
			if (passivebuff!= null) {
				passivebuff.delayTime = TotalTime;
				inputTarget.StartStun(delayTime,true);
				_TargetObject.StartSpell (SPELL_INDEX, passivebuff.delayTime, passivebuff.buffKey);
				return BUFF_RETURN.Already;
			} else {
				Play_KeepFX ();
				inputTarget.StartStun(delayTime,false);
				return BUFF_RETURN.Success;
			}
		}

		void Awake()
		{

		}

		public override void Final()
		{

		}

		/// <summary>
		/// Ending the buff only stops the keep effect; Final is empty.
		/// </summary>
		public override void Excute (GameObject input)
		{
			EndKeepFX ();
		}
	}
}
