/*
 * Applies spell entries from a monster caster, using its ObjectSkillMonster to supply candidates:
 * its friendly objects inside a circle or box, or its whole attackable set. Excute walks the spell
 * entries and fills _resultAttackAbleList for each. It then builds and initialises a buff action
 * per listed object in the same way as GameActionEffectTarget. Recipients are filtered by
 * component rather than by health: Player and Friendly apply types only act on objects carrying
 * MonsterObject, Enemy only on objects carrying CharacterObject.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DORTATIA
{
	public class GameActionEffectTargetMonster : IGameAction
	{
        public int uniqueKey;
        public string effectName;
        public RESOURCE_POSITION ResourcePosition;
        public RESOURCE_LOCK ResourceLock;
        public REACTION_TYPE ReAction;

        public List<GameActionSpell> GAME_ACTION_SPELL_LIST;

        private List<GameObject> _resultAttackAbleList;
		public GamehelperObject _gameHelperObject = null;
		
		public GameObject TARGET {get; set;}

		public Vector3 _tempTargetViewScale;

        void Awake()
		{
		}
		
		/// <summary>
		/// Candidates are the caster's friendly objects in a circle around
		/// _TargetTypeEffectPosionObject, which Excute defaults to the caster, sized by the entry's
		/// RadiusMax and RadiusAngle.
		/// </summary>
		private void GetCircleForObject(GameObject input, GameActionSpell GAME_ACTION_SPELL)
		{
			ObjectSkillMonster battleObject = input.GetComponent<ObjectSkillMonster>();
			if(battleObject == null)
			{
				return;
			}
            BaseObject baseObject = input.GetComponent<BaseObject>();
			if(baseObject == null)
			{
				return;
			}
			_resultAttackAbleList = battleObject.GetFriendlyObjectCircleForObject(_TargetTypeEffectPosionObject, GAME_ACTION_SPELL.RadiusMax, GAME_ACTION_SPELL.RadiusAngle);
			if(baseObject.TARGET != null)
			{
				battleObject.GetAttackableObjectCircle(baseObject.TARGET, GAME_ACTION_SPELL.RadiusMax, GAME_ACTION_SPELL.RadiusAngle);
			}
		}
		
		/// <summary>
		/// Same friendly circle as GetCircleForObject, with the caster appended so it can receive
		/// the spell too.
		/// </summary>
		private void GetCircleForObjectAll(GameObject input, GameActionSpell GAME_ACTION_SPELL)
		{
			ObjectSkillMonster battleObject = input.GetComponent<ObjectSkillMonster>();
			if(battleObject == null)
			{
				return;
			}
            BaseObject baseObject = input.GetComponent<BaseObject>();
			if(baseObject == null)
			{
				return;
			}
			_resultAttackAbleList = battleObject.GetFriendlyObjectCircleForObject(_TargetTypeEffectPosionObject, GAME_ACTION_SPELL.RadiusMax, GAME_ACTION_SPELL.RadiusAngle);
            if (input != null)
            {
                _resultAttackAbleList.Add(input);
            }
            if(baseObject.TARGET != null)
			{
				battleObject.GetAttackableObjectCircle(baseObject.TARGET, GAME_ACTION_SPELL.RadiusMax, GAME_ACTION_SPELL.RadiusAngle);
			}
		}
		
		/// <summary>
		/// Friendly circle plus the caster itself; Excute uses this for Player targeting outside
		/// the Circle and Square area types.
		/// </summary>
		private void GetCircleForObjectWithMe(GameObject input, GameActionSpell GAME_ACTION_SPELL)
		{
			ObjectSkillMonster battleObject = input.GetComponent<ObjectSkillMonster>();
			if(battleObject == null)
			{
				return;
			}
            BaseObject baseObject = input.GetComponent<BaseObject>();
			if(baseObject == null)
			{
				return;
			}
			_resultAttackAbleList = battleObject.GetFriendlyObjectCircleForObject(_TargetTypeEffectPosionObject, GAME_ACTION_SPELL.RadiusMax, GAME_ACTION_SPELL.RadiusAngle);

            if (input != null)
            {
                _resultAttackAbleList.Add(input);
            }
		}

		/// <summary>
		/// Friendly objects inside a box around _TargetTypeEffectPosionObject sized by BoxWidth and
		/// BoxHeight.
		/// </summary>
		private void GetRectForObject(GameObject input, GameActionSpell GAME_ACTION_SPELL)
		{
			ObjectSkillMonster battleObject = input.GetComponent<ObjectSkillMonster>();
			if(battleObject == null)
			{
				return;
			}
            BaseObject baseObject = input.GetComponent<BaseObject>();
			if(baseObject == null)
			{
				return;
			}
			_resultAttackAbleList = battleObject.GetFriendlyObjectRectForObject(_TargetTypeEffectPosionObject, GAME_ACTION_SPELL.BoxWidth, GAME_ACTION_SPELL.BoxHeight);
			if(baseObject.TARGET != null)
			{
				battleObject.GetAttackableObejctRect(baseObject.TARGET, GAME_ACTION_SPELL.BoxWidth, GAME_ACTION_SPELL.BoxHeight);
			}
		}

		/// <summary>
		/// Takes the caster's full attackable set; the entry's radius and box sizes play no part.
		/// </summary>
		private void GetAttackAbleTarget(GameObject input)
		{
			ObjectSkillMonster battleObject = input.GetComponent<ObjectSkillMonster>();
			if(battleObject == null)
			{
				return;
			}
			_resultAttackAbleList = battleObject.GetAttackAbleObject();
		}

		/// <summary>
		/// Locked effects get the node's transform and rotation; unlocked ones only the node's
		/// world position.
		/// </summary>
		void showEffect(GameObject tempTarget)
		{
			if(ResourceLock == RESOURCE_LOCK.Yes)
			{
				Transform trans = GameUtil.GetNodeTransform(tempTarget, ResourcePosition);
                GameObjectManager.inst.ShowLoadEffect_Lock(effectName, trans, trans.rotation);
            }
			else
			{
                Vector3 pos = GameUtil.GetNodePos(tempTarget, ResourcePosition);
                GameObjectManager.inst.ShowLoadEffect_UnLock(effectName, pos);
            }
		}

        /// <summary>
        /// Fills four shared display strings from fixed text-table rows while they are still empty,
        /// retrying on later calls if a row is missing.
        /// </summary>
        void SetBuffStrings()
        {
            if (GameBaseDefine.blkString.Length <= 0)
            {
                Txt_SpellInfoData TxtData = TableManager.inst.TXT_SPELL_INFO.GetTxtSpellInfoData(100);
                if (TxtData != null)
                {
                    GameBaseDefine.blkString = TxtData.Name;
                }
            }

            if (GameBaseDefine.accString.Length <= 0)
            {
                Txt_SpellInfoData TxtData = TableManager.inst.TXT_SPELL_INFO.GetTxtSpellInfoData(200);
                if (TxtData != null)
                {
                    GameBaseDefine.accString = TxtData.Name;
                }
            }

            if (GameBaseDefine.effaccString.Length <= 0)
            {
                Txt_SpellInfoData TxtData = TableManager.inst.TXT_SPELL_INFO.GetTxtSpellInfoData(300);
                if (TxtData != null)
                {
                    GameBaseDefine.effaccString = TxtData.Name;
                }
            }

            if (GameBaseDefine.ImmuneString.Length <= 0)
            {
                Txt_SpellInfoData TxtData = TableManager.inst.TXT_SPELL_INFO.GetTxtSpellInfoData(400);
                if (TxtData != null)
                {
                    GameBaseDefine.ImmuneString = TxtData.Name;
                }
            }
        }
		
		/// <summary>
		/// Unlike GameActionEffectTarget, nothing here checks TARGET, activity or HP before
		/// applying; it stops only on a missing input, BaseObject or spell list.
		/// </summary>
		public override void Excute(GameObject input)
		{
			if(input == null)
			{
				return;
			}
			// Stored on first use and kept afterwards, so later calls centre their areas on the
			// same object.
			if(_TargetTypeEffectPosionObject == null)
			{
				_TargetTypeEffectPosionObject = input;
			}

			BaseObject baseObject = input.GetComponent<BaseObject>();
			if(baseObject == null)
			{
				return;
			}
			
			if (GAME_ACTION_SPELL_LIST == null)
			{
				return;
			}
			
			foreach (GameActionSpell data in GAME_ACTION_SPELL_LIST)
			{
				// Circle with Player targeting uses the friendly circle, and every other Circle
				// target type uses the whole attackable set. Square uses the friendly box. Other
				// area types use the friendly circle plus caster for Player, the friendly circle
				// for Ground, and the attackable set otherwise.
				if (data.AreaType == TARGET_AREA_TYPE.Circle)
				{
					switch(data.TargetType)
					{	
						case TARGET_TYPE.Player:
							GetCircleForObject(input, data);
							break;
						case TARGET_TYPE.Target:
						case TARGET_TYPE.Ground:
						default:
							GetAttackAbleTarget(input);
							break;
					}
				}
				else if (data.AreaType == TARGET_AREA_TYPE.Square)
				{
					GetRectForObject(input, data);
				}
				else 
				{
					switch(data.TargetType)
					{	
						case TARGET_TYPE.Player:
							GetCircleForObjectWithMe(input, data);
							break;
						case TARGET_TYPE.Ground:
							GetCircleForObject(input, data);
							break;
						default:
							GetAttackAbleTarget(input);
							break;
					}
				}
				
				// Null entries are passed over; every other listed object goes through the spell
				// setup below.
				foreach (var value in _resultAttackAbleList)
				{
					if(value != null)
					{
						BaseObject tempBase = value.GetComponent<BaseObject>();
						// An object without a BaseObject returns from Excute, so the rest of this
						// list and all later spell entries are not processed.
						if(tempBase == null)
						{
							return;
						}
						SPELL_TYPE_INDEX type = SpellFactory.GetIntToSpellType(data.SpellIndex);
						
						// Max marks a spell index SpellFactory cannot map; nothing is built for
						// it.
						if (type != SPELL_TYPE_INDEX.Max)
						{
							SpellInfoData spellData = TableManager.inst.SPELL_INFO.GetSpellInfoData(data.SpellIndex);
							Txt_SpellInfoData txtData = TableManager.inst.TXT_SPELL_INFO.GetTxtSpellInfoData(data.SpellIndex);

							// A buff action is requested for each listed object and the entry's
							// fields are copied onto it before Init.
							GameActionBuffBase spellAction = SpellFactory.GetSpellAction(type);
							if(spellAction != null)
							{
                                spellAction.spellName = txtData.Name;
                                spellAction.ResourcePosition_StartFX = data.CreateResourcePosition;
								spellAction.StartFX = data.StartFX;
                                spellAction.ResourcePosition_KeepFX = data.KeepResourcePosition;
                                spellAction.KeepFX = data.KeepFX;
                                spellAction.ResourcePosition_EndFX = data.ApplyResourcePosition;
								spellAction.EndFX = data.EndFX;
								spellAction.SPELL_INDEX_TYPE = type;
								spellAction.SPELL_INDEX = data.SpellIndex;
								// Both timers start from the same duration converted with
								// MilliSecond2Float; tickTime is converted the same way.
								spellAction.TotalTime = spellAction.delayTime = MathHelper.MilliSecond2Float(data.duration);
                                spellAction._spellDamageType = data.SpellDamageType;
                                spellAction._spellCalculateType = data.SpellCalculateType;
                                // ReAction is copied for every apply type here, whereas
                                // GameActionEffectTarget copies it only for Enemy.
                                spellAction.ReAction = ReAction;
                                spellAction.weaponGroup = data.SpellWeaponGroup;

                                spellAction.Spell_Value = data.Spell_Value;
                                spellAction.Act_Value = data.Act_Value;
                                spellAction.Act_MainValue = data.Act_MainValue;
                                spellAction.SpellEffectType = data.SpellEffectType;
                                spellAction.SpellCategoryType = data.SpellCategoryType;
                                spellAction.SkillAttribute = data.SkillAttribute;
                                spellAction.Overlap_Count = data.Overlap_Count;
                                spellAction.tickTime = MathHelper.MilliSecond2Float(data.TickTime);
                                spellAction.Rate = data.Rate;
                                spellAction.buffKey = GameUtil.GetInstace.UniqueKey2(spellAction.spellName);
                                // Runs before the Immune branch, which shows
                                // GameBaseDefine.ImmuneString.
                                SetBuffStrings();
                                BUFF_RETURN canApply = BUFF_RETURN.Max;
                                

                                // A listed object that fails the component check for the apply
                                // type gets no action and no effect; any other apply type does
                                // nothing.
                                switch (data.ApplyType)
								{
									// Player initialises the action with the caster as both source
									// and receiver, yet queues it on the listed monster.
									case TARGET_APPLY_TYPE.Player:
                                        if (value.GetComponent<MonsterObject>() != null)
                                        {
                                            canApply = spellAction.Init(baseObject, baseObject);
                                            if (canApply == BUFF_RETURN.Success)
                                            {
                                                tempBase.AddImmediateGameAction(spellAction, true);
                                            }
                                            // The effect is shown whenever the component check
                                            // passes, whether or not Init succeeded.
                                            showEffect(value);
                                        }
									break;	
									// Friendly initialises against the listed object and queues on
									// it, but only when that object has a MonsterObject.
									case TARGET_APPLY_TYPE.Friendly:
										if(value.GetComponent<MonsterObject>() != null)
										{
											canApply = spellAction.Init(baseObject, tempBase);
											if(canApply == BUFF_RETURN.Success)
											{
                                                tempBase.AddImmediateGameAction(spellAction, true);
                                            }
                                            showEffect(value);
                                        }
										break;	
									// Enemy apply types reach only objects with a CharacterObject,
									// and an Immune result shows the immune text over that object.
									case TARGET_APPLY_TYPE.Enemy:
										if(value.GetComponent<CharacterObject>() != null)
										{
											canApply = spellAction.Init(baseObject, tempBase);
											if(canApply == BUFF_RETURN.Success)
											{
                                                tempBase.AddImmediateGameAction(spellAction, true);
                                            }
                                            else if (canApply == BUFF_RETURN.Immune)
                                            {
                                                tempBase.playSpellTextUI_Immune(spellAction.SPELL_INDEX, GameBaseDefine.ImmuneString);
                                            }
                                            showEffect(value);
                                        }
										break;											
                                }
                            }
						}
					}
                }
            }
		}
	}
}
