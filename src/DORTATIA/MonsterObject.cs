/*
 * Runs one monster in battle. Awake adds and wires the components it needs: navigation agent,
 * action process, AI, skills, animation and battle stats. Start picks shaders to match the
 * graphics quality. Each frame, Update checks for a fall off the map, moves back a monster left
 * too far above or below the battle field, keeps the HP bar over the monster, caps rigidbody speed
 * and counts down spell icons. Damage and heal calls change HP, the HP bar and floating popups,
 * and a fatal hit grants experience and gold, logs play traces and runs SetDeath, which queues a
 * replacement spawn and the burn-out and deactivation. Moves, skills and stuns are queued as game
 * actions on PROCESS, and are refused or kept depending on the OBJECT_STATE of the block running
 * there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Packet.DataType;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

namespace DORTATIA
{
    public class MonsterObject : BaseObject
    {
        /// <summary>
        /// Size of the UI root's RectTransform, used to scale viewport coordinates into UI units;
        /// Awake sets it and Show_HP_Bar reads it again every frame.
        /// </summary>
        private Rect rectUIRoot;

        /// <summary>
        /// The `new` modifier hides an inherited member named Monster, so code reaching this object
        /// through a BaseObject reference sees the base member, not this instance.
        /// Monster.Init(this) in Awake fills it with the UI references, materials and flags that
        /// the rest of the class reads.
        /// </summary>
        public new MonsterStatusInfo Monster = new MonsterStatusInfo();

        private Vector3 _targetPos;
        private Vector3 _myPos;
        public GameActionSound reactionSound;
        /// <summary>
        /// Inertia tensor written back onto the rigidbody whenever SetColisionON_OFF turns
        /// collision off.
        /// </summary>
        public Vector3 inertiaBackup = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Hashed once so OnCollisionStay can compare the animator's current base state against the
        /// knockback loop with an integer test.
        /// </summary>
        private int knockback_KBLoop_AniHash = Animator.StringToHash("Knockback.KBLoop");
        /// <summary>
        /// Replaced in Awake by a tween that moves brightness from 0.8 to 0 over 0.3 s linearly;
        /// playDamageBlinkEffect reuses the same table on every hit.
        /// </summary>
        public Hashtable itweenHash_DamageBlink = new Hashtable();

        /// <summary>
        /// Shaders for high, middle and low graphics quality, resolved by InitShaderOptions from
        /// either the boss or the normal family.
        /// </summary>
        private Shader _shaerOptionHigh;
        private Shader _shaerOptionMiddle;
        private Shader _shaerOptionLow;

        /// <summary>
        /// Chooses the boss or normal shader family and the animation layer weight. Both are read
        /// in Start, so a value assigned after Awake but before Start still takes effect.
        /// </summary>
        public MONSTER_SHADER_TYPE shaderType
        {
            get;
            set;
        }

        /// <summary>
        /// Components are added before Monster.Init, MONSTER_SKILL.Init and InitMonsterNavMeshAgent
        /// run, so those steps find them in place. InitMonsterNavMeshAgent returns without doing
        /// anything if NAVIAGENT is missing, so it must follow the AddComponent call.
        /// </summary>
        void Awake()
        {
            RIGID_BODY = GetComponent<Rigidbody>();
            // The agent is added at runtime with default settings; InitMonsterNavMeshAgent then
            // sets its radius, speed and avoidance.
            NAVIAGENT = gameObject.AddComponent<NavMeshAgent>();
            OBJECTKEY = gameObject.AddComponent<ObjectKey>();
            AI = gameObject.AddComponent<ObjectAI>();
            // Adds the ObjectProcess held in PROCESS; movement, skills, stuns and death all queue
            // or clear game actions on it.
            InitActionProcess();
            MONSTER_SKILL_SLOT = gameObject.AddComponent<ObjectSkillSlotMonster>();
            MONSTER_SKILL = gameObject.AddComponent<ObjectSkillMonster>();
            MONSTER_ANI = gameObject.AddComponent<ObjectAnimationMonster>();

            BATTLE = gameObject.AddComponent<ObjectBattle>();


            _targetPos = new Vector3();
            _myPos = new Vector3();

            // Must run before the read of Monster.gUIRoot below and before
            // InitMonsterNavMeshAgent, which shows the HP bar and positions the battle info root.
            Monster.Init(this);
            MONSTER_SKILL.Init();
            // Besides configuring the agent, this enables the HP bar, the battle info root, the
            // agent itself and rigidbody collision.
            InitMonsterNavMeshAgent();

            rectUIRoot = Monster.gUIRoot.GetComponent<RectTransform>().rect;


            // The onupdate entry names damageBlinkEffect, which iTween calls on this gameObject
            // with each tweened value from 0.8 down to 0.
            itweenHash_DamageBlink = iTween.Hash(
                "from", 0.8f,
                "to", 0f,
                "onupdatetarget", this.gameObject,
                "onupdate", "damageBlinkEffect",
                "easetype", iTween.EaseType.linear,
                "time", 0.3f,
                "oncompletetarget", this.gameObject);

        }

        // Use this for initialization
        void Start()
        {
            // Shaders and layer weights are set here rather than in Awake, so they follow the
            // shaderType in place when Start runs. ClearSpell then resets every spell icon slot so
            // a new monster starts with none shown.
            InitShaderOptions();
            InitLayerBlendValue();
            BATTLE.ReCalculate();
            ClearSpell();
        }

        void InitLayerBlendValue()
        {
            // Animator layer 1 blends at half weight for bosses and at full weight for every other
            // shader type.
            if (shaderType == MONSTER_SHADER_TYPE.Boss)
                MONSTER_ANI.anim.SetLayerWeight(1, 0.5f);
            else
                MONSTER_ANI.anim.SetLayerWeight(1, 1);
        }

        /// <summary>
        /// Picks the boss or normal shader family, then applies the one matching the current
        /// graphics quality to every mesh and skinned mesh renderer under this object. If any of
        /// the three Shader.Find calls returns null, nothing is changed and the materials keep
        /// their current shaders.
        /// </summary>
        public override void InitShaderOptions()
        {
            if (shaderType == MONSTER_SHADER_TYPE.Boss)
            {
                _shaerOptionHigh = Shader.Find("WeaponMaster/MonsterBoss");
                _shaerOptionMiddle = Shader.Find("WeaponMaster/MonsterBoss_FallBack01");
                _shaerOptionLow = Shader.Find("WeaponMaster/MonsterBoss_FallBack02");
            }
            else
            {
                _shaerOptionHigh = Shader.Find("WeaponMaster/Monster");
                _shaerOptionMiddle = Shader.Find("WeaponMaster/Monster_FallBack01");
                _shaerOptionLow = Shader.Find("WeaponMaster/Monster_FallBack02");
            }



            if (_shaerOptionHigh == null)
                return;

            if (_shaerOptionMiddle == null)
                return;

            if (_shaerOptionLow == null)
                return;

            // Quality is read once; a later change in GameOptions reaches this monster only if
            // InitShaderOptions runs again.
            GAME_OPTION_GRAPHIC_QUALITY CurrentGraphicOption = MonoSingleton<GameOptions>.inst.GRAHPIC_QUALITY;

            _initShaderOptionsSkinnedMesh(CurrentGraphicOption);
            _initShaderOptionsMesh(CurrentGraphicOption);
        }


        void _initShaderOptionsSkinnedMesh(GAME_OPTION_GRAPHIC_QUALITY inputQuality)
        {
            // The overload without arguments returns only active children, so renderers on
            // inactive children keep their shaders.
            SkinnedMeshRenderer[] AllRenderers = (GetComponentsInChildren<SkinnedMeshRenderer>() as SkinnedMeshRenderer[]);
            if (AllRenderers.Length <= 0)
                return;

            for (int i = 0; i < AllRenderers.Length; ++i)
            {
                switch (inputQuality)
                {
                    case GAME_OPTION_GRAPHIC_QUALITY.HIGH:
                        // Renderer.material gives this renderer its own material instance, so the
                        // shader change does not touch the shared material asset.
                        AllRenderers[i].material.shader = _shaerOptionHigh;
                        break;
                    case GAME_OPTION_GRAPHIC_QUALITY.MIDDLE:
                        AllRenderers[i].material.shader = _shaerOptionMiddle;
                        break;
                    case GAME_OPTION_GRAPHIC_QUALITY.LOW:
                        AllRenderers[i].material.shader = _shaerOptionLow;
                        break;
                    // Any quality value other than the three listed falls back to the high shader.
                    default:
                        AllRenderers[i].material.shader = _shaerOptionHigh;
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the same quality-to-shader mapping as the skinned version, to plain
        /// MeshRenderers.
        /// </summary>
        void _initShaderOptionsMesh(GAME_OPTION_GRAPHIC_QUALITY inputQuality)
        {
            MeshRenderer[] AllRenderers = (GetComponentsInChildren<MeshRenderer>() as MeshRenderer[]);
            if (AllRenderers.Length <= 0)
                return;

            for (int i = 0; i < AllRenderers.Length; ++i)
            {
                switch (inputQuality)
                {
                    case GAME_OPTION_GRAPHIC_QUALITY.HIGH:
                        AllRenderers[i].material.shader = _shaerOptionHigh;
                        break;
                    case GAME_OPTION_GRAPHIC_QUALITY.MIDDLE:
                        AllRenderers[i].material.shader = _shaerOptionMiddle;
                        break;
                    case GAME_OPTION_GRAPHIC_QUALITY.LOW:
                        AllRenderers[i].material.shader = _shaerOptionLow;
                        break;
                    default:
                        AllRenderers[i].material.shader = _shaerOptionHigh;
                        break;
                }
            }
        }

        /// <summary>
        /// Seconds between the height checks in Check_AirWalk_Status.
        /// </summary>
        private float CHECK_INTERVALTIME = 3.0f;
        /// <summary>
        /// Vertical distance from the battle field center, above or below, beyond which the monster
        /// counts as stranded.
        /// </summary>
        private float AIRWALK_HEIGHT = 2.0f;

        // Update is called once per frame
        void Update()
        {
            // Per-frame order: fall-out check, stranded check, HP bar placement, speed cap, then
            // spell icon countdown.
            CheckDropDeath();
            Check_AirWalk_Status();
            Show_HP_Bar();
            VelocityLock();
            Show_SpellUI();
        }

        private bool bForceMove_For_Falling = false;
        /// <summary>
        /// Set while an AirWalk_Time_Process is pending, so a second one is not started; the
        /// coroutine clears it.
        /// </summary>
        private bool bAirWalk_Status_Found = false;
        /// <summary>
        /// Time of the last height check; 0 means no check has started yet.
        /// </summary>
        private float fAirWalkTime = 0f;
        /// <summary>
        /// At most every 3 s, compares the monster's height to the current battle field center and
        /// starts a 4 s confirmation when it is more than 2 units off. For example, with the center
        /// at y = 0 and the monster at y = 2.5, the distance 2.5 exceeds 2, so the flag is set and
        /// the coroutine starts. Until the coroutine clears the flag, this method returns at once.
        /// </summary>
        void Check_AirWalk_Status()
        {
            if (bAirWalk_Status_Found == true)
                return;

            // The first call seeds the timer, so the first real check comes about 3 s later.
            if (fAirWalkTime <= 0f)
            {
                fAirWalkTime = Time.time;
            }

            float ElValue = Time.time - fAirWalkTime;
            if (ElValue <= CHECK_INTERVALTIME)
                return;

            //CheckTime.........
            fAirWalkTime = Time.time;


            // The timer has already been reset, so any early return below still waits a full
            // interval before the next check.
            StageController StageContrl = GameObjectManager.inst.GetStageContrl();
            if (StageContrl == null)
                return;

            if (StageContrl.STAGE_INFO_DATA == null)
                return;

            BattleField CurrentBattleField = StageContrl.GetCurrentBattleField();
            if (CurrentBattleField == null)
                return;

            // Checks begin only once the current battle field reports IsFirstLoad as true.
            if (CurrentBattleField.IsFirstLoad == false)
                return;

            // Dead monsters and monsters with a reaction in their sequence process are skipped, so
            // a height change during a reaction is not counted as stranding.
            if (this.aspBase.HP <= 0)
                return;

            if (PROCESS.Is_Reaction_In_SequenceProcess() == true)
                return;

            // Mathf.Abs makes a monster far below the center count the same as one far above it.
            float YDistance = Mathf.Abs(this.gameObject.transform.position.y - CurrentBattleField.CENTER_POS.y);
            if (YDistance > AIRWALK_HEIGHT)
            {
                bAirWalk_Status_Found = true;
                StartCoroutine(AirWalk_Time_Process());
            }
            else
            {
                bAirWalk_Status_Found = false;
            }
        }

        /// <summary>
        /// After waiting 4 s it clears the flag and restarts the interval timer, then runs the same
        /// checks again. It teleports only if the monster is still more than 2 units off, so at
        /// least 4 s pass between detection and teleport.
        /// </summary>
        IEnumerator AirWalk_Time_Process()
        {
            yield return new WaitForSeconds(4.0f);

            bAirWalk_Status_Found = false;
            fAirWalkTime = Time.time;

            StageController StageContrl = GameObjectManager.inst.GetStageContrl();
            // Without a stage controller or its info data the coroutine just ends; the flag is
            // already cleared, so the periodic checks resume.
            if (StageContrl != null && StageContrl.STAGE_INFO_DATA != null)
            {
                BattleField CurrentBattleField = StageContrl.GetCurrentBattleField();
                if (CurrentBattleField == null)
                    yield break;

                if (this.aspBase.HP <= 0)
                    yield break;

                if (PROCESS.Is_Reaction_In_SequenceProcess() == true)
                    yield break;

                float YDistance = Mathf.Abs(this.gameObject.transform.position.y - CurrentBattleField.CENTER_POS.y);
                if (YDistance > AIRWALK_HEIGHT)
                {
                    StartCoroutine(Forced_Change_Position());
                }
            }

        }

        /// <summary>
        /// Stops the AI and disables the agent before writing the transform directly, then waits
        /// 0.5 s with the AI still stopped. The agent comes back with its destination set to the
        /// new position, so it starts with no pending movement.
        /// </summary>
        IEnumerator Forced_Change_Position()
        {
            bForceMove_For_Falling = true;
            AI.SetAIStop(true);

            if (NAVIAGENT != null)
            {
                if (NAVIAGENT.enabled == true)
                {
                    NAVIAGENT.Stop();
                }

                // The agent is disabled even if it was already off, so the transform write below
                // is not handled by the agent.
                NAVIAGENT.enabled = false;
            }


            StageController StageContrl = GameObjectManager.inst.GetStageContrl();
            if (StageContrl != null)
            {
                BattleField BattleFieldInfo = StageContrl.GetCurrentBattleField();
                if (BattleFieldInfo != null)
                {
                    // The monster is placed 0.5 units above the battle field center.
                    Vector3 NewPos = BattleFieldInfo.CENTER_POS;
                    NewPos.y = NewPos.y + 0.5f;
                    this.gameObject.transform.position = NewPos;
                }
            }

            yield return new WaitForSeconds(0.5f);

            // The agent is re-enabled only if it is still disabled; if it was enabled in the
            // meantime, the destination reset is skipped.
            if (NAVIAGENT != null && NAVIAGENT.enabled == false)
            {
                NAVIAGENT.enabled = true;
                NAVIAGENT.SetDestination(this.gameObject.transform.position);
            }

            AI.SetAIStop(false);
            bForceMove_For_Falling = false;

            yield return null;
        }



        public override void InitActionProcess()
        {
            PROCESS = gameObject.AddComponent<ObjectProcess>();
        }

        private bool bDropDeathStarted = false;

        void CheckDropDeath()
        {
            // Below y = -35 the monster is treated as lost: the replacement spawns, and the object
            // is destroyed with no delay. This runs once until the object is disabled.
            if (transform.position.y <= -35f && bDropDeathStarted == false)
            {
                bDropDeathStarted = true;
                // The replacement spawn and the teardown start in the same frame; SpawnNextMonster
                // waits until a current battle field exists before it spawns.
                StartCoroutine(SpawnNextMonster());
                StartCoroutine(DeathDestroy(0, false));
            }
        }

        /// <summary>
        /// Converts the damage UI anchor's world position to viewport coordinates in 0..1 and
        /// scales them by the UI root's width and height. For example, viewport (0.5, 0.8) on a
        /// 1280×720 root gives (640, 576), which becomes the battle info root's anchored position.
        /// </summary>
        private void Show_HP_Bar()
        {

            // Without a main camera the UI keeps its previous position.
            if (null == Camera.main)
                return;

            Monster.vDamageUIPos = Camera.main.WorldToViewportPoint(Monster.tChaDamageUI.position);
            rectUIRoot = Monster.gUIRoot.GetComponent<RectTransform>().rect;

            Monster.vDamageUIPos.x *= rectUIRoot.width;
            Monster.vDamageUIPos.y *= rectUIRoot.height;
            // z is cleared so the UI stays on the canvas plane, whatever the world depth of the
            // anchor.
            Monster.vDamageUIPos.z = 0f;

            if (Monster.gBattleInfoRoot != null)
                Monster.gBattleInfoRoot.GetComponent<RectTransform>().anchoredPosition3D = Monster.vDamageUIPos;
        }

        /// <summary>
        /// Caps rigidbody speed at 5 units per second while the body is not kinematic, keeping its
        /// direction.
        /// </summary>
        private void VelocityLock()
        {
            if (rigidbody.isKinematic == false)
            {
                // Example: velocity (6, 0, 8) has magnitude 10, normalizes to (0.6, 0, 0.8) and is
                // scaled to (3, 0, 4).
                if (rigidbody.velocity.magnitude > 5f)
                {
                    rigidbody.velocity = rigidbody.velocity.normalized * 5f;
                }
            }
        }

        // spell icon
        private void Show_SpellUI()
        {
            // Each occupied slot (spellindex not 0) loses the frame time; at zero or below the
            // slot is freed and its icon hidden. A spellindex of 0 marks an empty slot in
            // StartSpell, EndSpell and ClearSpell as well.
            for (int i = 0; i < Monster.gUIRoot_SpellIconList_Icons.Length; i++)
            {
                if (Monster.gUIRoot_SpellIconList_Icons[i].spellindex != 0)
                {
                    Monster.gUIRoot_SpellIconList_Icons[i].time -= Time.deltaTime;
                    if (Monster.gUIRoot_SpellIconList_Icons[i].time <= 0)
                    {
                        Monster.gUIRoot_SpellIconList_Icons[i].spellindex = 0;
                        Monster.gUIRoot_SpellIconList_Icons[i].time = 0;
                        Monster.gUIRoot_SpellIconList_Icons[i]._IconImage.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Random.Range with int arguments excludes the maximum, so with MIN 10 and MAX 20 the
        /// result is 10 to 19; when MIN equals MAX it returns MIN.
        /// </summary>
        private int GetDropGold()
        {
            int iValue = UnityEngine.Random.Range(DROP_GOLD_MIN, DROP_GOLD_MAX);
            return iValue;
        }

        /// <summary>
        /// Refused when HP is 0 or below, when there is no PROCESS, or when the running block ranks
        /// Normal or higher. Otherwise a nav-move action is queued and true is returned.
        /// </summary>
        public override bool StartMove(Vector3 pos, bool bNormalAttackCancel = false, bool bTowardBattleField = false)
        {

            if (this.HP <= 0)
                return false;

            if (PROCESS == null)
                return false;

            // A move is refused while the current sequence block is at or above Normal in the
            // OBJECT_STATE ordering. This relies on the declaration order of that enum.
            if (PROCESS.GetCurrentSequenceBlockType() >= OBJECT_STATE.Normal)
                return false;

            // CLICK_POS carries the move target and is stored before the action is initialized
            // with this object.
            CLICK_POS = pos;
            // Each move is a new ScriptableObject instance tagged Normal, so a later StartMove is
            // refused while it runs.
            GameActionMonsterNavMove gameaction = ScriptableObject.CreateInstance<GameActionMonsterNavMove>();
            gameaction.Type = OBJECT_STATE.Normal;
            gameaction.Init(this);
            PROCESS.AddSequenceGameAction(gameaction);

            return true;
        }

        /// <summary>
        /// Checks run in order: PROCESS exists, neither of the two listed buffs is active, the
        /// running block ranks below Battle, HP is above 0, then the cooldown. Only when all pass
        /// does the skill start and true come back.
        /// </summary>
        public override bool StartSkill(MON_SKILL_SLOT skillSlot)
        {
            if (PROCESS == null)
                return false;

            //Check StunSpell
            if (PROCESS.GetBuff(SPELL_TYPE_INDEX.Spell_1305) != null)
            {
                return false;
            }

            if (PROCESS.GetBuff(SPELL_TYPE_INDEX.Spell_1304) != null)
            {
                return false;
            }

            // Skills are refused while the current block ranks at or above Battle. As
            // with StartMove, this depends on the enum's order.
            if (PROCESS.GetCurrentSequenceBlockType() >= OBJECT_STATE.Battle)
                return false;

            if (this.aspBase.HP <= 0)
                return false;

            // SKILL_USED_TIME of 0 means no skill used yet, so the first skill always passes.
            // After that more than ATTACK_SPEED seconds must have passed: with ATTACK_SPEED 1.5
            // and a last use at 10.0, a call at 11.2 is refused, while one at 11.6 starts the
            // skill and moves the timestamp to 11.6.
            if (SKILL_USED_TIME <= 0f)
            {
                SKILL_USED_TIME = Time.time;
            }
            else
            {
                float ElValue = Time.time - SKILL_USED_TIME;
                if (ElValue <= ATTACK_SPEED)
                    return false;

                SKILL_USED_TIME = Time.time;
            }


            // Queued actions, such as a pending move, are dropped before the skill starts.
            PROCESS.ClearSequenceGameAction();
            MONSTER_SKILL.StartSkill(skillSlot);


            // Tells the AI that an attack has begun; Set_Attack_End is the matching call.
            Set_Attack_Start();

            //Make PLAY TRACE
            if (MONSTER_SKILL_SLOT != null)
            {
                // The trace records the skill index and this object's key; if the slot lookup
                // returns null, the trace is still sent without those two fields.
                PlayTraceInfo PlayTrace_Info = new PlayTraceInfo();
                PlayTrace_Info.Kind = GAMEPLAY_KIND.MON_SKILL_USE;
                MonsterAttackSlot Slot_Info = MONSTER_SKILL_SLOT.GetMonsterSkillSlot(skillSlot);

                if (Slot_Info != null)
                {
                    PlayTrace_Info.U_Index = (int)Slot_Info.Skillindex;
                    PlayTrace_Info.U_Index_2nd = this.OBJECTKEY.KEY;
                }
                MonoSingleton<GamePlayTraceManager>.inst.Make_PlayTraceInfo(PlayTrace_Info);
            }

            return true;
        }

        /// <summary>
        /// Forwards to the skill component with no state checks and always reports true, as does
        /// EndPassiveSkill.
        /// </summary>
        public override bool StartPassiveSkill(MON_SKILL_SLOT skillSlot)
        {
            MONSTER_SKILL.StartPassiveSkill(skillSlot);
            return true;
        }

        public override bool EndPassiveSkill(MON_SKILL_SLOT skillSlot)
        {
            MONSTER_SKILL.EndPassiveSkill(skillSlot);
            return true;
        }

        /// <summary>
        /// Started by name, because MidKnockBack stops it with StopCoroutine("DropReAction"), and
        /// Unity can stop a coroutine by name only if it was started by name.
        /// </summary>
        public override void PlayDropAction()
        {
            StartCoroutine("DropReAction");
        }

        /// <summary>
        /// Does nothing while the battle canvas is absent. Slots are scanned in order: a slot
        /// already holding this spell index only gets its timer reset, and the first empty slot
        /// takes the spell index, time and buffkey. If every slot is taken by other spells, no icon
        /// is shown.
        /// </summary>
        public override void StartSpell(int iSpellIndex, float delayTime, int buffkey)
        {
            if (null != MonoSingleton<UIManager>.inst.CanvasBattle)
            {
                for (int i = 0; i < Monster.gUIRoot_SpellIconList_Icons.Length; i++)
                {
                    // A matching slot keeps the buffkey it was claimed with; only its remaining
                    // time changes.
                    if (Monster.gUIRoot_SpellIconList_Icons[i].spellindex == iSpellIndex)     // has same spell index
                    {
                        Monster.gUIRoot_SpellIconList_Icons[i].time = delayTime;
                        return;
                    }
                    else if (Monster.gUIRoot_SpellIconList_Icons[i].spellindex == 0)    // find empty
                    {
                        Monster.gUIRoot_SpellIconList_Icons[i].spellindex = iSpellIndex;
                        Monster.gUIRoot_SpellIconList_Icons[i].time = delayTime;
                        Monster.gUIRoot_SpellIconList_Icons[i].buffkey = buffkey;

                        // The icon is shown only when the asset manager returns image data with a
                        // sprite.
                        sImageData imageData = MonoSingleton<AssetManager>.inst.FindImage_SpellIcon(iSpellIndex);
                        if (null != imageData.Sprite)
                        {
                            Monster.gUIRoot_SpellIconList_Icons[i]._IconImage.SetSource(imageData);
                            Monster.gUIRoot_SpellIconList_Icons[i]._IconImage.gameObject.Show();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Frees only the slot that matches both spell index and buffkey, so ending one buff
        /// instance leaves an icon claimed under another buffkey in place.
        /// </summary>
        public override void EndSpell(int iSpellIndex, int buffkey)
        {
            if (null != MonoSingleton<UIManager>.inst.CanvasBattle)
            {
                for (int i = 0; i < Monster.gUIRoot_SpellIconList_Icons.Length; i++)
                {
                    // Only the first matching slot is cleared; the loop returns right after.
                    if (Monster.gUIRoot_SpellIconList_Icons[i].spellindex == iSpellIndex
                        && Monster.gUIRoot_SpellIconList_Icons[i].buffkey == buffkey) // has same spell index
                    {
                        Monster.gUIRoot_SpellIconList_Icons[i].spellindex = 0;
                        Monster.gUIRoot_SpellIconList_Icons[i].buffkey = 0;
                        Monster.gUIRoot_SpellIconList_Icons[i].time = 0;
                        Monster.gUIRoot_SpellIconList_Icons[i]._IconImage.gameObject.Hide();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Resets time and spell index on every slot; a slot without an icon image is reset but has
        /// nothing to hide.
        /// </summary>
        public override void ClearSpell()
        {
            for (int i = 0; i < Monster.gUIRoot_SpellIconList_Icons.Length; i++)
            {
                Monster.gUIRoot_SpellIconList_Icons[i].spellindex = 0;
                Monster.gUIRoot_SpellIconList_Icons[i].time = 0;
                if (Monster.gUIRoot_SpellIconList_Icons[i]._IconImage != null)
                    Monster.gUIRoot_SpellIconList_Icons[i]._IconImage.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// With updateFlage, it only extends a stun already running: if the current block is a
        /// ReAction holding an action whose INDEX is a stun spell, that block's and action's times
        /// become stunTime, and otherwise nothing happens. Without the flag the same extension is
        /// tried. A new ReAction block with a GameActionStun is queued only when there is no
        /// current block or it is not a ReAction. A ReAction block with no stun action in it gets
        /// no new stun.
        /// </summary>
        public override void StartStun(float stunTime = 3f, bool updateFlage = false)
        {
            if (PROCESS == null)
                return;

            // The queue is cleared only when the current block ranks below ReAction, so a
            // higher-priority block keeps running.
            if (PROCESS.GetCurrentSequenceBlockType() < OBJECT_STATE.ReAction)
                PROCESS.ClearSequenceGameAction();

            if (updateFlage == true)
            {
                // uptdate 
                ProcessBlock CurrentBlock = PROCESS.GetCurrentProcessBlock();
                if (CurrentBlock != null && CurrentBlock.Type == OBJECT_STATE.ReAction)
                {
                    List<IGameAction> iGAList = CurrentBlock.GetAllGameActions();

                    foreach (IGameAction iGA in iGAList)
                    {
                        if (iGA != null && Is_Stun_SpellIndex(iGA.INDEX) == true)
                        {
                            // All three times are overwritten with stunTime, not added to, so a
                            // shorter new stun can shorten a longer one.
                            CurrentBlock.delayTime = stunTime;
                            iGA.delayTime = stunTime;
                            iGA.TotalTime = stunTime;
                            return;
                        }
                    }
                }
            }
            else
            {
                // Stays false when the current block is a ReAction without a stun action, so no
                // stun is queued in that case.
                bool bNewStunBlock = false;

                ProcessBlock CurrentBlock = PROCESS.GetCurrentProcessBlock();
                if (CurrentBlock == null)
                {
                    bNewStunBlock = true;
                }
                else if (CurrentBlock.Type == OBJECT_STATE.ReAction)
                {
                    List<IGameAction> iGAList = CurrentBlock.GetAllGameActions();

                    foreach (IGameAction iGA in iGAList)
                    {
                        if (iGA != null && Is_Stun_SpellIndex(iGA.INDEX) == true)
                        {
                            CurrentBlock.delayTime = stunTime;
                            iGA.delayTime = stunTime;
                            iGA.TotalTime = stunTime;
                            return;
                        }
                    }
                }
                else
                {
                    bNewStunBlock = true;
                }

                if (bNewStunBlock == true)
                {
                    // Block delay, action delay and action total time all equal stunTime.
                    ProcessBlock gameblock = ScriptableObject.CreateInstance<ProcessBlock>();
                    gameblock.Type = OBJECT_STATE.ReAction;
                    gameblock.delayTime = stunTime;

                    GameActionStun gameaction = ScriptableObject.CreateInstance<GameActionStun>();
                    gameaction.delayTime = stunTime;
                    gameaction.TotalTime = stunTime;
                    gameaction.Init(this);

                    gameblock.AddGameAction(gameaction);
                    PROCESS.AddSequenceGameAction(gameblock);
                }
            }

        }

        /// <summary>
        /// True only for the three listed spell indices; the two buffs checked in StartSkill are
        /// not part of this set.
        /// </summary>
        bool Is_Stun_SpellIndex(SPELL_TYPE_INDEX SpellIndex)
        {
            bool bFind = false;

            if (SpellIndex == SPELL_TYPE_INDEX.Spell_1301 || SpellIndex == SPELL_TYPE_INDEX.Spell_1302 || SpellIndex == SPELL_TYPE_INDEX.Spell_1303)
            {
                bFind = true;
            }

            return bFind;
        }

        /// <summary>
        /// Each hit restarts the shared brightness tween built in Awake, which drives
        /// damageBlinkEffect from 0.8 to 0 over 0.3 s.
        /// </summary>
        private void playDamageBlinkEffect(float fTime)
        {
            iTween.ValueTo(this.gameObject, itweenHash_DamageBlink);
        }

        void playReactionSound()
        {
            if (reactionSound != null)
            {
                StartCoroutine(reactionSound.ExcuteEffect(this.gameObject));
            }
        }

        /// <summary>
        /// The heal popup is shown even when Monster.NO_DAMAGE is set, though
        /// SetMonsterHPBarForHeal then leaves HP unchanged.
        /// </summary>
        public override void SetHeal(float heal, bool IsCritical = false)
        {
            // The cast truncates toward zero: 1234.7 becomes 1234 and is shown as "+1,234" with
            // the culture's group separator. A heal below 1 formats as an empty string with
            // "#,###", so the popup shows just "+".
            int iHealValue = (int)heal;
            playDamageUI_Heal(string.Format("{0:#,###}", iHealValue));
            SetMonsterHPBarForHeal(iHealValue);
        }

        /// <summary>
        /// True only on the three guild stage types, and only when this object's key equals the
        /// stage boss object's key. The damage paths use it to keep that boss at 1 HP so it never
        /// dies from damage.
        /// </summary>
        private bool Check_GuildRace_BossMon_Damage_Status()
        {
            bool GuildRaceBossMonsterDamageFound = false;

            //Check This Stage is the GuildRace Stage.
            StageController StageInfo = GameObjectManager.inst.GetStageContrl();
            if (StageInfo != null)
            {
                StageInfoData StageData = StageInfo.STAGE_INFO_DATA;
                if (StageData != null)
                {
                    // Any other stage type, or a missing stage controller or stage data, leaves
                    // the result false.
                    if (StageData.Stage_Type == STAGE_TYPE.GuildRace
                        || StageData.Stage_Type == STAGE_TYPE.GuildMatchUpWeekdays
                        || StageData.Stage_Type == STAGE_TYPE.GuildMatchUpWeekend)
                    {
                        //Find the GuildRace's Boss Monster
                        GameObject BossMonster = StageInfo.GetBossObject();
                        if (BossMonster != null)
                        {
                            int BossMonster_ObjKey = BossMonster.GetComponent<ObjectKey>().KEY;
                            int ThisMonster_ObjKey = OBJECTKEY.KEY;
                            if (BossMonster_ObjKey == ThisMonster_ObjKey)
                            {
                                GuildRaceBossMonsterDamageFound = true;
                            }
                        }
                    }
                }
            }

            return GuildRaceBossMonsterDamageFound;
        }

        /// <summary>
        /// Each call holds the animator's Damage flag true for fDelayTime seconds. With overlapping
        /// hits, the first coroutine to finish turns the flag off for all of them.
        /// </summary>
        IEnumerator playDamagedAnim(float fDelayTime)
        {
            {
                MONSTER_ANI.anim.SetBool("Damage", true);
                yield return new WaitForSeconds(fDelayTime);
                MONSTER_ANI.anim.SetBool("Damage", false);
            }
        }

        /// <summary>
        /// Plays the hit animation for 0.3 s; the damage paths call it only when the monster
        /// survives the hit.
        /// </summary>
        public override void SetDamageReAction()
        {
            StartCoroutine(playDamagedAnim(0.3f));
        }

        /// <summary>
        /// Steps in order: blink, sound, HP reduction, damage popup, then the HP clamp. On HP 0 or
        /// below, HP becomes 0, except for the guild boss, which is held at 1. The death path runs
        /// once: a later fatal hit finds the PreviousDeath status and returns true at once. Returns
        /// true when HP ends at 0 or below and false otherwise, including for the clamped boss.
        /// </summary>
        public override bool SetDamage(ObscuredFloat damage, bool IsCritical)
        {
            if (Monster.NO_DAMAGE)
                return false;

            playDamageBlinkEffect(0.3f);
            playReactionSound();

            //Monster Hp Bar
            int iDamage = (int)(float)damage;
            SetMonsterHPBar(iDamage);

            //Damgae UI . 
            if (!IsCritical) playDamageUI(string.Format("{0:#,###}", iDamage));
            else playDamageUI_Critical(string.Format("{0:#,###}", iDamage));

            // HP was already reduced in SetMonsterHPBar; this block only clamps it and picks the
            // animation.
            if (aspBase.HP <= 0)
            {
                if (Check_GuildRace_BossMon_Damage_Status() == true)
                {
                    // Holding the boss at 1 makes the death check below fail, so false is returned
                    // and no reward is given.
                    aspBase.HP = 1;
                }
                else
                {
                    aspBase.HP = 0;
                }
            }
            else
            {
                SetDamageReAction();
            }

            if (aspBase.HP <= 0)
            {
                // PreviousDeath Check
                if (AI.GetCurrentStatus() == (int)ENEMY_ACTION_STATUS.PreviousDeath)
                {
                    // SetActiveAIStatus(PreviousDeath) runs at the end of the death path, so every
                    // hit after the first fatal one lands here and gives no second reward.
                    return true;
                }

                //Death
                BaseObject CharacterBaseObject = GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>();
                if (CharacterBaseObject != null)
                {
                    // When SetAddExp returns true and the player's character is not marked
                    // IS_FRIEND, this branch plays the level-up effect, refreshes the HUD name,
                    // level, stats and HP, plays the level-up voice and logs a LEVEL_UP trace.
                    if (MonoSingleton<DataManager>.inst.SetAddExp(DEAD_EXP) && GameObjectManager.inst.MY_CHARACTER != null)
                    {
                        CharacterObject charObj = GameObjectManager.inst.MY_CHARACTER.GetComponent<CharacterObject>();

                        // For a character flagged IS_FRIEND, the experience is still added but no
                        // effect, HUD refresh or trace follows.
                        if (charObj != null && charObj.IS_FRIEND == false)
                        {
                            GameActionEffect gameaction = ScriptableObject.CreateInstance<GameActionEffect>();
                            gameaction.delayTime = 0f;
                            gameaction.effectName = "LevelUp_01";
                            gameaction.ResourcePosition = RESOURCE_POSITION.FX_01;
                            gameaction.ResourceLock = RESOURCE_LOCK.Yes;
                            gameaction.DirectionPosition = DIRECTION_POSITION.Max;
                            CharacterBaseObject.AddImmediateGameAction(gameaction);

                            MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageHUD.SetCharInfo(MonoSingleton<DataManager>.inst.NickName,
                                  MonoSingleton<DataManager>.inst.CharacterLevel);
                            //char State update
                            charObj.UpdateState();
                            MonoSingleton<UIManager>.inst.CanvasBattle.SetCharHP(charObj.HP, charObj.MAXHP, eTargetType.Max);
                            charObj.PlayVoiceLevelUp();

                            // Make PlayTrace_Info
                            PlayTraceInfo PlayTrace_Info = new PlayTraceInfo();

                            PlayTrace_Info.Kind = GAMEPLAY_KIND.LEVEL_UP;
                            PlayTrace_Info.U_Index = MonoSingleton<DataManager>.inst.CharacterLevel;
                            MonoSingleton<GamePlayTraceManager>.inst.Make_PlayTraceInfo(PlayTrace_Info);
                        }
                    }

                    {
                        // The experience bar and gold are updated on every kill, level-up or not.
                        // Gold is added even when the drop is 0, but the EARN_MONEY trace is
                        // logged only for a positive amount.
                        MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageHUD.SetCharExp();

                        int DropGold = GetDropGold();
                        if (DropGold > 0)
                        {
                            // Make PlayTrace_Info
                            PlayTraceInfo PlayTrace_Info = new PlayTraceInfo();

                            PlayTrace_Info.Kind = GAMEPLAY_KIND.EARN_MONEY;
                            PlayTrace_Info.U_Index = DropGold;
                            MonoSingleton<GamePlayTraceManager>.inst.Make_PlayTraceInfo(PlayTrace_Info);

                        }

                        MonoSingleton<DataManager>.inst.SetAddGold(DropGold);
                        MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageHUD.SetStageGold();
                    }
                }

                // The knockback animator flags are cleared before SetDeath sets the Death flag.
                EndKnockBack();
                SetDeath(); //Stage Death

                // Make PlayTrace_Info
                PlayTraceInfo PlayTrace_info = new PlayTraceInfo();

                PlayTrace_info.Kind = GAMEPLAY_KIND.MON_DEATH;
                // The MON_DEATH trace holds the monster data index, the battle field index when
                // known, the spawn group and spawn id, and the monster's name from the table.
                PlayTrace_info.U_Index = CharDataIndex;
                if (BATTLE_FIELD != null && BATTLE_FIELD.BATTLE_FIELD_INFO != null)
                {
                    PlayTrace_info.U_Index_2nd = BATTLE_FIELD.BATTLE_FIELD_INFO.BattleField_Index;
                }
                PlayTrace_info.U_Index_3rd = SPAWN_GROUP_ID;
                PlayTrace_info.U_Index_4th = SPAWN_ID;

                Txt_MonsterInfoData MonInfo = MonoSingleton<TableManager>.inst.TXT_MONSTER_INFO.GetTxt_MonsterInfoData(CharDataIndex);
                if (MonInfo != null)
                {
                    PlayTrace_info.U_String = MonInfo.Name;
                }
                MonoSingleton<GamePlayTraceManager>.inst.Make_PlayTraceInfo(PlayTrace_info);


                // The PreviousDeath status and the AI stop come after SetDeath, so the early
                // return above only applies to later hits.
                AI.SetActiveAIStatus((int)ENEMY_ACTION_STATUS.PreviousDeath);
                AI.SetAIStop(true);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Works like the two-argument overload with extra exits. With no AI, for OTHER_COOP
        /// objects, or when the attacker's HP is 0 or below, it returns true without touching HP.
        /// The blink and sound have already played by the time the attacker's HP is checked.
        /// </summary>
        public override bool SetDamage(ObscuredFloat damage, float act_value, BaseObject AttackerObject, bool IsCritical)
        {
            if (Monster.NO_DAMAGE)
                return false;

            if (AI == null)
                return true;

            // These early returns report true although HP is unchanged.
            if (AI.GetObjectKind() == OBJECT_KIND.OTHER_COOP)
                return true;

            playDamageBlinkEffect(0.3f);
            playReactionSound();


            // Hits from an attacker that is already dead do not reduce HP.
            if (AttackerObject != null)
            {
                BaseObject Attacker = AttackerObject.GetComponent<BaseObject>();
                if (Attacker != null)
                {
                    if (Attacker.aspBase.HP <= 0)
                        return true;
                }
            }

            //Monster Hp Bar
            int iDamage = (int)(float)damage;
            SetMonsterHPBar(iDamage);

            //Damgae UI . 
            if (!IsCritical) playDamageUI(string.Format("{0:#,###}", iDamage));
            else playDamageUI_Critical(string.Format("{0:#,###}", iDamage));

            if (aspBase.HP <= 0)
            {
                if (Check_GuildRace_BossMon_Damage_Status() == true)
                {
                    aspBase.HP = 1;
                }
                else
                {
                    aspBase.HP = 0;
                }
            }
            else
            {
                SetDamageReAction();
            }

            if (aspBase.HP <= 0)
            {
                if (AI.GetCurrentStatus() == (int)ENEMY_ACTION_STATUS.PreviousDeath)
                {
                    return true;
                }

                //Death
                BaseObject CharacterBaseObject = GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>();
                if (CharacterBaseObject != null)
                {
                    if (MonoSingleton<DataManager>.inst.SetAddExp(DEAD_EXP) && GameObjectManager.inst.MY_CHARACTER != null)
                    {
                        CharacterObject charObj = GameObjectManager.inst.MY_CHARACTER.GetComponent<CharacterObject>();
                        if (charObj != null && charObj.IS_FRIEND == false)
                        {
                            GameActionEffect gameaction = ScriptableObject.CreateInstance<GameActionEffect>();
                            gameaction.delayTime = 0f;
                            gameaction.effectName = "LevelUp_01";
                            gameaction.ResourcePosition = RESOURCE_POSITION.FX_01;
                            gameaction.ResourceLock = RESOURCE_LOCK.Yes;
                            gameaction.DirectionPosition = DIRECTION_POSITION.Max;

                            CharacterBaseObject.AddImmediateGameAction(gameaction);


                            MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageHUD.SetCharInfo(MonoSingleton<DataManager>.inst.NickName,
                                  MonoSingleton<DataManager>.inst.CharacterLevel);

                            //char State update
                            charObj.UpdateState();
                            MonoSingleton<UIManager>.inst.CanvasBattle.SetCharHP(charObj.HP, charObj.MAXHP, eTargetType.Max);
                            charObj.PlayVoiceLevelUp();


                            // Make PlayTrace_Info
                            PlayTraceInfo LevelUpTrace_Info = new PlayTraceInfo();

                            LevelUpTrace_Info.Kind = GAMEPLAY_KIND.LEVEL_UP;
                            LevelUpTrace_Info.U_Index = MonoSingleton<DataManager>.inst.CharacterLevel;
                            MonoSingleton<GamePlayTraceManager>.inst.Make_PlayTraceInfo(LevelUpTrace_Info);
                        }
                    }

                    {
                        MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageHUD.SetCharExp();
                        int DropGold = GetDropGold();

                        if (DropGold > 0)
                        {
                            // Make PlayTrace_Info
                            PlayTraceInfo EarnMoneyTrace_Info = new PlayTraceInfo();

                            EarnMoneyTrace_Info.Kind = GAMEPLAY_KIND.EARN_MONEY;
                            EarnMoneyTrace_Info.U_Index = DropGold;
                            MonoSingleton<GamePlayTraceManager>.inst.Make_PlayTraceInfo(EarnMoneyTrace_Info);
                        }

                        MonoSingleton<DataManager>.inst.SetAddGold(DropGold);
                        MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageHUD.SetStageGold();
                    }
                }

                EndKnockBack();
                SetDeath(); //Stage Death

                // Make PlayTrace_Info
                PlayTraceInfo PlayTrace_Info = new PlayTraceInfo();

                PlayTrace_Info.Kind = GAMEPLAY_KIND.MON_DEATH;
                PlayTrace_Info.U_Index = CharDataIndex;

                if (BATTLE_FIELD != null && BATTLE_FIELD.BATTLE_FIELD_INFO != null)
                {
                    PlayTrace_Info.U_Index_2nd = BATTLE_FIELD.BATTLE_FIELD_INFO.BattleField_Index;
                }

                PlayTrace_Info.U_Index_3rd = SPAWN_GROUP_ID;
                PlayTrace_Info.U_Index_4th = SPAWN_ID;

                Txt_MonsterInfoData MonInfo = MonoSingleton<TableManager>.inst.TXT_MONSTER_INFO.GetTxt_MonsterInfoData(CharDataIndex);
                if (MonInfo != null)
                {
                    PlayTrace_Info.U_String = MonInfo.Name;
                }
                MonoSingleton<GamePlayTraceManager>.inst.Make_PlayTraceInfo(PlayTrace_Info);


                AI.SetActiveAIStatus((int)ENEMY_ACTION_STATUS.PreviousDeath);

                AI.SetAIStop(true);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a reflect action of type Spell_1009 from spell table row 4501, copying its FX,
        /// damage type, calculation type, reaction and effect settings. AttackValue is set to the
        /// reflected amount, and the action is queued as an immediate action on the attacker, with
        /// this monster as the first Init argument.
        /// </summary>
        protected override void SetReflectDamage(float damaege, float act_value, BaseObject AtttackBaseObject)
        {
            SPELL_TYPE_INDEX sIndex = SPELL_TYPE_INDEX.Spell_1009;
            // The row is used without a null check, so the table must contain it.
            SpellInfoData SPELL_DATA = MonoSingleton<TableManager>.inst.SPELL_INFO.GetSpellInfoData(4501);
            GameActionBuffBase SPELL = SpellFactory.GetSpellAction(sIndex);
            if (SPELL != null)
            {
                SPELL.ResourcePosition_StartFX = GameUtil.StringToEnum<RESOURCE_POSITION>(SPELL_DATA.Create_FX_Resource_Position);
                SPELL.StartFX = SPELL_DATA.Create_FX;


                SPELL.ResourcePosition_KeepFX = GameUtil.StringToEnum<RESOURCE_POSITION>(SPELL_DATA.Keep_FX_Resource_Position);
                SPELL.KeepFX = SPELL_DATA.Keep_FX;

                SPELL.ResourcePosition_EndFX = GameUtil.StringToEnum<RESOURCE_POSITION>(SPELL_DATA.Apply_FX_Resource_Position);
                SPELL.EndFX = SPELL_DATA.Apply_FX;

                SPELL.SPELL_INDEX_TYPE = sIndex;
                SPELL.SPELL_INDEX = SPELL_DATA.Spell_Index;
                SPELL.delayTime = 0.5f;
                SPELL._spellDamageType = GameUtil.StringToEnum<SPELL_DAMAGE_TYPE>(SPELL_DATA.Damage_Type);
                SPELL._spellCalculateType = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(SPELL_DATA.Calculate_Type);
                SPELL.ReAction = GameUtil.StringToEnum<REACTION_TYPE>(SPELL_DATA.Reaction_Ani);
                SPELL.weaponGroup = GameUtil.StringToEnum<eWeaponGroup>(SPELL_DATA.WeaponGroup);
                SPELL.Spell_Value = SPELL_DATA.Value;
                SPELL.Act_Value = act_value;
                SPELL.SpellEffectType = GameUtil.StringToEnum<SPELL_EFFECT_TYPE>(SPELL_DATA.Effect_Type);
                SPELL.AttackValue = damaege;
                // Init receives this monster first and the attacker second; the action then runs
                // on the attacker's immediate queue.
                SPELL.Init(this, AtttackBaseObject);
                AtttackBaseObject.AddImmediateGameAction(SPELL, true);
            }
        }

        /// <summary>
        /// Kills the monster without damage. It adds DEAD_EXP, plays the level-up effect and voice
        /// when SetAddExp returns true, and refreshes the experience bar, but it grants no gold and
        /// does not refresh the HUD name or character stats. It then runs the shared death steps,
        /// stops the AI and logs a MON_DEATH trace.
        /// </summary>
        public override void SetDeathDirect()
        {
            //char state
            BaseObject CharacterBaseObject = GameObjectManager.inst.MY_CHARACTER.GetComponent<BaseObject>();
            if (CharacterBaseObject != null)
            {
                // Unlike the damage paths, this branch does not check IS_FRIEND before the effect.
                if (MonoSingleton<DataManager>.inst.SetAddExp(DEAD_EXP))
                {
                    if (MonoSingleton<GameObjectManager>.inst.MY_CHARACTER != null)
                    {
                        GameActionEffect gameaction = ScriptableObject.CreateInstance<GameActionEffect>();
                        gameaction.delayTime = 0f;
                        gameaction.effectName = "LevelUp_01";
                        gameaction.ResourcePosition = RESOURCE_POSITION.FX_01;
                        gameaction.ResourceLock = RESOURCE_LOCK.Yes;
                        gameaction.DirectionPosition = DIRECTION_POSITION.Max;
                        CharacterBaseObject.AddImmediateGameAction(gameaction);


                        CharacterObject charObj = GameObjectManager.inst.MY_CHARACTER.GetComponent<CharacterObject>();
                        if (charObj != null)
                        {
                            charObj.PlayVoiceLevelUp();
                        }
                    }
                }

                {
                    MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageHUD.SetCharExp();
                }
            }

            // Same death steps as the damage paths; the queue is cleared again after SetDeath,
            // which has already cleared it once.
            EndKnockBack();
            SetDeath(); //Stage Death

            AI.SetActiveAIStatus((int)ENEMY_ACTION_STATUS.PreviousDeath);
            AI.SetAIStop(true);
            PROCESS.ClearSequenceGameAction();


            // Make PlayTrace_Info
            PlayTraceInfo PlayTrace_Info = new PlayTraceInfo();

            PlayTrace_Info.Kind = GAMEPLAY_KIND.MON_DEATH;
            PlayTrace_Info.U_Index = CharDataIndex;

            if (BATTLE_FIELD != null && BATTLE_FIELD.BATTLE_FIELD_INFO != null)
            {
                PlayTrace_Info.U_Index_2nd = BATTLE_FIELD.BATTLE_FIELD_INFO.BattleField_Index;
            }

            PlayTrace_Info.U_Index_3rd = SPAWN_GROUP_ID;
            PlayTrace_Info.U_Index_4th = SPAWN_ID;

            Txt_MonsterInfoData MonInfo = MonoSingleton<TableManager>.inst.TXT_MONSTER_INFO.GetTxt_MonsterInfoData(MONSTER_INDEX);
            if (MonInfo != null)
            {
                PlayTrace_Info.U_String = MonInfo.Name;
            }
            MonoSingleton<GamePlayTraceManager>.inst.Make_PlayTraceInfo(PlayTrace_Info);
        }

        /// <summary>
        /// Root motion is turned off so the force moves the rigidbody instead of the animation; the
        /// force is vDirection as given, and its length sets the push.
        /// </summary>
        public override void StartHitted(Vector3 vDirection, float fStrength)
        {
            MONSTER_ANI.anim.applyRootMotion = false;
            rigidbody.AddForce(vDirection);
        }

        public override void EndHitted()
        {
            if (MONSTER_ANI == null)
                return;

            if (MONSTER_ANI.anim == null)
                return;

            MONSTER_ANI.anim.applyRootMotion = true;
        }

        /// <summary>
        /// Enters the knockback loop with Bounce and Stand off, and turns root motion off so the
        /// pushed rigidbody carries the motion; EndKnockBack restores root motion.
        /// </summary>
        public override void StartKnockBack(Vector3 vDirection, float fStrength)
        {
            MONSTER_ANI.anim.applyRootMotion = false;
            MONSTER_ANI.anim.SetBool("Knockback", true);

            MONSTER_ANI.anim.SetBool("KnockbackBounce", false);
            MONSTER_ANI.anim.SetBool("KnockbackStand", false);

            rigidbody.AddForce(vDirection);
        }

        /// <summary>
        /// Runs when the knockback loop state touches something. It stops any DropReAction drag
        /// pulse. On a contact where Bounce is already set, it schedules a stand-up after a random
        /// 0 to 1.5 s. Either way Knockback ends and Bounce is set, so the first contact bounces
        /// and a later one leads to the stand-up.
        /// </summary>
        public override void MidKnockBack()
        {
            this.StopCoroutine("DropReAction");

            MONSTER_ANI.anim.SetBool("KnockbackStand", false);
            // Bounce is read before it is set, which is how the first contact is told apart from a
            // later one.
            if (MONSTER_ANI.anim.GetBool("KnockbackBounce") == true)
            {
                StartCoroutine(standUpWithRandomDelay(0.0f, 1.5f));
                MONSTER_ANI.anim.SetBool("Knockback", false);
                MONSTER_ANI.anim.SetBool("KnockbackBounce", true);
            }
            else
            {
                MONSTER_ANI.anim.SetBool("Knockback", false);
                MONSTER_ANI.anim.SetBool("KnockbackBounce", true);
            }
        }

        /// <summary>
        /// Restores root motion and clears all three knockback flags; SetDeath relies on this
        /// through the damage paths.
        /// </summary>
        public override void EndKnockBack()
        {
            MONSTER_ANI.anim.applyRootMotion = true;
            MONSTER_ANI.anim.SetBool("Knockback", false);
            MONSTER_ANI.anim.SetBool("KnockbackBounce", false);
            MONSTER_ANI.anim.SetBool("KnockbackStand", false);
        }

        /// <summary>
        /// Clears all three process queues, the spell icons and the nav agent, switches the
        /// animator to Death, tells the stage, starts the replacement spawn, hides the HP UI, and
        /// starts DeathDestroy when the object is active.
        /// </summary>
        public override void SetDeath()
        {
            bool isReactionInSequenceProcess = false;
            // Read before the queues are cleared, since clearing them would erase the answer.
            isReactionInSequenceProcess = PROCESS.Is_Reaction_In_SequenceProcess();

            PROCESS.ClearSequenceGameAction();
            PROCESS.Clear_Reserve_SequenceGameAction();
            PROCESS.Clear_ImmediateProcessGameAction();

            ClearSpell();


            // With no reaction running, collision is turned off now; otherwise DeathDestroy turns
            // it off 1 s later, so the reaction can keep its physics for that second.
            if (isReactionInSequenceProcess == false)
            {
                SetColisionON_OFF(false);
            }

            SetNavAgent_ONOFF(false);

            MONSTER_ANI.anim.SetFloat("Speed", 0);
            MONSTER_ANI.anim.SetBool("Damage", false);

            MONSTER_ANI.anim.SetBool("Death", true);
            float waittime = 2.0f;
            if (MONSTER_ANI != null)
            {
                waittime = MONSTER_ANI.GetDeathTime();
            }

            // The stage is told about the death before the replacement spawn is started.
            StageController StageContrl = GameObjectManager.inst.GetStageContrl();
            if (StageContrl != null)
                StageContrl.DeathSpawnObject(this.gameObject);

            // The HP bar is hidden after 0.2 s, and the battle info root 0.1 s before the death
            // animation time runs out.
            StartCoroutine(SpawnNextMonster());
            StartCoroutine(turnoffDamageUI(0.2f, Monster.gHPBar));
            StartCoroutine(turnoffDamageUI(waittime - 0.1f, Monster.gBattleInfoRoot));

            // Unity cannot start a coroutine on an inactive GameObject, so DeathDestroy is skipped
            // when the object is already inactive.
            if (this.gameObject.activeInHierarchy)
                StartCoroutine(DeathDestroy(waittime, isReactionInSequenceProcess));
        }

        /// <summary>
        /// Restores full HP and a full HP bar and clears the Death flag.
        /// </summary>
        public override void SetRebirth()
        {
            HP = MAXHP;
            if (Monster.imHPBar)
                Monster.imHPBar.fillAmount = 1;

            MONSTER_ANI.anim.SetBool("Death", false);
            // Sets _Burning to 1.2, the value that the death burn counts down from.
            DeathBurnEffect(1.2f);
        }

        /// <summary>
        /// Collision membership is switched by layer: layer 9 when active, layer 13 otherwise.
        /// </summary>
        public override void SetColliderActive(bool flag)
        {
            if (flag == true)
            {
                this.gameObject.layer = 9;
            }
            else
            {
                this.gameObject.layer = 13;
            }
        }

        /// <summary>
        /// Reduces HP by the damage and the bar by damage / MAXHP, but the bar moves only when the
        /// damage is below current HP. Example: MAXHP 1000, HP 400, damage 250 lowers the fill by
        /// 0.25 and leaves HP at 150. A fatal hit lowers HP but leaves the bar as it was.
        /// </summary>
        void SetMonsterHPBar(int iDamage)
        {
            if (Monster.NO_DAMAGE)
                return;

            // NO_DAMAGE has already returned above, so with it set both bar and HP are left
            // unchanged.
            if (null != Monster.imHPBar && iDamage < HP)
                Monster.imHPBar.fillAmount -= (float)iDamage / MAXHP;

            HP -= iDamage;
        }

        /// <summary>
        /// Example: MAXHP 1000, HP 950, heal 100 raises the fill by 0.1, capped at 1, and raises HP
        /// to 1050, which is clamped to 1000.
        /// </summary>
        void SetMonsterHPBarForHeal(int healValue)
        {
            if (Monster.NO_DAMAGE)
                return;

            if (null != Monster.imHPBar)
            {
                Monster.imHPBar.fillAmount += (float)healValue / (float)MAXHP;
                if (Monster.imHPBar.fillAmount > 1.0f)
                    Monster.imHPBar.fillAmount = 1.0f;
            }
            // HP is clamped to MAXHP after the add, so a heal never takes HP past the maximum.
            HP += healValue;
            if (HP > MAXHP)
            {
                HP = MAXHP;
            }

        }

        public override void ShowSelectFX(bool bActive)
        {
            Monster.tFXSelected.gameObject.SetActive(bActive);
        }

        /// <summary>
        /// On contact with an object tagged neither with the monster tag nor the base tag, while
        /// the base animation state is Knockback.KBLoop, MidKnockBack runs; contacts with other
        /// monsters do not end a knockback.
        /// </summary>
        public void OnCollisionStay(Collision coll)
        {
            if (coll.gameObject.tag != GameBaseDefine.GetMonsterString()
               && coll.gameObject.tag != GameBaseDefine.GetBaseTag())
            {
                if (coll.gameObject.tag == GameBaseDefine.GetBaseTag())
                {
                    if (MONSTER_ANI.currentBaseState.nameHash == knockback_KBLoop_AniHash)
                    {
                        MidKnockBack();
                    }
                }
                else
                {
                    if (MONSTER_ANI.currentBaseState.nameHash == knockback_KBLoop_AniHash)
                        MidKnockBack();
                }
            }
        }


        /// <summary>
        /// Nothing happens when there is no CapsuleCollider, though only the rigidbody is changed.
        /// </summary>
        public override void SetColisionON_OFF(bool inputbool)
        {
            CapsuleCollider col = GetComponent<CapsuleCollider>();
            if (col == null)
                return;

            // Off: linear and angular velocity are zeroed, the inertia rotation and tensor are
            // reset to identity and inertiaBackup, and gravity and collision detection are turned
            // off.
            if (inputbool == false)
            {
                if (RIGID_BODY != null)
                {
                    RIGID_BODY.velocity = Vector3.zero;
                    RIGID_BODY.angularVelocity = Vector3.zero;
                    RIGID_BODY.inertiaTensorRotation = Quaternion.identity;
                    RIGID_BODY.inertiaTensor = inertiaBackup;
                    RIGID_BODY.useGravity = false;
                    RIGID_BODY.detectCollisions = false;
                    RIGID_BODY.isKinematic = true;
                    RIGID_BODY.isKinematic = false;
                }
            }
            else
            {
                // On: the body is non-kinematic with gravity and collision detection restored.
                if (RIGID_BODY != null)
                {
                    RIGID_BODY.isKinematic = false;
                    RIGID_BODY.useGravity = true;
                    RIGID_BODY.detectCollisions = true;
                }
            }
        }

        /// <summary>
        /// Reports false when there is no agent, the same as a disabled one.
        /// </summary>
        public virtual bool GetNavAgent_ONOFF()
        {
            if (NAVIAGENT == null)
                return false;

            return NAVIAGENT.enabled;
        }

        public override void SetNavAgent_ONOFF(bool inputbool)
        {
            if (NAVIAGENT == null)
                return;

            NAVIAGENT.enabled = inputbool;
        }
        /// <summary>
        /// Falls back to 2 s when there is no animation component.
        /// </summary>
        public override float GetKnockBackTime()
        {
            if (MONSTER_ANI == null)
                return 2.0f;

            return MONSTER_ANI.GetKockbackTime();
        }

        /// <summary>
        /// The random delay is kept in Monster.fRandomDelay; float Random.Range can return either
        /// end, so 0 to 1.5 s inclusive.
        /// </summary>
        IEnumerator standUpWithRandomDelay(float fMin, float fMax)
        {
            Monster.fRandomDelay = UnityEngine.Random.Range(fMin, fMax);
            yield return new WaitForSeconds(Monster.fRandomDelay);
            MONSTER_ANI.anim.SetBool("KnockbackStand", true);
        }

        /// <summary>
        /// Re-arms CheckDropDeath, so a reactivated object can trigger the fall-out death again.
        /// </summary>
        void OnDisable()
        {
            bDropDeathStarted = false;
        }

        /// <summary>
        /// The reaction sound object is destroyed with the monster. The HP bar is only hidden,
        /// while the battle info root is hidden and destroyed.
        /// </summary>
        void OnDestroy()
        {
            if (reactionSound != null)
            {
                Destroy(reactionSound);
            }

            if (Monster.gHPBar != null)
                Monster.gHPBar.SetActive(false);

            if (Monster.gBattleInfoRoot != null)
            {
                Monster.gBattleInfoRoot.SetActive(false);
                Destroy(Monster.gBattleInfoRoot);
            }
        }

        /// <summary>
        /// Called by iTween through the name in the blink hash, with values falling from 0.8 to 0,
        /// and sets _Brightness on every material in Monster.lMat.
        /// </summary>
        public override void damageBlinkEffect(float fBrightness)
        {
            foreach (Material mat in Monster.lMat)
            {
                mat.SetFloat("_Brightness", fBrightness);
            }
        }

        /// <summary>
        /// Returns without a popup when any of the three UI references is missing; the check uses
        /// gDamageUI even when another prefab is passed in. Monster.gDamage, txDamage and
        /// rtUITransform point only at the latest popup, and earlier popups still expire on their
        /// own timers.
        /// </summary>
        private void playHUDEvent(GameObject gInstObj, Transform tParent, string sText, float fPosRandomVal, float fLifeTime)
        {
            if (Monster.gDamageUI == null
                || Monster.tChaDamageUI == null
                || Monster.gUIRoot == null)
                return;

            // A range of 0 gives no offset. With 40, x falls in [-40, 40] and y in [-8, 8], as y
            // uses 20% of the range.
            if (fPosRandomVal == 0)
            {
                vDamageUIRandomPos = Vector3.zero;
            }
            else
            {
                vDamageUIRandomPos.x = UnityEngine.Random.Range(-fPosRandomVal, fPosRandomVal);
                vDamageUIRandomPos.y = UnityEngine.Random.Range(-fPosRandomVal * 0.2f, fPosRandomVal * 0.2f);
            }

            // Each popup is a new instance parented under the given root. It is destroyed after
            // its lifetime.
            Monster.gDamage = (GameObject)Instantiate(gInstObj);
            // The prefab must have a Text somewhere under it; that text is replaced with sText.
            Monster.txDamage = Monster.gDamage.transform.GetComponentInChildren<Text>();
            Monster.txDamage.text = sText;

            Monster.rtUITransform = Monster.gDamage.GetComponent<RectTransform>();
            // SetParent keeps world position by default, so scale is reset to one and the anchored
            // position set afterwards to undo any change from re-parenting.
            Monster.gDamage.transform.SetParent(tParent);
            Monster.rtUITransform.localScale = Vector3.one;
            Monster.rtUITransform.anchoredPosition3D = vDamageUIRandomPos;

            // turn off damage UI
            Destroy(Monster.gDamage, fLifeTime);
        }

        /// <summary>
        /// Same popup as playHUDEvent, plus a spell icon found at a fixed child path; the icon is
        /// shown only when the path, its Image and the loaded sprite all exist.
        /// </summary>
        private void playHUDEvent_ImageIcon(GameObject gInstObj, Transform tParent, int index, string sText, float fPosRandomVal, float fLifeTime)
        {
            if (Monster.gDamageUI == null
                || Monster.tChaDamageUI == null
                || Monster.gUIRoot == null)
                return;

            if (fPosRandomVal == 0)
            {
                vDamageUIRandomPos = Vector3.zero;
            }
            else
            {
                vDamageUIRandomPos.x = UnityEngine.Random.Range(-fPosRandomVal, fPosRandomVal);
                vDamageUIRandomPos.y = UnityEngine.Random.Range(-fPosRandomVal * 0.2f, fPosRandomVal * 0.2f);
            }

            Monster.gDamage = (GameObject)Instantiate(gInstObj);
            Monster.txDamage = Monster.gDamage.transform.GetComponentInChildren<Text>();
            Monster.txDamage.text = sText;

            // If the prefab lacks this path, the popup shows text only.
            Transform Image_SpellIconTrans = Monster.gDamage.transform.Find("Animation/Group_SpellSet/Image_SpellIcon");
            if (Image_SpellIconTrans != null)
            {
                Image spelliconImage = Image_SpellIconTrans.gameObject.GetComponent<Image>();
                if (spelliconImage != null)
                {
                    Sprite SprFindIcon = MonoSingleton<AssetManager>.inst.LoadIcon_Spell(index);
                    if (SprFindIcon != null)
                    {
                        spelliconImage.sprite = SprFindIcon;
                        spelliconImage.gameObject.Show();
                    }
                }
            }

            Monster.rtUITransform = Monster.gDamage.GetComponent<RectTransform>();
            Monster.gDamage.transform.SetParent(tParent);
            Monster.rtUITransform.localScale = Vector3.one;
            Monster.rtUITransform.anchoredPosition3D = vDamageUIRandomPos;

            // turn off damage UI
            Destroy(Monster.gDamage, fLifeTime);
        }


        /// <summary>
        /// Offset shared by both popup methods; z is never set, so it stays 0.
        /// </summary>
        Vector3 vDamageUIRandomPos = Vector3.zero;
        /// <summary>
        /// Heal popups have a "+" prefix, no random offset, and a 2 s lifetime.
        /// </summary>
        void playDamageUI_Heal(string sDamageVal)
        {
            playHUDEvent(Monster.gDamageUI_Heal, Monster.gUIRoot_Heal.transform, "+" + sDamageVal, 0f, 2f);
        }

        /// <summary>
        /// Normal and critical damage popups use an offset range of 40 and last 2 s, each under its
        /// own UI root.
        /// </summary>
        void playDamageUI(string sDamageVal)
        {
            playHUDEvent(Monster.gDamageUI, Monster.gUIRoot_Normal.transform, sDamageVal, 40f, 2f);
        }

        void playDamageUI_Critical(string sDamageVal)
        {
            playHUDEvent(Monster.gDamageUI_Critical, Monster.gUIRoot_Critical.transform, sDamageVal, 40f, 2f);
        }


        //playSpellTextUI
        public override void playSpellTextUI(string SpellName, Color inputcolor)
        {
            // Spell text popups last 3 s with no offset.
            playHUDEvent(Monster.gSpellTextUI, Monster.gUIRoot_SpellText.transform, SpellName, 0f, 3f);
        }

        public override void playSpellTextUI_ForBeneficial(int index, string SpellName)
        {
            playHUDEvent_ImageIcon(Monster.gSpellTextUI, Monster.gUIRoot_SpellText.transform, index, SpellName, 0f, 3f);
        }

        public override void playSpellTextUI_ForHarm(int index, string SpellName)
        {
            playHUDEvent_ImageIcon(Monster.gSpellTextUI_Harm, Monster.gUIRoot_SpellText.transform, index, SpellName, 0f, 3f);
        }

        /// <summary>
        /// Accessory text is parented under the critical root rather than the spell text root.
        /// </summary>
        public override void playSpellTextUI_ACC(int index, string AccName)
        {
            playHUDEvent(Monster.gSpellTextUI_ACC, Monster.gUIRoot_Critical.transform, AccName, 0f, 3f);
        }

        public override void playSpellTextUI_Resist(int index, string SpellName)
        {
            playHUDEvent_ImageIcon(Monster.gSpellTextUI_Resist, Monster.gUIRoot_SpellText.transform, index, SpellName, 0f, 3f);
        }

        public override void playSpellTextUI_Immune(int index, string SpellName)
        {
            playHUDEvent_ImageIcon(Monster.gSpellTextUI_Immune, Monster.gUIRoot_SpellText.transform, index, SpellName, 0f, 3f);
        }

        /// <summary>
        /// A GameObject destroyed before the delay ends compares equal to null in Unity, so it is
        /// skipped.
        /// </summary>
        IEnumerator turnoffDamageUI(float fDelay, GameObject goDamageUI)
        {
            yield return new WaitForSeconds(fDelay);

            if (goDamageUI != null)
                goDamageUI.SetActive(false);
        }

        /// <summary>
        /// Works on the latest popup held in Monster.gDamage: after the delay it clears that
        /// popup's text, hides and clears its spell icon, and deactivates it.
        /// </summary>
        IEnumerator turnoffSpellUI(float fDelay, MonsterStatusInfo monster)
        {
            yield return new WaitForSeconds(fDelay);


            if (Monster.gDamage != null)
            {
                Monster.txDamage.text = string.Empty;
                Transform Image_SpellIconTrans = Monster.gDamage.transform.Find("Animation/Group_SpellSet/Image_SpellIcon");

                if (Image_SpellIconTrans != null)
                {

                    Image spelliconImage = Image_SpellIconTrans.gameObject.GetComponent<Image>();
                    if (spelliconImage != null)
                    {
                        spelliconImage.gameObject.Hide();
                        spelliconImage.sprite = null;
                    }
                }

                Monster.gDamage.SetActive(false);
            }
        }

        //==============================Monster_Delete============================//



        //Search Battle Field 
        private bool Search_Current_BattleField()
        {
            // True when a stage controller exists and reports a current battle field.
            bool bFind = false;

            StageController StageContl = GameObjectManager.inst.GetStageContrl();
            if (StageContl != null)
            {

                BattleField Bafield = StageContl.GetCurrentBattleField();
                if (Bafield != null)
                {
                    bFind = true;
                }
            }

            return bFind;
        }

        //Monster spawn function
        IEnumerator SpawnNextMonster()
        {
            // Polls once per frame with no limit until a battle field exists; a coroutine ends
            // when its GameObject is deactivated or destroyed, so the wait does not outlive the
            // object.
            while (Search_Current_BattleField() == false)
            {
                yield return null;
            }

            StageController StageContl = GameObjectManager.inst.GetStageContrl();
            if (StageContl != null)
            {
                BattleField Bafield = StageContl.GetCurrentBattleField();
                if (Bafield != null)
                {
                    // The replacement uses this monster's spawn group, spawn id and data index.
                    Bafield.MonsterSpawn(SPAWN_GROUP_ID, SPAWN_ID, CharDataIndex);
                }
            }
        }

        IEnumerator DeathDestroy(float delay, bool bReaction = false)
        {
            // The target is told to move on at once, before any of the death waits.
            TargetProcessAfterDeath();

            // When a reaction was running at death, collision is turned off 1 s into the teardown
            // instead of in SetDeath.
            if (bReaction == true)
            {
                yield return new WaitForSeconds(1.0f);
                SetColisionON_OFF(false);
            }

            yield return new WaitForSeconds(delay);

            Vector3 DeathEffectPos = this.transform.position;
            DeathEffectPos.y = DeathEffectPos.y + 0.5f;
            // Waits for the death effect to load and show, 0.5 units above the monster.
            yield return StartCoroutine(MonoSingleton<GameObjectManager>.inst.ShowLoadEffect((GameObject returnMonObject) =>
            {
            }, "Monster_Death_01", DeathEffectPos, this.transform.rotation));


            // This monster is removed from its target's attackable list, and TARGET is cleared
            // once the effect has shown.
            if (TARGET != null)
            {
                BaseObject objecttarget = TARGET.gameObject.GetComponent<BaseObject>();

                if (objecttarget != null)
                {
                    objecttarget.RemoveAttackableTarget(this.gameObject);
                }

                TARGET = null;
            }


            // A random pause of 0 to 1 s staggers the burn-out when several monsters die together.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 1.0f));


            // Example with delay 2 and no reaction: about 2 s, plus the effect load, 0 to 1 s, 1.2
            // s of burn and 1.2 s more, passes before deactivation.
            yield return StartCoroutine(playDeathBurnEffect(1.2f));
            yield return new WaitForSeconds(1.2f);
            // Burning is reset to 0 before deactivation, so a reactivated object starts with clean
            // materials.
            DeathBurnEffect(0f);
            // The object is deactivated, not destroyed, which also fires OnDisable and resets the
            // drop-death flag.
            this.gameObject.SetActive(false);

        }

        /// <summary>
        /// Counts fTime down by frame time and writes each value as _Burning; the last value
        /// written may be slightly below 0.
        /// </summary>
        IEnumerator playDeathBurnEffect(float fTime = 1.2f)
        {
            while (fTime > 0f)
            {
                fTime -= Time.deltaTime;
                DeathBurnEffect(fTime);
                yield return null;
            }
        }

        /// <summary>
        /// Writes _Burning on every material in Monster.lMat.
        /// </summary>
        void DeathBurnEffect(float fVal)
        {
            for (int i = 0; i < Monster.lMat.Count; i++)
            {
                Monster.lMat[i].SetFloat("_Burning", fVal);
            }
        }

        /// <summary>
        /// Tweens _Burning up from 0 to 1.2 over fTime, the reverse of the death burn's countdown.
        /// </summary>
        void playReviveBurnEffect(float fTime)
        {
            Hashtable itweenHash_Burn = iTween.Hash(
                                "from", 0f,
                                "to", 1.2f,
                                "onupdatetarget", this.gameObject,
                                "onupdate", "DeathBurnEffect",
                                "easetype", iTween.EaseType.linear,
                                "time", fTime,
                                "oncompletetarget", this.gameObject);
            iTween.ValueTo(this.gameObject, itweenHash_Burn);
        }


        /// <summary>
        /// Asks the current target to pick its next target; TARGET itself stays set until
        /// DeathDestroy clears it.
        /// </summary>
        private void TargetProcessAfterDeath()
        {
            if (TARGET != null)
            {
                BaseObject objecttarget = TARGET.gameObject.GetComponent<BaseObject>();

                if (objecttarget != null)
                {
                    objecttarget.NextTarget();
                }
            }
        }

        /// <summary>
        /// Sets _RimStrength on every material in Monster.lMat.
        /// </summary>
        void SetMatRimStrength(float fRimStrength)
        {
            foreach (Material mat in Monster.lMat)
            {
                mat.SetFloat("_RimStrength", fRimStrength);
            }
        }

        /// <summary>
        /// Drag pulse after a drop: after 1 s, drag 50 for 0.1 s, then drag 0 for 1 s, and finally
        /// 1.5. MidKnockBack can stop it by name at any step, leaving whatever drag was last set.
        /// </summary>
        IEnumerator DropReAction()
        {
            yield return new WaitForSeconds(1f);
            RIGID_BODY.drag = 50;
            yield return new WaitForSeconds(0.1f);
            RIGID_BODY.drag = 0;
            yield return new WaitForSeconds(1f);
            RIGID_BODY.drag = 1.5f;
        }

        /// <summary>
        /// Without an agent it returns before touching the UI. Otherwise it places and shows the HP
        /// bar and battle info root, turns on the agent and collision, and applies fixed agent
        /// settings with a default speed of 2.
        /// </summary>
        public void InitMonsterNavMeshAgent(float Speed = 2.0f)
        {
            if (NAVIAGENT == null)
                return;

            // Gui 
            Show_HP_Bar();


            // The HP bar is reset to unit scale at the local origin.
            if (Monster.gHPBar)
            {
                Monster.gHPBar.SetActive(true);
                Monster.gHPBar.transform.localScale = Vector3.one;
                Monster.gHPBar.transform.localPosition = Vector3.zero;
            }

            if (Monster.gBattleInfoRoot)
            {
                Monster.gBattleInfoRoot.SetActive(true);
                Monster.gBattleInfoRoot.transform.localScale = Vector3.one;
            }


            SetNavAgent_ONOFF(true);
            SetColisionON_OFF(true);

            NAVIAGENT.radius = 0.8f;
            NAVIAGENT.speed = Speed;
            // An acceleration of 500 brings the agent to full speed almost at once.
            NAVIAGENT.acceleration = 500f;
            NAVIAGENT.angularSpeed = 600;
            NAVIAGENT.stoppingDistance = 0f;
            NAVIAGENT.autoTraverseOffMeshLink = false;
            NAVIAGENT.autoBraking = true;
            NAVIAGENT.autoRepath = false;
            NAVIAGENT.height = 2.0f;

            // With no obstacle avoidance, the agent makes no effort to steer around other agents.
            NAVIAGENT.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
            NAVIAGENT.avoidancePriority = 1;
        }


        /// <summary>
        /// Changes only the agent speed; the other settings from InitMonsterNavMeshAgent stay as
        /// they are.
        /// </summary>
        public override void SetMoveSpeed(float move = 2.0f)
        {
            if (NAVIAGENT != null)
            {
                NAVIAGENT.speed = move;
            }
        }

        /// <summary>
        /// Initializes the AI with this object's kind and its own BaseObject.
        /// </summary>
        public override void SetObjectAI()
        {
            if (AI != null)
            {
                AI.InitAI(OBJECTKIND, gameObject.GetComponent<BaseObject>());
            }
        }


        /// <summary>
        /// This wrapper and the ones below forward to the AI and do nothing when AI is missing.
        /// </summary>
        public override void CombatAutoFunc(bool bFlag)
        {
            if (AI != null)
            {
                AI.SetAICombatAuto(bFlag);
            }
        }

        public override void CombatAutoWithSkillFunc(bool bFlag)
        {
            if (AI != null)
            {
                AI.SetAICombatAutoWithSkill(bFlag);
            }
        }

        public void Set_Destination_In_CombatAuto()
        {
            if (AI != null)
            {
                AI.Search_AI_Target();
            }
        }

        public void Set_SkillSlotInfo_For_CombatAuto()
        {
            if (AI != null)
            {
                AI.Set_SkillSlotInfo();
            }
        }

        public void Set_Attack_Start()
        {
            if (AI != null)
            {
                AI.Set_Attack_Start();
            }
        }

        public void Set_Attack_End()
        {
            if (AI != null)
            {
                AI.Set_Attack_End();
            }
        }

        /// <summary>
        /// Returns false when there is no AI; otherwise returns whatever the AI reports.
        /// </summary>
        public bool Insert_SkillSlot_Manual(SKILL_SLOT Slot)
        {
            if (AI != null)
            {
                return AI.Set_SkillSlot_Manual(Slot);
            }
            return false;
        }


        /// <summary>
        /// The cooldown methods below forward to the skill slot component and do nothing when it is
        /// missing.
        /// </summary>
        public override void Reset_All_Skill_CoolTime()
        {
            if (MONSTER_SKILL_SLOT == null)
                return;

            MONSTER_SKILL_SLOT.Reset_All_Skill_CoolTime();
        }


        public override void Set_All_Skill_CoolTime()
        {
            if (MONSTER_SKILL_SLOT == null)
                return;

            MONSTER_SKILL_SLOT.Set_All_Skill_CoolTime();
        }

        /// <summary>
        /// Casts the int to MON_SKILL_SLOT and returns 0 when there is no skill slot component.
        /// </summary>
        public override float GetSkillCoolTime(int _slot)
        {
            if (MONSTER_SKILL_SLOT == null)
                return 0;

            return MONSTER_SKILL_SLOT.GetSkillCoolTime((MON_SKILL_SLOT)_slot);
        }

        /// <summary>
        /// The SKILL_SLOT value, NONE by default, is passed on as its int value.
        /// </summary>
        public override void Reset_All_Skill_CoolTime(eWeaponGroup inputWeaponGroup, int Count, SKILL_SLOT SkillSlot = SKILL_SLOT.NONE)
        {
            if (MONSTER_SKILL_SLOT == null)
                return;

            int slot = (int)SkillSlot;

            MONSTER_SKILL_SLOT.Reset_All_Skill_CoolTime(inputWeaponGroup, Count, slot);
        }


        /// <summary>
        /// Forwards the spell, percent and running-skill flag unchanged.
        /// </summary>
        public override void Insert_AddTime_To_SkillInfo(SPELL_TYPE_INDEX SpellIndex, float PercentValue, bool bRunningSkill)
        {
            if (MONSTER_SKILL_SLOT == null)
                return;

            MONSTER_SKILL_SLOT.Insert_AddTime_To_SkillInfo(SpellIndex, PercentValue, bRunningSkill);
        }

        public override void Release_AddTime_InSkillInfo()
        {
            if (MONSTER_SKILL_SLOT == null)
                return;

            MONSTER_SKILL_SLOT.Release_AddTime_InSkillInfo();
        }

        public override void Insert_ReduceTime_To_SkillInfo(SPELL_TYPE_INDEX SpellIndex, float PercentValue, bool bRunningSkill = true)
        {
            if (MONSTER_SKILL_SLOT == null)
                return;

            MONSTER_SKILL_SLOT.Insert_ReduceTime_To_SkillInfo(SpellIndex, PercentValue, bRunningSkill);
        }

        public override void Release_ReduceTime_InSkillInfo()
        {
            if (MONSTER_SKILL_SLOT == null)
                return;

            MONSTER_SKILL_SLOT.Release_ReduceTime_InSkillInfo();
        }

        /// <summary>
        /// Removes the monster with no reward, no trace and no replacement spawn.
        /// </summary>
        public void Destory_For_Remain_Monster()
        {
            StartCoroutine(Direct_Destory_Monster());
        }

        /// <summary>
        /// Turns collision off, waits for the death effect, starts the 1.2 s burn without waiting
        /// on it, and destroys the object 0.5 s later.
        /// </summary>
        public IEnumerator Direct_Destory_Monster()
        {
            SetColisionON_OFF(false);

            Vector3 DeathEffectPos = this.transform.position;
            DeathEffectPos.y = DeathEffectPos.y + 0.5f;
            yield return StartCoroutine(MonoSingleton<GameObjectManager>.inst.ShowLoadEffect((GameObject returnMonObject) =>
            {
            }, "Monster_Death_01", DeathEffectPos, this.transform.rotation));


            // Not awaited, so the burn is cut off when Destroy runs, with about 0.7 s of its
            // countdown left.
            StartCoroutine(playDeathBurnEffect(1.2f));
            yield return new WaitForSeconds(0.5f);
            Destroy(this.gameObject);
        }

    }
}
