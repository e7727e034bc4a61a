/*
 * Wraps a monster's Animator in an AnimatorOverrideController so its original clips can be looked
 * up by name, and reports clip lengths as attack, knockback, skill and death timings. Awake
 * installs the override controller, and FixedUpdate caches layer 0's state and transition each
 * physics step. Each timing method falls back to a fixed value when the controller or the clip is
 * missing.
 */
using UnityEngine;
using System.Linq;

public class ObjectAnimationMonster : MonoBehaviour
{
    public Animator anim;
    public AnimatorStateInfo currentBaseState;           // 현애니메이션 받아옴
    public AnimatorTransitionInfo currentTransition;     // 현 애니메이션 전이상태

    AnimatorOverrideController overrideController;

    /// <summary>
    /// Animator.StringToHash values of full transition names, computed for each instance when it is
    /// created.
    /// </summary>
    public int iTranHashAttAToIdle = Animator.StringToHash("Base Layer.Attack_A -> Base Layer.IdleMove");
    public int iTranHashAttBToIdle = Animator.StringToHash("Base Layer.Attack_B -> Base Layer.IdleMove");
    public int iTranHashAttCToIdle = Animator.StringToHash("Base Layer.Attack_C -> Base Layer.IdleMove");
    public int iTranHashAttDToIdle = Animator.StringToHash("Base Layer.Attack_D -> Base Layer.IdleMove");
    public int iTranHashAnyStateToKnockback = Animator.StringToHash("AnyState -> Knockback.KBLoop");
    public int iTranHashKnockbackToIdle = Animator.StringToHash("Knockback.KBStand -> Base Layer.IdleMove");
    public int iTranHashAnyToDamage = Animator.StringToHash("AnyState -> Base Layer.Damage");
    public int iTranHashDamageToIdle = Animator.StringToHash("Base Layer.Damage -> Base Layer.IdleMove");


    void Awake()
    {
        anim = gameObject.GetComponent<Animator>();

        // The override wraps the existing controller, so the same animations play while its clip
        // list becomes available to GetOrignalAniClip.
        overrideController = new AnimatorOverrideController();
        overrideController.runtimeAnimatorController = anim.runtimeAnimatorController;

        anim.runtimeAnimatorController = overrideController;
    }

    void FixedUpdate()
    {
        currentBaseState = GetAniStateInfo(0);       // 괄호안의 숫자는 레이어번호
        currentTransition = GetTransitionInfo(0);

    }


    public AnimatorStateInfo GetAniStateInfo(int index = 0)
    {
        return anim.GetCurrentAnimatorStateInfo(index); //레이어의 인덱스번호
    }

    public AnimatorTransitionInfo GetTransitionInfo(int index = 0)
    {
        return anim.GetAnimatorTransitionInfo(index);
    }

    public float GetSkillAttackTime()
    {
        // Stays 1 second when there is no override controller or no clip with that original name.
        float fTime = 1.0f;

        if(null == overrideController)
        {
            return fTime;
        }

        AnimationClip clip = GetOrignalAniClip("Attack_001");      
        if (null != clip)
        {
            fTime = clip.length;
        }

        return fTime;
    }

    public float GetKockbackTime()
    {
        float fTime = 3f;

        if (null == overrideController)
        {
            return fTime;
        }


        AnimationClip clip0 = GetOrignalAniClip("KBLoop_001");
        AnimationClip clip1 = GetOrignalAniClip("KBBounce_001");
        AnimationClip clip2 = GetOrignalAniClip("KBStand_001");


        // Missing clips count as 0 here, so if the controller exists but none of the three clips
        // is found, the result is 0, not the 3 second default.
        return (null != clip0 ? clip0.length : 0f) + (null != clip1 ? clip1.length : 0f) + (null != clip2 ? clip2.length : 0f);
    }

    AnimationClip GetOrignalAniClip(string inputAniname)
    {
        // Searches the clips by original name in order; the first match wins, and null means no
        // match.
        for (int i = 0; i < overrideController.clips.Length; i++)
        {
            if (overrideController.clips[i].originalClip.name == inputAniname)
            {
                return overrideController.clips[i].originalClip;
            }
        }
        return null;
    }


    public float Get_SkillAnimation_Time(string AniName)
    {
        float fTime = 0.0f;

        // Returns -1 when there is no controller or the name is empty, 0 when no clip matches, and
        // the clip length otherwise.
        if (null == overrideController)
        {
            return -1f;
        }

        if (AniName.Length <= 0)
            return -1.0f;

        AnimationClip clip = GetOrignalAniClip(AniName);
        if (null != clip)
        {
            fTime = clip.length;
        }

        return fTime;
    }

    public void SetAnimatorSpeed(float Speed)
    {
        if (null != anim)
            anim.speed = Speed;
    }

    public float GetDeathTime()
    {
        float fTime = 1.0f;

        AnimationClip clip = GetOrignalAniClip("Death_001");
        if (null != clip)
        {
            fTime = clip.length;
        }

        // Ends the death wait half a second before the clip does but never under 1 second: a 2.0
        // clip gives 1.5, and a 1.2 clip or a missing clip gives 1.
        return Mathf.Max(1, fTime - 0.5f);
    }

}
