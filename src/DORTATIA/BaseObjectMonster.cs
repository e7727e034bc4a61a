using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
    public partial class BaseObject : MonoBehaviour
    {
    	public ObjectSkillSlotMonster MONSTER_SKILL_SLOT { get; set; }

    	public ObjectSkillMonster MONSTER_SKILL { get; set; }

    	public ObjectAnimationMonster MONSTER_ANI { get; set; }

        public int SPAWN_GROUP_ID { get; set; }

        public int SPAWN_ID {get; set;}

        //--------------------------------------------
        // 몬스터 전용 전투필드 정보
        //--------------------------------------------
        public BattleField BATTLE_FIELD { get; set; }

        /// <summary>
        /// The base object has no highlight. Overrides supply the effect toggled by TARGET and
        /// SELECT_TARGET.
        /// </summary>
        public virtual void ShowSelectFX(bool bActive)
        {
        }

        public virtual void damageBlinkEffect(float fBrightness)
		{
		}
        //--------------------------------------------
        // AI 를 위해 필요할 멤버변수들 여기에 선언
        //--------------------------------------------

        // AI 용 포인트 저장 변수
        public Vector3 CLICK_POS { get; set; }

        public virtual void SetObjectAI()
        {
        }
        
        //--------------------------------------------
        // 자동 전투 on/off
        //--------------------------------------------
        public bool COMBAT_AUTO { get; set; }
        public bool COMBAT_AUTO_WITH_SKILL { get; set; }

        public virtual void CombatAutoFunc(bool bCombatAuto) { }
        public virtual void CombatAutoWithSkillFunc(bool bCombatAuto) { }

        
        /// <summary>
        /// True when either auto mode is on. Skill auto combat counts as auto combat even with
        /// COMBAT_AUTO off.
        /// </summary>
        public bool IsCombatAuto()
        {
            if (COMBAT_AUTO || COMBAT_AUTO_WITH_SKILL)
                return true;

            return false;
        }

        // AI 를 위해 선언
        // 몬스터가 현재 수행중인 스킬슬롯 인덱스를 저장해주는 맴버변수
        public SKILL_SLOT CURRENT_SKILLSLOT_INDEX { get; set; }
        public SKILL_SLOT MAX_SKILLSLOT_INDEX { get; set; }
        public bool IS_SKILLSLOT_EXIST { get; set; }

        // AI 를 위해 선언
        // AI 에서 다음 수행해야 하는 스킬슬롯 인덱스 기억
        public SKILL_SLOT REQUEST_SKILLSLOT_INDEX { get; set; }

        // AI데이터를 매 프레임마다 스킬슬롯에 삽입
        public virtual void Set_AI_SkillSlotInfo()
        {

        }

        // 스킬슬롯에 삽입된 스킬을 스타트해주는 함수

        public virtual void Set_Attack_Start()
		{

		}


		public virtual void Set_Attack_End()
		{
			
		}

        // Monster 에서 사용
        // AI 가 수행해야 할 스킬의 슬롯 넘버를 리퀘스트해주는 역할을 함
        // 리퀘스트해서 받은 스킬 인덱스는 스킬슬롯인덱스로 변환할 수 있다
        public virtual SKILL_SLOT RESERVE_SKILLSLOT { get;  set; }
        /// <summary>
        /// The base object accepts no manual slot insertion and returns false.
        /// </summary>
        public virtual bool Insert_SkillSlot_Manual(SKILL_SLOT Slot) { return false; }

        //--------------------------------------------
        // UI 타겟 드래그 위치
        //--------------------------------------------
        public GameObject SELECT_TARGET
        {
            // This works the same way as TARGET but keeps its own object. An object can be both
            // TARGET and SELECT_TARGET, and clearing one then turns off the highlight the other
            // still expects.
            get { return _selectTargetObj; }
            set
            {
                if (_selectTargetObj != null)
                {
                    _selectTargetObj.GetComponent<BaseObject>().ShowSelectFX(false);
                }

                _selectTargetObj = value;

                if (_selectTargetObj != null)
                {
                    _selectTargetObj.GetComponent<BaseObject>().ShowSelectFX(true);
                }
            }
        }

        public virtual void Call_AI_UserTarget_Select() { }

        //--------------------------------------------
        // 몬스터 스킬 사용 관련
        //--------------------------------------------
        public virtual float ATTACK_SPEED { get; set; }
        
        public virtual float SKILL_USED_TIME { get; set; } 

        public int MONSTER_INDEX { get; set; }

        public MonsterInfoData MONSTER_INFO { get; set; }

        public MonsterSkillInfo MONSTER_SKILLINFO { get; set; }

        public MonsterSkillDirectionInfo MONSTER_SKILLDIRECTIONINFO { get; set; }

        public int DEATH_COUNT { get; set; }

        public float NAVMESH_SPEED_BACKUP { get; set; }

        /// <summary>
        /// This is the minimum number of skill uses before the monster leaves.
        /// </summary>
        public int SKILL_RESERVECOUNT { get; set; }        // 최소 몇 번은 스킬을 수행하고 떠나도록 하는 회수 변수.

        public float NORMALATTACK_END_RECORDTIME { get; set; }
    }
}
