/*
 * Turns a SkillInfoParam into a SkillInfo object that holds one skill's table row: identity and
 * grade limits, stat base values with per-level growth arrays, timing, targeting and motion
 * settings, and active and passive ability arrays. All values are copied once in the constructor.
 * After that, only CharacterRank can be changed from outside, because it alone has a public
 * setter.
 */
using Packet.Define;
using Packet.Data;
using Packet.DataType;

namespace GameLib.Data
{
    /// <summary>
    /// CSV 스킬 데이터. 클라, 서버, DBTool 공용.
    /// 데이터 추가시 SkillInfoParser.MakeContainer 에서 변환 추가 해주어야 한다.
    /// </summary>
    public class SkillInfo
    {
        /// <summary>
        /// Copies each member of the param one to one, with no checks, defaults or conversions, so
        /// an invalid value in the param is stored as given. The param's member names are spelled
        /// differently from these properties (DefHPLvUpgrade becomes Def_HP_Lv_UpGrade,
        /// ActAbilityDatas becomes Act_Ability), so a new column needs both a param member and an
        /// assignment here.
        /// </summary>
        public SkillInfo(SkillInfoParam skillInfoParam)
        {
            this.Skill_Index = skillInfoParam.SkillIndex;
            this.Index_Group = skillInfoParam.IndexGroup;
            this.Name = skillInfoParam.Name;
            this.CharacterRank = skillInfoParam.CharacterRank;
            this.Grade = skillInfoParam.Grade;
            this.MaxGrade = skillInfoParam.MaxGrade;
            this.MaxLevel = skillInfoParam.MaxLevel;
            this.Reinforce = skillInfoParam.Reinforce;
            this.MaxReinforce = skillInfoParam.MaxReinforce;
            this.UltimateReinforce = skillInfoParam.UltimateReinforce;
            this.Evolution_Skill_Index = skillInfoParam.EvolutionSkillIndex;
            this.Sell_Price = skillInfoParam.SellPrice;
            this.SkillAttribute = skillInfoParam.SkillAttribute;
            this.UseType = skillInfoParam.UseType;
            this.WeaponGroup = skillInfoParam.WeaponGroup;
            this.UsingWeapon = skillInfoParam.UsingWeapon;
            this.Material_Type = skillInfoParam.MaterialType;
            this.Max_StackCount = skillInfoParam.MaxStackCount;
            this.Def_HP = skillInfoParam.DefHP;
            this.Def_HP_Lv_UpGrade = skillInfoParam.DefHPLvUpgrade;
            this.Def_ATK = skillInfoParam.DefATK;
            this.Def_ATK_Lv_UpGrade = skillInfoParam.DefATKLvUpgrade;
            this.Def_DEF = skillInfoParam.DefDEF;
            this.Def_DEF_Lv_UpGrade = skillInfoParam.DefDEFLvUpgrade;
            this.SetTime = skillInfoParam.SetTime;
            this.CoolDown = skillInfoParam.CoolDown;
            this.TargetType = skillInfoParam.TargetType;
            this.TargetAttribute = skillInfoParam.TargetAttribute;
            this.MaxRange = skillInfoParam.MaxRange;
            this.Animation_Change = skillInfoParam.AnimationChange;
            this.BulletType = skillInfoParam.BulletType;
            this.ActionType = skillInfoParam.ActionType;
            this.RushRange = skillInfoParam.RushRange;
            this.Collier_Active = skillInfoParam.CollierActive;
            this.Rotate_Fix = skillInfoParam.RotateFix;
            this.Target_Fix = skillInfoParam.TargetFix;
            // The ability arrays, like the three level-growth arrays, are stored as the references
            // the param returns and no copy is made here, so any holder of the same array sees
            // later changes to its elements.
            this.Act_Ability = skillInfoParam.ActAbilityDatas;
            this.Passive_Ability = skillInfoParam.PassiveAbilityDatas;
        }

        public int Skill_Index { get; private set; }
        public int Index_Group { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Unlike every other property here, the setter is public, so the rank can be changed after
        /// construction and may then differ from the value the param held.
        /// </summary>
        public eCharacterRank CharacterRank { get; set; }
        public int Grade { get; private set; }
        public int MaxGrade { get; private set; }
        public int MaxLevel { get; private set; }
        public int Reinforce { get; private set; }
        public int MaxReinforce { get; private set; }
        public eReinforceType UltimateReinforce { get; private set; }
        public int Evolution_Skill_Index { get; private set; }
        public int Sell_Price { get; private set; }
        public eSkillAttribute SkillAttribute { get; private set; }
        public eSkillUseType UseType { get; private set; }
        public eWeaponGroup WeaponGroup { get; private set; }
        public eUsingWeapon UsingWeapon { get; private set; }
        public eMaterialType Material_Type { get; private set; }
        public int Max_StackCount { get; private set; }
        public int Def_HP { get; private set; }
        /// <summary>
        /// Per-level growth values for the HP base; the array length is whatever the param
        /// supplied, and nothing here checks it against MaxLevel.
        /// </summary>
        public float[] Def_HP_Lv_UpGrade { get; private set; }
        public int Def_ATK { get; private set; }
        public float[] Def_ATK_Lv_UpGrade { get; private set; }
        public int Def_DEF { get; private set; }
        public float[] Def_DEF_Lv_UpGrade { get; private set; }
        public int SetTime { get; private set; }
        public int CoolDown { get; private set; }
        public eSkillTargetType TargetType { get; private set; }
        public eTargetAttribute TargetAttribute { get; private set; }
        public float MaxRange { get; private set; }
        public eAnimationChange Animation_Change { get; private set; }
        public eBulletType BulletType { get; private set; }
        public eActionType ActionType { get; private set; }
        public float RushRange { get; private set; }
        /// <summary>
        /// Collier_Active, Rotate_Fix and Target_Fix are stored as eQuestion values rather than as
        /// bool.
        /// </summary>
        public eQuestion Collier_Active { get; private set; }
        public eQuestion Rotate_Fix { get; private set; }
        public eQuestion Target_Fix { get; private set; }
        public SkillActionAbilityData[] Act_Ability { get; private set; }
        public SkillPassiveAbilityData[] Passive_Ability { get; private set; }
    }
}
