/*
 * Describes one skill row: identity and grouping, rank, grade and level caps, reinforce limits,
 * sale price, attribute and weapon types, base HP, attack and defence with five-entry level-up
 * rate arrays, casting and cooldown times, targeting, range and movement, three eQuestion settings
 * and two three-slot ability arrays. The constructor allocates all five arrays first and then
 * calls Initialize, which resets most scalar and enum properties. All properties have public
 * setters, so a caller fills the row after construction and may call Initialize again to clear it
 * for reuse.
 */
using Packet.Data;
using Packet.DataType;

namespace GameLib.Data
{
    /// <summary>
    /// All state lives in public auto-properties; the class has no behaviour beyond its constructor
    /// and Initialize.
    /// </summary>
    public class SkillInfoParam
    {
        /// <summary>
        /// Every array is created here, not in Initialize, so resetting an instance keeps the same
        /// array objects and whatever their elements hold; valid indexes are 0 to 4 for the three
        /// upgrade arrays and 0 to 2 for the two ability arrays.
        /// </summary>
        public SkillInfoParam()
        {
            DefHPLvUpgrade = new float[5];
            DefATKLvUpgrade = new float[5];
            DefDEFLvUpgrade = new float[5];
            ActAbilityDatas = new SkillActionAbilityData[3];
            PassiveAbilityDatas = new SkillPassiveAbilityData[3];
            // Runs after the allocations, so a newly built instance has both its arrays and its
            // reset property values in place.
            Initialize();
        }

        public int SkillIndex { get; set; }                                 // 스킬 인덱스

        public int IndexGroup { get; set; }                                 // 스킬 그룹 인덱스 (동일한 스킬 인덱스의 3그룹 binding)

        public string Name { get; set; }                                    // 스킬 이름

        public eCharacterRank CharacterRank { get; set; }                   // 스킬 랭크
        
        public int Grade { get; set; }                                      // 스킬 등급
                                                                            
        public int MaxGrade { get; set; }                                   // 최대 스킬 등급 (현재: 3)
                                                                            
        public int MaxLevel { get; set; }                                   // 스킬 최대 레벨
                                                                            
        public int Reinforce { get; set; }                                  // 스킬 강화 단  (현재: 1~5 정수)
                                                                            
        public int MaxReinforce { get; set; }                               // 스킬 최대 강화 단
                                                                            
        /// <summary>
        /// Stores an eReinforceType member rather than a count; Initialize starts it at
        /// eReinforceType.Max.
        /// </summary>
        public eReinforceType UltimateReinforce { get; set; }               // 스킬 궁극기 강화 수치
                                                                            
        public int EvolutionSkillIndex { get; set; }                        // 진화 스킬 인덱스
                                                                            
        public int SellPrice { get; set; }                                  // 판매 골드
                                                                            
        public eSkillAttribute SkillAttribute { get; set; }                 // 스킬 속성
                                                                            
        public eSkillUseType UseType { get; set; }                          // 스킬 사용 타입
                                                                            
        public eWeaponGroup WeaponGroup { get; set; }                       // 스킬 무기 그룹
                                                                            
        public eUsingWeapon UsingWeapon { get; set; }                       // 스킬 사용 무기
                                                                            
        public eMaterialType MaterialType { get; set; }                     // 스킬 재료 타입
                                                                            
        public int MaxStackCount { get; set; }                              // 획득할 수 있는 최대 스킬 개수
                                                                            
        /// <summary>
        /// An integer base paired with the float rate array DefHPLvUpgrade; the same pairing
        /// repeats for DefATK with DefATKLvUpgrade and DefDEF with DefDEFLvUpgrade.
        /// </summary>
        public int DefHP { get; set; }                                      // 디폴트 HP
                                                                            
        /// <summary>
        /// Five rates, a length fixed by the constructor; assigning a different array through the
        /// public setter changes the length that indexes must respect.
        /// </summary>
        public float[] DefHPLvUpgrade { get; set; }                         // 기본 HP 레벨업 상승률
                                                                            
        public int DefATK { get; set; }                                     // 디폴트 공격력
                                                                            
        public float[] DefATKLvUpgrade { get; set; }                        // 기본 공격력 레벨업 상승률
                                                                            
