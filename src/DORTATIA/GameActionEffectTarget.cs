/*
 * Applies a list of spell entries from a caster to the living objects found in each entry's area,
 * showing hit effects and recording damage for play tracing. Excute resolves TARGET from the
 * caster, then for each entry one of the Get* helpers fills _resultAttackAbleList. The inner loop
 * builds a buff action per recipient from the entry's table values, initialises it according to
 * the entry's apply type and queues it. TARGET and _TargetTypeEffectPosionObject persist between
 * Excute calls, so later calls reuse them unless replaced.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DORTATIA
{
    public class GameActionEffectTarget : IGameAction
    {
        public int uniqueKey;
        public string effectName;
        public RESOURCE_POSITION ResourcePosition;
        public RESOURCE_LOCK ResourceLock;
        public REACTION_TYPE ReAction;

		public SKILL_SLOT slot;
        public List<GameActionSpell> GAME_ACTION_SPELL_LIST;

        /// <summary>
        /// Recipients for the spell entry being processed: each area helper overwrites it and
        /// Excute's inner loop reads it right after. A helper that returns early leaves the
        /// previous entry's list in place.
        /// </summary>
        private List<GameObject> _resultAttackAbleList;
        public GamehelperObject _gameHelperObject = null;

        /// <summary>
        /// Remembered across Excute calls; Excute fills it from the caster's TARGET only when it is
        /// empty or inactive, and GetAttackCircleForTarget may swap a dead one for a live one.
        /// </summary>
        public GameObject TARGET { get; set; }

        public Vector3 _tempTargetViewScale;

        void Awake()
        {
        }

        /// <summary>
        /// Circle centred on _TargetTypeEffectPosionObject, which Excute defaults to the caster,
        /// using the entry's RadiusMax and RadiusAngle.
        /// </summary>
        private void GetAttackCircleForObject(GameObject input, GameActionSpell GAME_ACTION_SPELL)
        {
            ObjectSkill battleObject = input.GetComponent<ObjectSkill>();
			if(battleObject == null)
			{
				return;
			}
            _resultAttackAbleList = battleObject.GetAttackAbleObjectCircleForObject(_TargetTypeEffectPosionObject, GAME_ACTION_SPELL.RadiusMax, GAME_ACTION_SPELL.RadiusAngle);
        }

        /// <summary>
        /// Same as the circle query but also passes the entry's GroundDistance.
        /// </summary>
        private void GetAttackGroundForObject(GameObject input, GameActionSpell GAME_ACTION_SPELL)
        {
            ObjectSkill battleObject = input.GetComponent<ObjectSkill>();
			if(battleObject == null)
			{
				return;
			}
            _resultAttackAbleList = battleObject.GetAttackAbleObjectGroundForObject(_TargetTypeEffectPosionObject, GAME_ACTION_SPELL.GroundDistance, GAME_ACTION_SPELL.RadiusMax, GAME_ACTION_SPELL.RadiusAngle);
        }

        /// <summary>
        /// Before querying around TARGET, a dead TARGET (HP at or below zero) is swapped for the
        /// caster's own TARGET if that one still has HP. When the caster has no target, it is
        /// swapped for the nearest attacker found by the caster. If neither gives a live object,
        /// the dead TARGET stays and the circle is still centred on it.
        /// </summary>
        private void GetAttackCircleForTarget(GameObject input, GameActionSpell GAME_ACTION_SPELL)
        {
            ObjectSkill battleObject = input.GetComponent<ObjectSkill>();
			if(battleObject == null)
			{
				return;
			}
			if (TARGET != null)
			{
				BaseObject targetObj = TARGET.GetComponent<BaseObject>();
				if(targetObj != null)
				{
					if(targetObj.HP <= 0)
					{
						BaseObject baseObj = input.GetComponent<BaseObject>();
						if(baseObj != null)
						{
							if(baseObj.TARGET != null)
							{
								if(baseObj.TARGET.GetComponent<BaseObject>().HP > 0)
								{
									TARGET = baseObj.TARGET;
								}
							}
							else
							{
								GameObject target = baseObj.GetNearestDistanceAttackerObject(input);
								if(target != null)
								{
									TARGET = target;
								}
							}
						}
					}
				}
			}
            _resultAttackAbleList = battleObject.GetAttackAbleObjectCircleForTarget(TARGET, GAME_ACTION_SPELL.RadiusMax, GAME_ACTION_SPELL.RadiusAngle);
        }

        /// <summary>
        /// Box around _TargetTypeEffectPosionObject sized by the entry's BoxWidth and BoxHeight.
        /// </summary>
        private void GetAttackSquareForObject(GameObject input, GameActionSpell GAME_ACTION_SPELL)
        {
            ObjectSkill battleObject = input.GetComponent<ObjectSkill>();
			if(battleObject == null)
			{
				return;
			}
            _resultAttackAbleList = battleObject.GetAttackableObejctRect(_TargetTypeEffectPosionObject, GAME_ACTION_SPELL.BoxWidth, GAME_ACTION_SPELL.BoxHeight);
        }

        /// <summary>
        /// Locked effects are given the node's transform and rotation; unlocked ones only the
        /// node's world position.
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
        /// Fills four shared display strings from fixed text-table rows the first time they are
        /// found empty. A missing row leaves its string empty, so the lookup is tried again on the
        /// next call.
        /// </summary>
        void SetBuffStrings()
        {
            if(GameBaseDefine.blkString.Length <= 0)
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

        public override void Excute(GameObject input)
        {
			if(input == null)
			{
				return;
			}

			// Set once from the caster and kept for later calls, so area queries centre on
			// whatever object was stored first.
			if(_TargetTypeEffectPosionObject == null)
			{
				_TargetTypeEffectPosionObject = input;
			}
            ObjectSkill battleObject = input.GetComponent<ObjectSkill>();
            BaseObject baseObject = input.GetComponent<BaseObject>();
			if(battleObject == null)
			{
				return;
			}
			if(baseObject == null)
			{
				return;
			}
			if (GAME_ACTION_SPELL_LIST == null)
			{
				return;
			}
			// TARGET comes from the caster only when nothing is stored; with no target at all the
			// whole action is skipped.
			if(TARGET == null)
			{
				TARGET = baseObject.TARGET;
			}
			if(TARGET == null)
			{
				return;
			}
			// A stored target that has been deactivated is replaced by the caster's current
			// target, which may itself be null.
			if(TARGET.activeSelf == false)
			{
				TARGET = baseObject.TARGET;
			}
			
            foreach (GameActionSpell data in GAME_ACTION_SPELL_LIST)
            {
                // Circle with Player targeting centres on the effect position object, and Circle
                // with Ground adds a ground distance. Any other Circle centres on TARGET. Square
                // uses a box, and any other area type takes the caster's whole attackable set,
                // narrowed by TARGET when one is set.
                if (data.AreaType == TARGET_AREA_TYPE.Circle)
                {
					switch(data.TargetType)
					{	
						case TARGET_TYPE.Player:
                            GetAttackCircleForObject(input, data);
							break;
						case TARGET_TYPE.Ground:
                            GetAttackGroundForObject(input, data);
							break;
						default:
                            GetAttackCircleForTarget(input, data);
							break;
					}
                }
                else if (data.AreaType == TARGET_AREA_TYPE.Square)
                {
                    GetAttackSquareForObject(input, data);
                }
                else 
				{
					if(TARGET == null)
					{
						_resultAttackAbleList = battleObject.GetAttackAbleObject();
					}
					else
					{
						_resultAttackAbleList = battleObject.GetAttackAbleObject(TARGET);
					}
				}

                // Null entries, objects inactive in the hierarchy and objects without a BaseObject
                // are passed over before any spell work.
                foreach (var value in _resultAttackAbleList)
                {
                    GameObject tempTarget = value;
                    if (tempTarget != null)
                    {
                        if (value.activeInHierarchy == false)
                        {
                            tempTarget = null;
                            continue;
                        }
                        BaseObject tempBase = tempTarget.GetComponent<BaseObject>();
                        if (tempBase == null)
                        {
                            continue;
                        }
                        // A dead hit target is skipped, so the spell never lands on a corpse.
                        if (tempBase.HP <= 0)
                        {
                            continue;
                        }
                        // SPELL_TYPE_INDEX.Max marks a spell index the factory cannot map; such
                        // entries produce nothing for any recipient.
                        SPELL_TYPE_INDEX type = SpellFactory.GetIntToSpellType(data.SpellIndex);

                        if (type != SPELL_TYPE_INDEX.Max)
                        {
                            SpellInfoData spellData = TableManager.inst.SPELL_INFO.GetSpellInfoData(data.SpellIndex);
                            Txt_SpellInfoData txtData = TableManager.inst.TXT_SPELL_INFO.GetTxtSpellInfoData(data.SpellIndex);

                            // A buff action is requested from SpellFactory for every recipient,
                            // and the entry's fields are copied onto it before Init.
                            GameActionBuffBase spellAction = SpellFactory.GetSpellAction(type);
                            if (spellAction != null)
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
								// MilliSecond2Float; tickTime goes through the same conversion.
								spellAction.TotalTime = spellAction.delayTime = MathHelper.MilliSecond2Float(data.duration);
                                spellAction._spellDamageType = data.SpellDamageType;
                                spellAction._spellCalculateType = data.SpellCalculateType;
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
								spellAction.slot = slot;
                                spellAction.buffKey = GameUtil.GetInstace.UniqueKey2(spellAction.spellName);
                                // Runs before the Immune branch below, which shows
                                // GameBaseDefine.ImmuneString.
                                SetBuffStrings();
                                BUFF_RETURN canApply = BUFF_RETURN.Max;                                

                                // The apply type decides who receives the action. Player
                                // initialises and queues it on the caster itself, once per listed
                                // recipient, while Friendly and Enemy use the recipient. Enemy
                                // also copies ReAction first and shows the immune text when Init
                                // reports Immune. Any other apply type leaves canApply at Max and
                                // queues nothing.
                                switch (data.ApplyType)
                                {
                                    case TARGET_APPLY_TYPE.Player:
                                        canApply = spellAction.Init(baseObject, baseObject);
                                        if (canApply == BUFF_RETURN.Success)
                                        {
                                            baseObject.AddImmediateGameAction(spellAction, true);
                                        }
                                        // For Player and Friendly, the hit effect appears only for
                                        // DD, DOT or DDT spells whose AttackValue, read after
                                        // Init, is above zero; Enemy shows it every time.
                                        if ((Is_Damage_Spell(spellAction.SpellCategoryType) == true) && (spellAction.AttackValue > 0.0f))
                                        {
                                            showEffect(tempTarget);
                                        }
                                        break;
                                    case TARGET_APPLY_TYPE.Friendly:
                                        canApply = spellAction.Init(baseObject, tempBase);
                                        if (canApply == BUFF_RETURN.Success)
                                        {
                                            tempBase.AddImmediateGameAction(spellAction, true);
                                        }
                                        if ((Is_Damage_Spell(spellAction.SpellCategoryType) == true) && (spellAction.AttackValue > 0.0f))
                                        {
                                            showEffect(tempTarget);
                                        }
                                        break;
                                    case TARGET_APPLY_TYPE.Enemy:
                                        spellAction.ReAction = ReAction;
                                        canApply = spellAction.Init(baseObject, tempBase);
                                        if (canApply == BUFF_RETURN.Success)
                                        {
                                            tempBase.AddImmediateGameAction(spellAction, true);
                                        }
                                        else if (canApply == BUFF_RETURN.Immune)
                                        {
                                            tempBase.playSpellTextUI_Immune(spellAction.SPELL_INDEX, GameBaseDefine.ImmuneString);
                                        }
                                        showEffect(tempTarget);
                                        break;
                                }
                                // The trace record uses the same damage test as the effects, so it
                                // is written for any apply type once AttackValue is positive.
                                if ((Is_Damage_Spell(spellAction.SpellCategoryType) == true) && (spellAction.AttackValue > 0.0f))
                                {
                                    PlayTraceInfo info = new PlayTraceInfo();

                                    OBJECT_KIND Atk_Kind = baseObject.OBJECTKIND;
                                    OBJECT_KIND Tgt_Kind = tempBase.OBJECTKIND;

                                    bool isMonster = false;
                                    // isMonster follows the kind range alone; U_Index is filled
                                    // only when a MonsterObject with monster info is attached.
                                    if (Is_Monster(Tgt_Kind) == true)
                                    {
                                        MonsterObject Monster = tempTarget.GetComponent<MonsterObject>();
                                        if (Monster != null && Monster.MONSTER_INFO != null)
                                        {
                                            info.U_Index = Monster.MONSTER_INFO.Monster_Index;
                                        }
                                        isMonster = true;
                                    }                                    

                                    info.Atk_Key = baseObject.OBJECTKEY.KEY;
                                    info.Tgt_Key = tempBase.OBJECTKEY.KEY;
                                    // The cast truncates toward zero, so an AttackValue of 12.9 is
                                    // recorded as 12.
                                    info.Atk_Value = (int)spellAction.AttackValue;
                                    // Read after the action was queued, so this is whatever HP
                                    // aspBase reports at that point.
                                    info.Tgt_HP = tempBase.aspBase.HP;

                                    info.Kind = GamePlayTraceManager.inst.Get_GamePlayKind_ByHitDamage(Atk_Kind, isMonster);

                                    GamePlayTraceManager.inst.Make_PlayTraceInfo(info);
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// True only for the DD, DOT and DDT categories; every other category counts as
        /// non-damaging here.
        /// </summary>
        bool Is_Damage_Spell(SPELL_CATEGORY_TYPE Category)
        {
            if ((Category == SPELL_CATEGORY_TYPE.DD) || (Category == SPELL_CATEGORY_TYPE.DOT) || (Category == SPELL_CATEGORY_TYPE.DDT))
                return true;
            return false;
        }

        /// <summary>
        /// Relies on the enum order: every kind from MON_BOSS through ELITE inclusive counts as a
        /// monster.
        /// </summary>
        bool Is_Monster(OBJECT_KIND Kind)
        {
            if ((Kind >= OBJECT_KIND.MON_BOSS) && (Kind <= OBJECT_KIND.ELITE))
            {
                return true;
            }
            return false;
        }
    }
}
