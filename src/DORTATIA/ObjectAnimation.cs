/*
 * Wraps the Animator on this GameObject. Awake caches the Animator and builds three hash tables
 * indexed by enum: state hashes, parameter hashes and transition hashes. It then places an
 * AnimatorOverrideController over the existing controller. Callers set and read parameters through
 * the enum-based SetAnim and Get methods, swap clips through SetAnimationClip, and get timings
 * from the original clips held by the override controller.
 */
using UnityEngine;

namespace DORTATIA
{
    public class ObjectAnimation : MonoBehaviour
    {
        int[] _AniHash;
        int[] _AniFlagHash;
        int[] _AniTransition;

        /// <summary>
        /// Same hash as the Idle__Attack01 entry that Awake stores in _AniTransition.
        /// </summary>
        int hash_IdleMove2Attack01 = Animator.StringToHash("Base Layer.IdleMove -> Attack.Attack01");
        /// <summary>
        /// Same hash as the Attack01__Idle entry in _AniTransition.
        /// </summary>
        int hash_2Attack012IdleMove = Animator.StringToHash("Attack.Attack01 -> Base Layer.IdleMove");

        /// <summary>
        /// Public, and filled in Awake from the Animator on the same GameObject; most wrappers
        /// below return early when it is null.
        /// </summary>
        public Animator anim;
        /// <summary>
        /// Set in Awake to wrap the Animator's original controller; clip swaps and clip-length
        /// lookups go through it.
        /// </summary>
        AnimatorOverrideController overrideController;

        public AnimatorStateInfo currentBaseState;
        AnimatorTransitionInfo currentTransition;

        /// <summary>
        /// Read-only view of the same Animator as the public anim field.
        /// </summary>
        public Animator ANIM
        {
            get
            {
                return anim;
            }
        }