        public int DefDEF { get; set; }                                     // 디폴트 방어력
                                                                            
        public float[] DefDEFLvUpgrade { get; set; }                        // 기본 방어력 레벨업 상승률
                                                                            
        public int SetTime { get; set; }                                    // 시전 시간
                                                                            
        public int CoolDown { get; set; }                                   // 쿨타임
                                                                            
        public eSkillTargetType TargetType { get; set; }                    // 타겟 타입
                                                                            
        public eTargetAttribute TargetAttribute { get; set; }               // 타겟 속성
                                                                            
        public float MaxRange { get; set; }                                 // 최대 사거리 (0 = Melee)
                                                                            
        public eAnimationChange AnimationChange { get; set; }               // 애니메이션 변화
                                                                            
        public eBulletType BulletType { get; set; }                         // 발사체 타입
                                                                            
        public eActionType ActionType { get; set; }                         // 특수 행동 (돌진, 순간이동 ...)
                                                                            
        public float RushRange { get; set; }                                // 돌진 거리
                                                                            
        public eQuestion CollierActive { get; set; }                        // 충돌기능 On (스킬 이펙트와 Actor간의 충돌)
                                                                            
        public eQuestion RotateFix { get; set; }                            // 회전 고정 유무
                                                                            
        public eQuestion TargetFix { get; set; }                            // 타겟수 고정 유무

        public SkillActionAbilityData[] ActAbilityDatas { get; set; }       // 스킬 능력 1,2

        public SkillPassiveAbilityData[] PassiveAbilityDatas { get; set; }  // 스킬 능력 1,2,3

        /// <summary>
        /// Clears a fresh or reused row: the numeric properties it lists go to 0, Name to empty,
        /// and the enums to their Max member except AnimationChange. Properties it does not list,
        /// including every array, keep their current values, so on a reused instance the caller
        /// must overwrite those.
        /// </summary>
        public void Initialize()
        {
            SkillIndex = 0;

            IndexGroup = 0;

            // Empty rather than null, so Name can be read or compared without a null check.
            Name = string.Empty;

            // Max is the reset value for enums throughout this method, the same convention as the
            // other parameter types in this namespace.
            CharacterRank = eCharacterRank.Max;                     

            MaxLevel = 0;                                       
                                                                
            Reinforce = 0;                                      
                                                                
            MaxReinforce = 0;                                   
                                                                
            UltimateReinforce = eReinforceType.Max;             
                                                                
            EvolutionSkillIndex = 0;                            
                                                                
            SellPrice = 0;                                      
                                                                
            SkillAttribute = eSkillAttribute.Max;               
                                                                
            UseType = eSkillUseType.Max;                        
                                                                
            WeaponGroup = eWeaponGroup.Max;                     
                                                                
            UsingWeapon = eUsingWeapon.Max;                     
                                                                
            MaterialType = eMaterialType.Max;                   
                                                                
            MaxStackCount = 0;                                  
                                                                
            // Base stats go back to 0 here while their rate arrays keep their elements, so after a
            // reset DefHP is 0 but DefHPLvUpgrade may still hold rates from an earlier row.
            DefHP = 0;                                          
                                                                
            DefATK = 0;                                         
                                                                
            DefDEF = 0;                                         
                                                                
            SetTime = 0;                                        
                                                                
            CoolDown = 0;                                       
                                                                
            TargetType = eSkillTargetType.Max;                  
                                                                
            TargetAttribute = eTargetAttribute.Max;             
                                                                
            // Zero is the value the MaxRange note ties to melee, so an instance fresh from
            // Initialize reads as a melee skill until a range is loaded.
            MaxRange = 0;                                       
                                                                
            // Unlike the other enums here, this starts at UnChange instead of Max, so a check for
            // UnChange passes on a row that has not been filled.
            AnimationChange = eAnimationChange.UnChange;        
                                                                
            BulletType = eBulletType.Max;                       
                                                                
            ActionType = eActionType.Max;
                                                                
            // CollierActive, RotateFix and TargetFix all start at eQuestion.Max, so each must be
            // set explicitly by whoever fills the row.
            CollierActive = eQuestion.Max;
                                                                
            RotateFix = eQuestion.Max;
                                                                
            TargetFix = eQuestion.Max;
        }
    }
}
