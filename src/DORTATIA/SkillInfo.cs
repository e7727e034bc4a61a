/*
 * Defines the full record for one skill row and the loader that fills it from the SkillInfo table.
 * SetData reads 106 columns (indices 0 to 105) strictly in order, skipping two, and files each row
 * under its Skill_Index so that rows sharing an index form one list. GetData then picks one row
 * from that list by its position, treating the position as a reinforce level and falling back to
 * the first row when the level runs past the list.
 */
using Packet.DataType;

namespace DORTATIA
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Packet;

    /// @ 스킬 정보
    [Serializable]
    public class SkillInfoData
    {
        /// <summary>
        /// Group key for the loader; every row with the same index lands in the same list that
        /// GetData reads.
        /// </summary>
        public int Skill_Index;    /// @ 스킬 인덱스
        public int Index_Group;    /// @ Index그룹

        /// <summary>
        /// Read from column 4; columns 2 and 3 are skipped before it.
        /// </summary>
        public eSkillCharacterRank CharacterRank;   /// @ 캐릭터의 레어도

        public int Grade; /// @ 등급
        /// <summary>
        /// MaxGrade and MaxLevel are stored as read from columns 6 and 7; nothing in this file
        /// checks Grade or a level against them.
        /// </summary>
        public int MaxGrade;
        public int MaxLevel;
        
        /// <summary>
        /// Only stored; GetData selects rows by list position, not by matching this value, so the
        /// table's row order decides which row a reinforce level returns.
        /// </summary>
        public int Reinforce;    /// @ 강화
        /// <summary>
        /// MaxReinforce, column 9, is not compared with the length of the row list that GetData
        /// indexes.
        /// </summary>
        public int MaxReinforce;    /// @ 최대 강화
        /// <summary>
        /// Parsed as an enum from column 10, right after MaxReinforce.
        /// </summary>
        public eReinforceType UltimateReinforce; /// 궁극기강화
        
        /// <summary>
        /// Taken from column 11 as a plain integer; nothing in this loader follows it to another
        /// row.
        /// </summary>
        public int Evolution_Skill_Index; /// @ 진화 스킬 인덱스
        public int Sell_Price; /// @ 판매 가격

        public string SkillAttribute; /// @ 스킬 속성
        public eSkillUseType UseType; /// @ 스킬 사용 타입

        public eWeaponGroup WeaponGroup; /// @ 무기 그룹
        public WEAPON_TYPE UsingWeapon; /// @ 사용 무기

        public eMaterialType Material_Type; /// @ 재료 종류
        public int Max_StackCount; /// @ 최대 적용 중

        /// <summary>
        /// Base HP from column 19; the next column is the single 30Lv step value and the five after
        /// it fill the array below.
        /// </summary>
        public int Def_HP; /// @ HP 기본치
        public float Def_HP_30Lv_UpGrade; /// @ HP 각성 별 증가
        /// <summary>
        /// Always five entries, filled from columns 21 to 25; the ATK and DEF arrays take columns
        /// 28 to 32 and 35 to 39 the same way.
        /// </summary>
        public float[] Def_HP_32Lv_To_40Lv_UpGrade; /// @ HP 강화 별 증가

        public int Def_ATK; /// @ ATK 기본치
        public float Def_ATK_30Lv_UpGrade; /// @ ATK 각성 별 증가
        public float[] Def_ATK_32Lv_To_40Lv_UpGrade; /// @ ATK 강화 별 증가

        public int Def_DEF; /// @ DEF 기본치
        public float Def_DEF_30Lv_UpGrade; /// @ DEF 각성 별 증가
        public float[] Def_DEF_32Lv_To_40Lv_UpGrade; /// @ DEF 강화 별 증가

        // 상세 스킬 정보
        public int SetTime; /// @ 설정 시간
        public int CoolDown; /// @ 쿨타임(ms)

        /// <summary>
        /// TargetType, TargetAttribute and the other string settings keep the text ParseString
        /// returns; they are not mapped to enums here.
        /// </summary>
        public string TargetType; /// @ 스킬 타입
        public string TargetAttribute; /// @ 공격 속성
        /// <summary>
        /// Read with ParseFloat from column 44, as are the other distance, radius and box sizes.
        /// </summary>
        public float MaxRange; /// @ 사거리
        
        public string Animation_Change; /// @ 동작 변화
        public string BulletType; /// @ 발사체 종류
        public string ActionType; /// @ 행동 타입

        public float RushRange; /// @ 돌진 거리
        public string Collider_Active; /// @ 충돌 적용
        public string Rotate_Fix; /// @ 회전 고정
        public string Target_Fix; /// @ 타겟 고정

        public string Act01_Use; /// @ 사용
        public int Act01_Rate; /// @ 발동 확률
        public string Act01_ApplyTarget; /// @ 효과 적용 대상
        public string Act01_AreaTarget; /// @ 공격 대상 구분
        public float Act01_GroundDistance; /// @ 지상 높이 차이
        public string Act01_AreaType; /// @ 범위 타입
        public float Act01_Radius_Max; /// @ 범위 반지름
        public int Act01_Radius_Angle; /// @ 범위 각도
        public float Act01_Box_Width; /// @ Box 너비
        public float Act01_Box_Height; /// @ Box 높이
        public int Act01_Spell_Index; /// @ 효과
        public int Act01_Value; /// @ 효과 수치
        public int Act01_Duration; /// @ 지속 시간
        public int Act01_TickTime; /// @ 반복 주기
        public int Act01_TargetCount; /// @ 발동 타겟
        public int Act01_UsingCount; /// @ 발동 횟수

        public string Act02_Use; /// @ 사용
        public int Act02_Rate; /// @ 발동 확률
        public string Act02_ApplyTarget; /// @ 효과 적용 대상
        public string Act02_AreaTarget; /// @ 공격 대상 구분
        public float Act02_GroundDistance; /// @ 지상 높이 차이
        public string Act02_AreaType; /// @ 범위 타입
        public float Act02_Radius_Max; /// @ 범위 반지름
        public int Act02_Radius_Angle; /// @ 범위 각도
        public float Act02_Box_Width; /// @ Box 너비
        public float Act02_Box_Height; /// @ Box 높이
        public int Act02_Spell_Index; /// @ 효과
        public int Act02_Value; /// @ 효과 수치
        public int Act02_Duration; /// @ 지속 시간
        public int Act02_TickTime; /// @ 반복 주기
        public int Act02_TargetCount; /// @ 발동 타겟
        public int Act02_UsingCount; /// @ 발동 횟수

        public string Act03_Use; /// @ 사용
        public int Act03_Rate; /// @ 발동 확률
        public string Act03_ApplyTarget; /// @ 효과 적용 대상
        public string Act03_AreaTarget; /// @ 공격 대상 구분
        public float Act03_GroundDistance; /// @ 지상 높이 차이
        public string Act03_AreaType; /// @ 범위 타입
        public float Act03_Radius_Max; /// @ 범위 반지름
        public int Act03_Radius_Angle; /// @ 범위 각도
        public float Act03_Box_Width; /// @ Box 너비
        public float Act03_Box_Height; /// @ Box 높이
        public int Act03_Spell_Index; /// @ 효과
        public int Act03_Value; /// @ 효과 수치
        public int Act03_Duration; /// @ 지속 시간
        public int Act03_TickTime; /// @ 반복 주기
        public string Act03_SubEffect_ActiveType; /// @ 부가 적용 타입
        public int Act03_SubEffect_Rate; /// @ 부가 효과 확률
        public int Act03_SubEffect_Spell_Index; /// @ 부가 효과
        public int Act03_SubEffect_Value; /// @ 부가 수치
        public int Act03_SubEffect_Duration; /// @ 부가 지속 시간
        public int Act03_SubEffect_TickTime; /// @ 부가 반복 주기
        public int Act03_TargetCount; /// @ 발동 타겟
        public int Act03_UsingCount; /// @ 발동 횟수

        public int Passive01_Spell_Index; /// @ 패시브 효과
        public int Passive01_Value; /// @ 수치

        public int Passive02_Spell_Index; /// @ 패시브 종류
        public int Passive02_Value; /// @ 수치

        // Columns of the skill table's other version that ObjectSkillSlot.SetSkillSlot reads; this
        // version's sheet has none of them, so SetData leaves them at their defaults.
        public int side;
        public string Act_Target;
        public string SkillGroup;
        public float Action_Distance;
        public float ModifyDuration;
        public float Action_Tick_Time;
        public int Spell_index;
        public int Spell_index_pre;
        public float Speed;
        public string SKILL_ICON;
        public int Condition_NOT;
        public int RequiredPieceCount;
        public int PieceCondition;
        public string CrowdControlLevel;
        public string preEffect;
        public string preTargetEffect;
        public string skillEffect;
        public string skillTargetEffect;
        public string skillCameraEffect;
        public string skillSoundDamage;
        public int TargetNumber;
        public string Slot;
        public int preSkill_GroupID;
        public int Animation_GroupID;
        public int Animation_GroupID_Pre;
        public float Animation_Speed;
        public int CameraMove_GroupID;
        public int CameraMove_GroupID_Pre;
        public int Act01_ValueEasy, Act01_ValueMedium, Act01_ValueHard;
        public int Act02_ValueEasy, Act02_ValueMedium, Act02_ValueHard;
        public int Act03_ValueEasy, Act03_ValueMedium, Act03_ValueHard;

        /// <summary>
        /// Filled by SetData from the final two columns, 104 and 105.
        /// </summary>
        public int Passive03_Spell_Index; /// @ 패시브 종류
        public int Passive03_Value; /// @ 수치

        public string Ani_Resource; /// @ 발동 애니메이션
        public int Ani_PlayTime; /// @ 소요 캐스팅 시간
        public float Ani_MoveDistance; /// @ 간격
        public int Action_FX_Delay; /// @ 재생 딜레이
        public int Action_FX_Index; /// @ 재생 이펙트
        public int Antion_FX_Sound_Index; /// @ 재생 사운드
        public string Bullet_FX; /// @ 발사시 이펙트
    }

    /// <summary>
    /// Multi-key loader: several rows may share a Skill_Index, and lookups return them as a list.
    /// </summary>
    public class SkillInfo : CSVLoaderMultiKey<SkillInfoData>
    {
        public SkillInfo() : base("SkillInfo", "Data/BaseLoadInfo") { }

        /// <summary>
        /// Every read advances nIndex by one, so inserting or removing a column in the sheet shifts
        /// every later field. A row must hold at least 106 columns, or indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override void SetData(ref string[] column_)
        {
            int nIndex = 0;
            SkillInfoData data = new SkillInfoData();
            data.Skill_Index = ParseInt(column_[nIndex++]);
            data.Index_Group = ParseInt(column_[nIndex++]);

            // Skips columns 2 and 3 without storing them; dropping this line would make every
            // later field read two columns early.
            nIndex++;nIndex++;

            data.CharacterRank = ParseEnum<eSkillCharacterRank>(column_[nIndex++]);

            data.Grade = ParseInt(column_[nIndex++]);
            data.MaxGrade = ParseInt(column_[nIndex++]);
            data.MaxLevel = ParseInt(column_[nIndex++]);

            data.Reinforce = ParseInt(column_[nIndex++]);
            data.MaxReinforce = ParseInt(column_[nIndex++]);
            data.UltimateReinforce = ParseEnum<eReinforceType>(column_[nIndex++]);

            data.Evolution_Skill_Index = ParseInt(column_[nIndex++]);

            data.Sell_Price = ParseInt(column_[nIndex++]);

            data.SkillAttribute = ParseString(column_[nIndex++]);
            data.UseType = ParseEnum<eSkillUseType>(column_[nIndex++]);

            data.WeaponGroup = ParseEnum<eWeaponGroup>(column_[nIndex++]);
            data.UsingWeapon = ParseEnum<WEAPON_TYPE>(column_[nIndex++]);

            data.Material_Type = ParseEnum<eMaterialType>(column_[nIndex++]);
            data.Max_StackCount = ParseInt(column_[nIndex++]);

            data.Def_HP = ParseInt(column_[nIndex++]);
            data.Def_HP_30Lv_UpGrade = ParseFloat(column_[nIndex++]);
            // A fixed size of five means the loop below consumes exactly five columns; changing
            // the size moves every field after it.
            data.Def_HP_32Lv_To_40Lv_UpGrade = new float[5];
            for (int i = 0; i < data.Def_HP_32Lv_To_40Lv_UpGrade.Length; i++)
            {
                data.Def_HP_32Lv_To_40Lv_UpGrade[i] = ParseFloat(column_[nIndex++]);
            }

            // Def_ATK sits at column 26, right after the five HP steps.
            data.Def_ATK= ParseInt(column_[nIndex++]);
            data.Def_ATK_30Lv_UpGrade = ParseFloat(column_[nIndex++]);
            data.Def_ATK_32Lv_To_40Lv_UpGrade = new float[5];
            for (int i = 0; i < data.Def_ATK_32Lv_To_40Lv_UpGrade.Length; i++)
            {
                data.Def_ATK_32Lv_To_40Lv_UpGrade[i] = ParseFloat(column_[nIndex++]);
            }

            // Def_DEF is column 33; its step value is column 34 and its five steps are 35 to 39.
            data.Def_DEF = ParseInt(column_[nIndex++]);
            data.Def_DEF_30Lv_UpGrade = ParseFloat(column_[nIndex++]);
            data.Def_DEF_32Lv_To_40Lv_UpGrade = new float[5];
            for (int i = 0; i < data.Def_DEF_32Lv_To_40Lv_UpGrade.Length; i++)
            {
                data.Def_DEF_32Lv_To_40Lv_UpGrade[i] = ParseFloat(column_[nIndex++]);
            }

            // SetTime and CoolDown are columns 40 and 41.
            data.SetTime = ParseInt(column_[nIndex++]);
            data.CoolDown = ParseInt(column_[nIndex++]);

            data.TargetType = ParseString(column_[nIndex++]);
            data.TargetAttribute = ParseString(column_[nIndex++]);
            data.MaxRange = ParseFloat(column_[nIndex++]);

            data.Animation_Change = ParseString(column_[nIndex++]);
            data.BulletType = ParseString(column_[nIndex++]);
            data.ActionType = ParseString(column_[nIndex++]);

            data.RushRange = ParseFloat(column_[nIndex++]);
            data.Collider_Active = ParseString(column_[nIndex++]);
            data.Rotate_Fix = ParseString(column_[nIndex++]);
            data.Target_Fix = ParseString(column_[nIndex++]);

            // The Act01 block takes sixteen columns, 52 to 67: rate at 53, spell index at 62 and
            // using count at 67.
            data.Act01_Use = ParseString(column_[nIndex++]);
            data.Act01_Rate = ParseInt(column_[nIndex++]);
            data.Act01_ApplyTarget = ParseString(column_[nIndex++]);
            data.Act01_AreaTarget = ParseString(column_[nIndex++]);
            data.Act01_GroundDistance = ParseFloat(column_[nIndex++]);
            data.Act01_AreaType = ParseString(column_[nIndex++]);
            data.Act01_Radius_Max = ParseFloat(column_[nIndex++]);
            data.Act01_Radius_Angle = ParseInt(column_[nIndex++]);
            data.Act01_Box_Width = ParseFloat(column_[nIndex++]);
            data.Act01_Box_Height = ParseFloat(column_[nIndex++]);
            data.Act01_Spell_Index = ParseInt(column_[nIndex++]);
            data.Act01_Value = ParseInt(column_[nIndex++]);
            data.Act01_Duration = ParseInt(column_[nIndex++]);
            data.Act01_TickTime = ParseInt(column_[nIndex++]);
            data.Act01_TargetCount = ParseInt(column_[nIndex++]);
            data.Act01_UsingCount = ParseInt(column_[nIndex++]);

            // Act02 repeats the Act01 layout sixteen columns later, at 68 to 83.
            data.Act02_Use = ParseString(column_[nIndex++]);
            data.Act02_Rate = ParseInt(column_[nIndex++]);
            data.Act02_ApplyTarget = ParseString(column_[nIndex++]);
            data.Act02_AreaTarget = ParseString(column_[nIndex++]);
            data.Act02_GroundDistance = ParseFloat(column_[nIndex++]);
            data.Act02_AreaType = ParseString(column_[nIndex++]);
            data.Act02_Radius_Max = ParseFloat(column_[nIndex++]);
            data.Act02_Radius_Angle = ParseInt(column_[nIndex++]);
            data.Act02_Box_Width = ParseFloat(column_[nIndex++]);
            data.Act02_Box_Height = ParseFloat(column_[nIndex++]);
            data.Act02_Spell_Index = ParseInt(column_[nIndex++]);
            data.Act02_Value = ParseInt(column_[nIndex++]);
            data.Act02_Duration = ParseInt(column_[nIndex++]);
            data.Act02_TickTime = ParseInt(column_[nIndex++]);
            data.Act02_TargetCount = ParseInt(column_[nIndex++]);
            data.Act02_UsingCount = ParseInt(column_[nIndex++]);

            // Act03 reads the same sixteen fields from columns 84 to 99.
            data.Act03_Use = ParseString(column_[nIndex++]);
            data.Act03_Rate = ParseInt(column_[nIndex++]);
            data.Act03_ApplyTarget = ParseString(column_[nIndex++]);
            data.Act03_AreaTarget = ParseString(column_[nIndex++]);
            data.Act03_GroundDistance = ParseFloat(column_[nIndex++]);
            data.Act03_AreaType = ParseString(column_[nIndex++]);
            data.Act03_Radius_Max = ParseFloat(column_[nIndex++]);
            data.Act03_Radius_Angle = ParseInt(column_[nIndex++]);
            data.Act03_Box_Width = ParseFloat(column_[nIndex++]);
            data.Act03_Box_Height = ParseFloat(column_[nIndex++]);
            data.Act03_Spell_Index = ParseInt(column_[nIndex++]);
            data.Act03_Value = ParseInt(column_[nIndex++]);
            data.Act03_Duration = ParseInt(column_[nIndex++]);
            data.Act03_TickTime = ParseInt(column_[nIndex++]);
            data.Act03_TargetCount = ParseInt(column_[nIndex++]);
            data.Act03_UsingCount = ParseInt(column_[nIndex++]);

            // Passive01 and Passive02 come from columns 100 to 103, each read as spell index and
            // then value.
            data.Passive01_Spell_Index = ParseInt(column_[nIndex++]);
            data.Passive01_Value = ParseInt(column_[nIndex++]);
            data.Passive02_Spell_Index = ParseInt(column_[nIndex++]);
            data.Passive02_Value = ParseInt(column_[nIndex++]);
            data.Passive03_Spell_Index = ParseInt(column_[nIndex++]);
            data.Passive03_Value = ParseInt(column_[nIndex++]);

            // Rows are filed under Skill_Index; GetData below picks among rows sharing that key by
            // their position in the list.
            _dictionary.Add(data.Skill_Index, data);
        }

        /// <summary>
        /// Returns the row at position reinforceLevel_ within the skill's list. With three rows,
        /// level 0 gives the first row, 2 gives the third, and 3 or more falls back to the first
        /// row. A skill index with no rows gives null.
        /// </summary>
        public SkillInfoData GetData(int skillIndex_, int reinforceLevel_ = 0)
        {
            // The base. prefix is required: an unqualified GetData(skillIndex_) would bind to this
            // method through its optional parameter and recurse.
            List<SkillInfoData> datas = base.GetData(skillIndex_);
            if (datas.IsNullOrEmpty()) return null;

            // Levels past the end of the list fall back to row 0 instead of throwing.
            if (reinforceLevel_ >= datas.Count) return datas[0];

            return datas[reinforceLevel_];
        }
    }
}
