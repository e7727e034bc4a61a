using UnityEngine;
using System.Collections.Generic;
using Packet.DataType;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
	/// <summary>
	/// Per-slot skill state for a monster. Cycle per existing comments: cast, post-cast delay,
	/// cooldown, then usable again; bSkillActiveStatus stays true across that span.
	/// </summary>
	public class MonsterAttackSlot
	{
		// 사용할 스킬
		public MON_SKILL_SLOT Slot = MON_SKILL_SLOT.NONE;
		public ObscuredFloat time;

		public ObscuredInt Skillindex = 0;
		public ObscuredFloat MaxRange;

		public GameActionAnimationPre preSkill;

		public GameActionAnimation skill;
		public GameActionSkill _skillAction;
		public Packet.DataType.eWeaponGroup weaponGroup;
		
		public string stAniName;

		// Skill 액션이 활성화여부.
		// 시전 -> 시전후딜레이 -> 쿨타임 -> 비활성화 -> 시전가능
		public bool bSkillActiveStatus = false;		// false : 비활성화. 다시 사용가능함. / true : 활성화 됨.(시전 -> 시전후딜레이 -> 쿨타임 시간까지) 다시 사용못함

		// 부여받은 쿨타임 추가하기.
		public ObscuredFloat fStartSkilltime = 0;		// 쿨타임 적용을 시작한 시간. (외부에서 저장한 값이 이 멤버변수에 저장됨)
		public ObscuredInt Cooltime = 0;						// 스킬에 부여 할 쿨타임
		/// <summary>
		/// Obscured types keep these values masked in memory, so edits through memory tools do not
		/// stick.
		/// </summary>
		public ObscuredBool bStartTrigger = false;		// bSkillActiveStatus 가 활성화가 되려면 기다리는 역할 (스킬액션이 생성 되기 전 또는 Tick 액션을 취하기 전에 기다림)

		/// <summary>
		/// Constructor reassigns both lists, so the field initializers' lists are replaced;
		/// existing cooldown entries never survive construction.
		/// </summary>
		public List<FlexibleCoolTime> AddTimeList = new List<FlexibleCoolTime>();						// 부여받을 쿨타임을 처리하는 형태를 갖춤
		public List<FlexibleCoolTime> ReduceTimeList = new List<FlexibleCoolTime>();

		public MonsterAttackSlot()
		{
			Slot 			= MON_SKILL_SLOT.NONE;
			Skillindex = 0;
			preSkill 	= null;
			skill 		= null;
			bSkillActiveStatus = false;
			Cooltime = 0;
			fStartSkilltime = 0;
			// Empty rather than null, so callers can compare or concatenate without a null check.
			stAniName   = string.Empty;
			AddTimeList = new List<FlexibleCoolTime>();
			ReduceTimeList = new List<FlexibleCoolTime>();
		}
	}
}
