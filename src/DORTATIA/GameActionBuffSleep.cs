/*
 * Applies sleep from a caster to a target and reports the outcome as a BUFF_RETURN. Init rejects a
 * dead target or either side lacking battle data, recalculates both sides, then plays the start
 * effect. Next it checks the sleep-immune flag, two blocking buffs and a percentage passive, and
 * then the effect-accuracy roll. OverlapTest then either refreshes a Spell_1303 buff already on
 * the target or starts a new one. Both outcomes stun the target for delayTime.
 */
using UnityEngine;

namespace DORTATIA
{
public class GameActionBuffSleep : GameActionBuffBase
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
		ObjectBattle ObjectBattleMonster = _baseObject.BATTLE;
		if (ObjectBattleMonster == null) {
			return BUFF_RETURN.Fail;
		}
		ObjectBattle ObjectBattlePlayer = inputTarget.BATTLE;
		if (ObjectBattlePlayer == null) {
			return BUFF_RETURN.Fail;
		}
		// Both sides are recalculated before the immunity and accuracy checks, so those checks
		// read current stats.
		ObjectBattleMonster.ReCalculate ();
		ObjectBattlePlayer.ReCalculate ();

		Play_StartFX ();

		if (_TargetObject.SleepImmune == SLEEP_IMMUNE.Immune) {
			return BUFF_RETURN.Immune;
		}
		if (_TargetObject.BATTLE.IsBuff (SPELL_TYPE_INDEX.Spell_4305)) {
			return BUFF_RETURN.Immune;
		}
		if (_TargetObject.BATTLE.IsBuff (SPELL_TYPE_INDEX.Spell_4311)) {
			return BUFF_RETURN.Immune;
		}
		GameActionBuffBase passiveEff = (GameActionBuffBase)_TargetObject.BATTLE.GetPassive (SPELL_TYPE_INDEX.Spell_11103);
		if (passiveEff != null) {
			// With int bounds, Random.Range excludes the upper bound, so TestValue is 1 to 100.
			// With Act_Value 30, rolls 1 to 30 give immunity: a 30% chance.
			int TestValue = Random.Range (1, 100 + 1);
			if (passiveEff.Act_Value >= TestValue) {
				return BUFF_RETURN.Immune;
			}
		}
		if (!GetEffAcc (Rate, ObjectBattleMonster, ObjectBattlePlayer, weaponGroup)) {
			return BUFF_RETURN.Resist;
		}
		return OverlapTest (SPELL_TYPE_INDEX.Spell_1303,inputTarget,ObjectBattlePlayer);
	}

	public override BUFF_RETURN OverlapTest (SPELL_TYPE_INDEX inputSpellTypeINdex, BaseObject inputTarget, ObjectBattle objectBattleMonster)
	{
		GameActionBuffBase passivebuff = (GameActionBuffBase)objectBattleMonster.GetBuff (SPELL_TYPE_INDEX.Spell_1303);
		// An existing sleep is refreshed rather than stacked. Its timer is reset to TotalTime, the
		// spell restarts under that buff's own key, and the result is Already instead of Success.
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
	/// Excute only ends the keep effect, and Final does nothing, so nothing else is undone when the
	/// buff ends.
	/// </summary>
	public override void Excute (GameObject input)
	{
		EndKeepFX ();
	}
}
}