        // Use this for initialization
        void Awake()
        {
            anim = GetComponent<Animator>();

            // Only IdleMove has a state hash. Every other clip reads 0, which GetStateHash returns
            // as is.
            _AniHash = new int[(int)ANIMAION_CLIP.Max];
            _AniHash[(int)ANIMAION_CLIP.Spawn] = 0;
            _AniHash[(int)ANIMAION_CLIP.IdleMove] = Animator.StringToHash("Base Layer.IdleMove");
            _AniHash[(int)ANIMAION_CLIP.Attack01] = 0;
            _AniHash[(int)ANIMAION_CLIP.Attack02] = 0;
            _AniHash[(int)ANIMAION_CLIP.Attack03] = 0;
            _AniHash[(int)ANIMAION_CLIP.PreSkill_A] = 0;
            _AniHash[(int)ANIMAION_CLIP.PreSkill_B] = 0;
            _AniHash[(int)ANIMAION_CLIP.PreSkill_C] = 0;
            _AniHash[(int)ANIMAION_CLIP.Skill_A] = 0;
            _AniHash[(int)ANIMAION_CLIP.Skill_B] = 0;
            _AniHash[(int)ANIMAION_CLIP.Skill_C] = 0;
            _AniHash[(int)ANIMAION_CLIP.Skill_D] = 0;
            _AniHash[(int)ANIMAION_CLIP.Skill_E] = 0;
            _AniHash[(int)ANIMAION_CLIP.Skill_F] = 0;
            _AniHash[(int)ANIMAION_CLIP.KBLoop] = 0;
            _AniHash[(int)ANIMAION_CLIP.KBBounce] = 0;
            _AniHash[(int)ANIMAION_CLIP.KBStand] = 0;
            _AniHash[(int)ANIMAION_CLIP.IdleAct] = 0;
            _AniHash[(int)ANIMAION_CLIP.Damage] = 0;
            _AniHash[(int)ANIMAION_CLIP.Death] = 0;
            _AniHash[(int)ANIMAION_CLIP.None] = 0;

            // Parameter hashes indexed by ANIMATION. Animator.StringToHash gives the same int for
            // the same name, so hashing each name once here saves work on every SetAnim and Get
            // call.
            _AniFlagHash = new int[(int)ANIMATION.Max];
            _AniFlagHash[(int)ANIMATION.none] = 0;
            _AniFlagHash[(int)ANIMATION.Speed] = Animator.StringToHash("Speed");
            _AniFlagHash[(int)ANIMATION.Attack] = Animator.StringToHash("Attack");
            _AniFlagHash[(int)ANIMATION.PreSkill_A] = Animator.StringToHash("PreSkill_A");
            _AniFlagHash[(int)ANIMATION.PreSkill_B] = Animator.StringToHash("PreSkill_B");
            _AniFlagHash[(int)ANIMATION.PreSkill_C] = Animator.StringToHash("PreSkill_C");
            _AniFlagHash[(int)ANIMATION.PreSkill_D] = Animator.StringToHash("PreSkill_D");
            _AniFlagHash[(int)ANIMATION.PreSkill_E] = Animator.StringToHash("PreSkill_E");
            _AniFlagHash[(int)ANIMATION.PreSkill_F] = Animator.StringToHash("PreSkill_F");
            _AniFlagHash[(int)ANIMATION.Skill_A] = Animator.StringToHash("Skill_A");
            _AniFlagHash[(int)ANIMATION.Skill_B] = Animator.StringToHash("Skill_B");
            _AniFlagHash[(int)ANIMATION.Skill_C] = Animator.StringToHash("Skill_C");
            _AniFlagHash[(int)ANIMATION.Skill_D] = Animator.StringToHash("Skill_D");
            _AniFlagHash[(int)ANIMATION.Skill_E] = Animator.StringToHash("Skill_E");
            _AniFlagHash[(int)ANIMATION.Skill_F] = Animator.StringToHash("Skill_F");
            _AniFlagHash[(int)ANIMATION.Knockback] = Animator.StringToHash("Knockback");
            _AniFlagHash[(int)ANIMATION.KnockbackStand] = Animator.StringToHash("KnockbackStand");
            _AniFlagHash[(int)ANIMATION.KnockbackBounce] = Animator.StringToHash("KnockbackBounce");
            _AniFlagHash[(int)ANIMATION.IdleAct] = Animator.StringToHash("IdleAct");
            _AniFlagHash[(int)ANIMATION.Damage] = Animator.StringToHash("Damage");
            _AniFlagHash[(int)ANIMATION.Death] = Animator.StringToHash("Death");
            _AniFlagHash[(int)ANIMATION.Stun] = Animator.StringToHash("Stun");
            _AniFlagHash[(int)ANIMATION.AttackID] = Animator.StringToHash("AttackID");

            // Each string is the full "source -> destination" path form that Animator.StringToHash
            // is given here; IsTransition compares incoming hashes against this table.
            _AniTransition = new int[(int)ANIMATION_TRANSITION.Max];
            _AniTransition[(int)ANIMATION_TRANSITION.Spawn__Idle] = Animator.StringToHash("Base Layer.Spawn -> Base Layer.IdleMove");
            _AniTransition[(int)ANIMATION_TRANSITION.Idle__Attack01] = Animator.StringToHash("Base Layer.IdleMove -> Attack.Attack01");
            _AniTransition[(int)ANIMATION_TRANSITION.Attack01__Idle] = Animator.StringToHash("Attack.Attack01 -> Base Layer.IdleMove");
            _AniTransition[(int)ANIMATION_TRANSITION.Attack02__Idle] = Animator.StringToHash("Attack.Attack02 -> Base Layer.IdleMove");
            _AniTransition[(int)ANIMATION_TRANSITION.Attack03__Idle] = Animator.StringToHash("Attack.Attack03 -> Base Layer.IdleMove");
            _AniTransition[(int)ANIMATION_TRANSITION.Attack01__Attack02] = Animator.StringToHash("Attack.Attack01 -> Attack.Attack02");
            _AniTransition[(int)ANIMATION_TRANSITION.Attack02__Attack03] = Animator.StringToHash("Attack.Attack02 -> Attack.Attack03");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__Damage] = Animator.StringToHash("AnyState -> Base Layer.Damage");
            _AniTransition[(int)ANIMATION_TRANSITION.Damage__Idle] = Animator.StringToHash("Base Layer.Damage -> Base Layer.IdleMove");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__Death] = Animator.StringToHash("AnyState -> Base Layer.Death");
            _AniTransition[(int)ANIMATION_TRANSITION.Idle__IdleAct] = Animator.StringToHash("Base Layer.IdleMove -> Base Layer.IdleAct");
            _AniTransition[(int)ANIMATION_TRANSITION.IdleAct__Idle] = Animator.StringToHash("Base Layer.IdleAct -> Base Layer.IdleMove");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__KBLoop] = Animator.StringToHash("AnyState -> Knockback.KBLoop");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__KBBounce] = Animator.StringToHash("AnyState -> Knockback.KBBounce");
            _AniTransition[(int)ANIMATION_TRANSITION.KBLoop__KBBounce] = Animator.StringToHash("Knockback.KBLoop -> Knockback.KBBounce");
            _AniTransition[(int)ANIMATION_TRANSITION.KBBounce__KBStand] = Animator.StringToHash("Knockback.KBBounce -> Knockback.KBStand");
            _AniTransition[(int)ANIMATION_TRANSITION.KBStand__Idle] = Animator.StringToHash("Knockback.KBStand -> Base Layer.IdleMove");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__PreSkillA] = Animator.StringToHash("AnyState -> Skill_A.PreSkill_A");
            _AniTransition[(int)ANIMATION_TRANSITION.PreSkillA__SkillA] = Animator.StringToHash("Skill_A.PreSkill_A -> Skill_A.Skill_A");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__SkillA] = Animator.StringToHash("AnyState -> Skill_A.Skill_A");
            _AniTransition[(int)ANIMATION_TRANSITION.SkillA__Idle] = Animator.StringToHash("Skill_A.Skill_A -> Base Layer.IdleMove");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__PreSkillB] = Animator.StringToHash("AnyState -> Skill_B.PreSkill_B");
            _AniTransition[(int)ANIMATION_TRANSITION.PreSkillB__SkillB] = Animator.StringToHash("Skill_B.PreSkill_B -> Skill_B.Skill_B");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__SkillB] = Animator.StringToHash("AnyState -> Skill_B.Skill_B");
            _AniTransition[(int)ANIMATION_TRANSITION.SkillB__Idle] = Animator.StringToHash("Skill_B.Skill_B -> Base Layer.IdleMove");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__PreSkillC] = Animator.StringToHash("AnyState -> Skill_C.PreSkill_C");
            _AniTransition[(int)ANIMATION_TRANSITION.PreSkillC__SkillC] = Animator.StringToHash("Skill_C.PreSkill_C -> Skill_C.Skill_C");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__SkillC] = Animator.StringToHash("AnyState -> Skill_C.Skill_C");
            _AniTransition[(int)ANIMATION_TRANSITION.SkillC__Idle] = Animator.StringToHash("Skill_C.Skill_C -> Base Layer.IdleMove");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__PreSkillD] = Animator.StringToHash("AnyState -> Skill_D.PreSkill_D");
            _AniTransition[(int)ANIMATION_TRANSITION.PreSkillD__SkillD] = Animator.StringToHash("Skill_D.PreSkill_D -> Skill_D.Skill_D");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__SkillD] = Animator.StringToHash("AnyState -> Skill_D.Skill_D");
            _AniTransition[(int)ANIMATION_TRANSITION.SkillD__Idle] = Animator.StringToHash("Skill_D.Skill_D -> Base Layer.IdleMove");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__PreSkillE] = Animator.StringToHash("AnyState -> Skill_E.PreSkill_E");
            _AniTransition[(int)ANIMATION_TRANSITION.PreSkillE__SkillE] = Animator.StringToHash("Skill_E.PreSkill_E -> Skill_E.Skill_E");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__SkillE] = Animator.StringToHash("AnyState -> Skill_E.Skill_E");
            _AniTransition[(int)ANIMATION_TRANSITION.SkillE__Idle] = Animator.StringToHash("Skill_E.Skill_E -> Base Layer.IdleMove");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__PreSkillF] = Animator.StringToHash("AnyState -> Skill_F.PreSkill_F");
            _AniTransition[(int)ANIMATION_TRANSITION.PreSkillF__SkillF] = Animator.StringToHash("Skill_F.PreSkill_F -> Skill_F.Skill_F");
            _AniTransition[(int)ANIMATION_TRANSITION.Any__SkillF] = Animator.StringToHash("AnyState -> Skill_F.Skill_F");
            _AniTransition[(int)ANIMATION_TRANSITION.SkillF__Idle] = Animator.StringToHash("Skill_F.Skill_F -> Base Layer.IdleMove");

            // The original controller is read into the override before the Animator is pointed at
            // the override. Reversing these two lines would make the override wrap itself.
            overrideController = new AnimatorOverrideController();
            overrideController.runtimeAnimatorController = anim.runtimeAnimatorController;
            anim.runtimeAnimatorController = overrideController;
        }

        // Use this for initialization
        void Start()
        {
            DataManager pkDataManager = MonoSingleton<DataManager, DontDestroyable>.inst;
        }

        // SetBool
        public void SetAnim(ANIMATION inputAni, bool inputBool = true)
        {
            if (anim == null) return;

            // The argument's type picks among the three overloads: SetAnim(ANIMATION.Death, true)
            // sets a bool, SetAnim(ANIMATION.AttackID, 2) an integer and SetAnim(ANIMATION.Speed,
            // 2f) a float, so the literal must match the parameter's type in the controller.
            anim.SetBool(_AniFlagHash[(int)inputAni], inputBool);
        }

        // SetInteger
        public void SetAnim(ANIMATION inputAni, int inputint = 0)
        {
            if (anim == null) return;

            anim.SetInteger(_AniFlagHash[(int)inputAni], inputint);
        }

        // SetFloat
        public void SetAnim(ANIMATION inputAni, float inputfloat = 1f)
        {
            if (anim == null) return;

            anim.SetFloat(_AniFlagHash[(int)inputAni], inputfloat);
        }

        // GetBool
        public bool GetAnimBool(ANIMATION inputAni)
        {
            if (anim == null) return false;

            return anim.GetBool(_AniFlagHash[(int)inputAni]);
        }

        // GetInteger
        public int GetAnimInt(ANIMATION inputAni)
        {
            if (anim == null) return 0;

            return anim.GetInteger(_AniFlagHash[(int)inputAni]);
        }

        // GetFloat
        public float GetAnimFloat(ANIMATION inputAni)
        {
            if (anim == null) return 0;

            return anim.GetFloat(_AniFlagHash[(int)inputAni]);
        }

        // PlayRootMotion
        public void PlayRootMotion(bool inputBool)
        {
            if (anim == null) return;

            // With root motion on, clip movement drives the transform; off, the clip plays in
            // place.
            anim.applyRootMotion = inputBool;
        }

        // GetAniStateInfo
        public AnimatorStateInfo GetAniStateInfo(int index = 0)
        {
            // No null check here, unlike the setters; it needs anim to be set.
            return anim.GetCurrentAnimatorStateInfo(index);
        }

        // GetTransitionInfo
        public AnimatorTransitionInfo GetTransitionInfo(int index = 0)
        {
            return anim.GetAnimatorTransitionInfo(index);
        }

        // GetStateHash
        public int GetStateHash(ANIMAION_CLIP ani)
        {
            // Gives 0 for every clip except IdleMove, as set up in Awake.
            return _AniHash[(int)ani];
        }

        // GetTransitionHash
        public int GetTransitionHash(ANIMATION_TRANSITION anitransition)
        {
            return _AniTransition[(int)anitransition];
        }


        /// <summary>
        /// The original clip's name is the controller's, made from pos: Attack01 is "Attack_001",
        /// and every other member X is "X_001" (e.g. "KBLoop_001"). A null Clip is ignored, so it
        /// never clears an override.
        /// </summary>
        public void SetAnimationClip( ANIMAION_CLIP pos , AnimationClip Clip )
        {
            if( Clip == null )
            {
                return;
            }
            if (overrideController != null)
            {
                string name = pos.ToString();
                // A name ending in a digit has its last two characters treated as a number and
                // padded to three digits: "Attack02" becomes "Attack" + "_0" + "02" =
                // "Attack_002". The indexer replaces the clip whose original name matches that
                // key.
                overrideController[char.IsDigit(name[name.Length - 1]) ? name.Substring(0, name.Length - 2) + "_0" + name.Substring(name.Length - 2) : name + "_001"] = Clip;
            }
        }

        /// <summary>
        /// Linear scan over every stored transition hash; true if inputHash equals any of them.
        /// </summary>
        public bool IsTransition(int inputHash)
        {
            foreach (int i in _AniTransition)
            {
                if (i == inputHash)
                {
                    return true;
                }
            }
            return false;
        }

        public float GetNormalAttackTime()
        {
            float time = 1.0f;

            if (overrideController == null)
            {
                return time;
            }

            // Reads the original clip's length, not the override, so swapped clips do not change
            // the timing. Returns 1 second when there is no override controller or no Attack_001.
            AnimationClip Aniclip = GetOrignalAniClip("Attack_001");
            if (Aniclip != null)
            {
                time = Aniclip.length;
            }

            return time;
        }

        /// <summary>
        /// Starts from Attack_001, so a slot value outside SLOT_0 to SLOT_2 falls back to the first
        /// attack. A missing clip keeps the 1-second default.
        /// </summary>
        public float GetNormalAttackTime(NORMAL_ATTACK_SLOT slot)
        {
            float time = 1.0f;

            if (overrideController == null)
            {
                return time;
            }

            AnimationClip Aniclip = GetOrignalAniClip("Attack_001");
            switch (slot)
            {
                case NORMAL_ATTACK_SLOT.SLOT_0: Aniclip = GetOrignalAniClip("Attack_001"); break;
                case NORMAL_ATTACK_SLOT.SLOT_1: Aniclip = GetOrignalAniClip("Attack_002"); break;
                case NORMAL_ATTACK_SLOT.SLOT_2: Aniclip = GetOrignalAniClip("Attack_003"); break;
            }

         

             if (Aniclip != null)
             {
                 time = Aniclip.length;
             }
             return time;
           
        }


        /// <summary>
        /// Returns 0 when Attack_001 is not found, unlike GetNormalAttackTime, which falls back to
        /// 1 second.
        /// </summary>
        public float GetFirstAttackAniTime()
        {
            AnimationClip attack1Clip = GetOrignalAniClip("Attack_001");

            if (attack1Clip != null)
            {
                return attack1Clip.length;
            }
            else
            {
                return 0.0f;
            }
        }

        public float GetSecondAttackAniTime()
        {
            AnimationClip attack2Clip = GetOrignalAniClip("Attack_002");
            if (attack2Clip != null)
            {
                return attack2Clip.length;
            }
            else
            {
                return 0.0f;
            }
        }

        public float GetThirdAttackAniTime()
        {
            AnimationClip attack3Clip = GetOrignalAniClip("Attack_003");
            if (attack3Clip != null)
            {
                return attack3Clip.length;
            }
            else
            {
                return 0.0f;
            }
        }

        /// <summary>
        /// Returns the first override pair whose original clip has this exact name, or null. It
        /// reads overrideController without a null check, so it relies on Awake having set it.
        /// </summary>
        AnimationClip GetOrignalAniClip(string inputAniname)
        {
            AnimationClipPair[] clipPair = overrideController.clips;
            for (int i = 0; i < clipPair.Length; i++)
            {
                if (clipPair[i].originalClip.name == inputAniname)
                {
                    return clipPair[i].originalClip;
                }
            }
            return null;
        }

        /// <summary>
        /// Changes playback speed for the whole Animator, not just one state.
        /// </summary>
        public void SetAnimatorSpeed(float Speed)
        {
           
            if (anim != null)
            {
                anim.speed = Speed;
            }
        }


        /// <summary>
        /// Unity's CrossFade takes a duration normalized to the state's length, so 0 switches at
        /// once and 0.25 blends over a quarter of the state.
        /// </summary>
        public void SetAniState(string anistate, float transitionTime = 0f)
        {
            anim.CrossFade(anistate, transitionTime);
        }

        public void SetIdleState(float transitionTime = 0f)
        {
            // Uses the same full path that Awake hashes for the IdleMove state.
            anim.CrossFade("Base Layer.IdleMove", transitionTime);
        }

        /// <summary>
        /// Without the override controller it returns the 3-second default. Otherwise it adds the
        /// three knockback clip lengths and counts a missing clip as 0: 0.8 + 0.5 + 0.7 gives 2.0,
        /// and all three missing gives 0, not 3.
        /// </summary>
        public float GetKockbackTime()
        {
            float time = 3.0f;

            if (overrideController == null)
            {
                return time;
            }

            AnimationClip KBLoop = GetOrignalAniClip("KBLoop_001");
            AnimationClip KBBounce = GetOrignalAniClip("KBBounce_001");
            AnimationClip KBStand = GetOrignalAniClip("KBStand_001");

            return (KBLoop != null ? KBLoop.length : 0f) + (KBBounce != null ? KBBounce.length : 0f) + (KBStand != null ? KBStand.length : 0f);
        }

    }
}
