namespace Packet.DataType
{
    using System;

    public enum eAccessoriesSubOptionType
    {
        Accuracy = 0,               //명중
        Critical = 1,               //치명타
        Critical_Damage = 2,        //치명타 데미지
        Effect_Accuracy = 3,        //효과 명중
        Evasion = 4,                //회피
        Block = 5,                  //막기
        Effect_Resist = 6,          //효과 저항
        Justice_Resist = 7,         //정의 속성 방어력
        Proprieties_Resist = 8,     //예의 속성 방어력
        Benevolence_Resist = 9,     //인자 속성 방어력
        Wisdom_Resist = 10,          //지혜 속성 방어력
        ItemEffect = 11,
        Max = 12,
    }

    public enum eActionType
    {
        Melee = 0,		// 근접
        Range = 1,		// 원거리
        Rush = 2,		// 돌진
        Max = 3,		// 액션 종류 최대치
    }

    /// <summary> 사용 가능 여부 </summary>
    public enum eActive
    {
        None = 0,
        Disable = 1,
        Able = 2,
        Max = 3
    }

    /// <summary>
    /// 기술 애니메이션 변경 여부
    /// </summary>
    public enum eAnimationChange
    {
        UnChange = 0,           //애니메이션 변경 불가
        Change = 1,             //애니메이션 변경 가능 (기본 상태)
        Max = 2,
    }

    public enum eArenaAbusingCheckType
    {
        Login = 0,                  // 로그인시
        ArenaCalculate = 1,         // 미보상 대전 결과 체크
        Max = 2,                    
    }

    public enum eArmorSubOptionType
    {
        Accuracy = 0,               //명중
        Critical = 1,               //치명타
        Critical_Damage = 2,        //치명타 데미지
        Effect_Accuracy = 3,        //효과 명중
        Evasion = 4,                //회피
        Block = 5,                  //막기
        Effect_Resist = 6,          //효과 저항
        Max = 7
    }

    /// <summary>
    /// 보상 보너스 속성 타입 (업적, 길드 활동 점수 등)
    /// </summary>
    public enum eBonusPropertyLogType
    {
        GuildContributePoint = 0,        //길드 기여 점수
        Max = 1,
    }

    public enum eBulletType
    {
        Normal = 0,		//일반탄
        RoamingBulletReach = 1,		//유도탄 : 사거리 이내
        DirectionBulletPiercing = 2,        //파고드는 탄 : 사거리 무시
        Max = 3
    }

    public enum eCalculateType
    {
        Integer = 0,
        Percent = 1,
        Max = 2
    }

    public enum eCashType
    {
        Real,		// 구매 캐시
        Bonus,		// 보너스 캐시
        Max
    }

    public enum eCharacterGrade
    {
        // 클라이언트문자열에 등급 의존성 고려해서 데이터 변경시 체크 필요.
        C,
        B,
        A,
        S,
        SS,
        SSS,
        Max
    }

    public enum eCharacterRank
    {
        Norank,
        Normal,
        Boss,
        Hero,
        Main,
        God,
        Max
    }
}
