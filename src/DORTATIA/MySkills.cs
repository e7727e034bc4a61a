using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    /// <summary>
    /// 시전 되는 스킬(서버에서 계산을 끝마치고 클라에게 알려주는 스킬)
    /// <para>이 스킬들은 캐리터 계산후 스킬. NONE KEEP</para>
    /// </summary>
    public class FlexibleCoolTime
    {
        public SPELL_TYPE_INDEX SpellIndex;
        public float fValue;
        public bool bFirstAdd;

        public FlexibleCoolTime()
        {
            // Max marks "no spell set"; a new entry adds no time until fValue is filled in.
            SpellIndex = SPELL_TYPE_INDEX.Max;
            fValue = 0.0f;
            bFirstAdd = false;
        }
    }

    public class NormalAttackSlot
    {
        /// <summary>
        /// 애니메이션 동작시간
        /// </summary>
        public ObscuredFloat time;

        /// <summary>
        /// 스킬 인덱스
        /// </summary>
        public ObscuredInt Skillindex;
        /// <summary>
        /// skill 사용가능한 최대 범위
        /// </summary>
        public ObscuredFloat MaxRange;

        /// <summary>
        /// 스킬 액션
        /// </summary>
        public GameActionSkill _skillAction = null;

        /// <summary>
        /// 스킬 시작을 눌럿는지에 대한 변수
        /// 시간값 날라가는게 없어서 트리거가 필요함
        /// </summary>
        public ObscuredFloat fStartSkillTime;

        /// <summary>
        /// 쿨타임(서버에서 들어옴)
        /// </summary>
        public ObscuredFloat CoolTime;

        /// <summary>
        /// 동적으로 변하는 시간값
        /// </summary>
        public System.Collections.Generic.List<FlexibleCoolTime> AddTimeList;
        public System.Collections.Generic.List<FlexibleCoolTime> ReduceTimeList;

        /// <summary>
        /// 첫번째 기본 공격 쿨타임
        /// </summary>
        public ObscuredFloat fFirst_NormalAttack_time;
        /// <summary>
        /// 두번째 기본공격 쿨타임
        /// </summary>
        public ObscuredFloat fSecond_NormalAttack_time;
        /// <summary>
        /// 세번째 기본공격 쿨타임
        /// </summary>
        public ObscuredFloat fThird_NormalAttack_time;

        public NormalAttackSlot()
        {
            fFirst_NormalAttack_time = 0.0f;
            fSecond_NormalAttack_time = 0.0f;
            fThird_NormalAttack_time = 0.0f;

            // The lists are created here so callers can add to them without a null check.
            AddTimeList = new System.Collections.Generic.List<FlexibleCoolTime>();
            ReduceTimeList = new System.Collections.Generic.List<FlexibleCoolTime>();
        }
    }

    public class SkillSlot
    {
        /// <summary>
        /// 슬롯 번호
        /// </summary>
        public SKILL_SLOT slot;

        /// <summary>
        /// 애니메이션 동작시간
        /// </summary>
        public ObscuredFloat time;

        /// <summary>
        /// 스킬 인덱스
        /// </summary>
        public ObscuredInt Skillindex;
        /// <summary>
        /// skill 사용가능한 최대 범위
        /// </summary>
        public ObscuredFloat MaxRange;
        /// <summary>
        /// skill 사용가능한 최소 범위 - 돌진스킬용.
        /// </summary>
        public ObscuredFloat RushRange;

        /// <summary>
        /// 무기군(0은 무기를 교체할 필요 없음.)
        /// </summary>
        public Packet.DataType.eWeaponGroup weaponGroup;

        /// <summary>
        /// 카메라 무브(커구니풀 스킬만)
        /// </summary>
        public GameActionCameraMoveSkill cameraPos = null;

        /// <summary>
        /// 무기 스왑
        /// </summary>
        public GameActionSwapWeapon weapon = null;

        /// <summary>
        /// 사전단계 스킬(차지 타입)
        /// </summary>
        public GameActionAnimationPre preSkill = null;

        /// <summary>
        /// 스킬 스킬애니메이션
        /// </summary>
        public GameActionAnimation skill = null;

        /// <summary>
        /// 스킬 액션
        /// </summary>
        public GameActionSkill _skillAction = null;

        /// <summary>
        /// 스킬 액션
        /// </summary>
        public GameActionSkillPre _skillAction_pre = null; 

        // Filled by ObjectSkillSlot.SetSkillSlot.
        public GameActionAnimationPre _skillActionAnim = null;
        public GameActionAnimationPre _skillActionAnim_pre = null;
        public int nNoneSpellCondition;
        public int RequiredPieceCount;
        public int PieceCondition;
        public CROWD_CONTROL_LEVEL CrowdControlLevel;
        public string preEffect;
        public string skillCameraEffect;
        public string skillTargetEffect;
        public int TargetNumber;

        /// <summary>
        /// 스킬 시작을 눌럿는지에 대한 변수
        /// 시간값 날라가는게 없어서 트리거가 필요함
        /// </summary>
        public ObscuredFloat fStartSkillTime;

        /// <summary>
        /// 쿨타임(서버에서 들어옴)
        /// </summary>
        public ObscuredFloat Cooltime;

        /// <summary>
        /// 원래 쿨타임 값
        /// </summary>
        public ObscuredFloat OriginalCooltime;

        /// <summary>
        /// 스킬 쿨타임 감소 패비브 수치
        /// </summary>
        public ObscuredFloat fPassive_ReduceTime;

        /// <summary>
        /// 스킬이 발동하고있는지 체크
        /// </summary>
        public bool bStartTrigger;

        /// <summary>
        /// 동적으로 변하는 시간값
        /// </summary>
        public System.Collections.Generic.List<FlexibleCoolTime> AddTimeList;
        public System.Collections.Generic.List<FlexibleCoolTime> ReduceTimeList;

        public SkillSlot()
        {
            // Max marks an unassigned slot until the real slot number is set.
            slot = SKILL_SLOT.Max;
            Skillindex = 0;
            weapon = null;
            preSkill = null;
            skill = null;
            fStartSkillTime = 0.0f;
            Cooltime = 0.0f;
            OriginalCooltime = 0.0f;
            fPassive_ReduceTime = 0.0f;
            bStartTrigger = false;

            AddTimeList = new System.Collections.Generic.List<FlexibleCoolTime>();
            ReduceTimeList = new System.Collections.Generic.List<FlexibleCoolTime>();
        }

        /// <summary>
        /// Clears every added and reduced cooldown entry; the fixed values Cooltime,
        /// OriginalCooltime and fPassive_ReduceTime are left as they are.
        /// </summary>
        public void Reset_Flexible_Time()
        {
            AddTimeList.Clear();
            ReduceTimeList.Clear();
        }
    }
}
