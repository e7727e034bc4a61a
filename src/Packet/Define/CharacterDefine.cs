using System;

namespace Packet.Define
{
    /// <summary>
    /// Limits and default ids for characters, decks, currencies and talents, shared by client and
    /// server.
    /// </summary>
    public static class CharacterDefine
    {
        public const int NICK_NAME_MIN_LENGTH = 2; // 닉네임 최소 길이
        public const int NICK_NAME_MAX_LENGTH = 8; // 닉네임 최대 길이
        /// <summary>
        /// The stored column allows twice the shown nickname length, matching DB_VARCHAR_MULTI of
        /// 2: 8 * 2 = 16.
        /// </summary>
        public const int NICK_NAME_MAX_LENGTH_DB = 16; // 닉네임 최대 길이 (DB)

        /// <summary>
        /// Draw rates are expressed out of 10000, so a rate of 250 means 2.5 percent.
        /// </summary>
        public const int DRAW_RATE_MAX_VALUE = 10000; // 뽑기 확률 최대값

        public const int CHARACTER_MAX_COUNT = 2; // Character 최대 갯수

        public const int DEFAULT_ZONE_INDEX = 1; // 기본 Zone 이동 번호
        public const int DEFAULT_STAGE_INDEX = 1; // 기본 Zone의 Stage 이동 번호

        public const int DEFAULT_SET_COSTUME_MAX_COUNT = 3; // 기본 Costume 최대 갯수
        public const int DEFAULT_SET_TALENT_TYPE_MAX_COUNT = 6; // 기본 Talent Type 최대 갯수

        /// <summary>
        /// The empty slot and empty deck ids are -1 so they never collide with a real id, which
        /// starts at 0 or above.
        /// </summary>
        public const int EMPTY_SLOT_ID = -1; // 빈 슬롯의 아이디

        public const int EMPTY_DECK_ID = -1; // 기본 덱 아이디
        public const int EMPTY_DECK_SLOT_ID = -1; // 기본 덱 슬롯 아이디

        public const int CREATE_PREVIOUS_LEVEL = 0; // 캐릭터 생성 이전 레벨

        /// <summary>
        /// Deck id 0 is also the fixed deck used for guild match-up in ItemDefine and SkillDefine.
        /// </summary>
        public const int BASE_DECK_ID = 0; // 기본 덱아이디

        public const int SKILL_DECK_MAX_COUNT = 3; // 스킬덱 최대 갯수
        public const int SKILL_DECK_ACTIVE_SKILL_SLOT_MAX_COUNT = 6; // 스킬덱안 액티브 스킬 슬롯 최대 갯수
        public const int SKILL_DECK_PASSIVE_SKILL_SLOT_MAX_COUNT = 4; // 스킬덱안 패시브 스킬 슬롯 최대 갯수
        public const int SKILL_DECK_GUILD_MATCHUP_MAX_COUNT = 1; // 스킬덱안 길드 매치업 슬롯 최대 갯수

        public const int ITEM_DECK_WEAPON_SLOT_MAX_COUNT = 6; // 아이템덱안 무기 슬롯 최대 갯수
        public const int ITEM_DECK_ARMOR_SLOT_MAX_COUNT = 3; // 아이템덱안 방어구 슬롯 최대 갯수
        public const int ITEM_DECK_ACCESSORY_SLOT_MAX_COUNT = 4; // 아이템덱안 장신구 슬롯 최대 갯수
        public const int ITEM_DECK_MAX_COUNT = 3; // 아이템덱 최대 갯수
        /// <summary>
        /// Weapon, armor and accessory slot counts add up to this value: 6 + 3 + 4 = 13.
        /// </summary>
        public const int ITEM_DECK_EQUIP_SLOT_MAX_COUNT = 13; // 아이템덱안 장비 슬롯 최대 갯수
        public const int ITEM_DECK_GUILD_MATCHUP_MAX_COUNT = 1;

        /// <summary>
        /// These caps fit in an int; adding gains without a clamp past 100000000 could still
        /// approach int range on repeated sums.
        /// </summary>
        public const int MAX_GOLD = 100000000; // 골드 최대 보유량
        public const int MAX_CASH = 100000000; // 보석 최대 보유량
        public const int MAX_FRIENDSHIP_POINT = 500; // 우정 포인트 최대 보유량
        public const int MAX_ARENA_POINT = 500; // 아레나 포인트 최대 보유량
        public const int MAX_GUILD_CONTRIBUTE_POINT = 100000000; // 길드 공헌 포인트 최대 보유량

        /// <summary>
        /// A float multiplier, so a base experience of 100 from the same skill becomes 200.
        /// </summary>
        public const float SKILL_REINFORCEMENT_MATERIAL_TYPE_BONUS_RATE = 2; // 동일한 스킬로 진화했을 때 강화 보상 스킬 경험치 보너스 비율

        public const int CHARACTER_MIN_LEVEL = 1; // Character 최소 레벨
        public const int CHARACTER_MIN_EXP = 0; // Character 최소 경험치
        public const int CHARACTER_TALENT_MIN_POINT = 1; // Character 최소 재능 포인트 획득값
        public const int CHARACTER_TALENT_MAX_LEVEL = 20; // Talent 최대 레벨
        public const int CHARACTER_TALENT_MASS_POINT = 5; // 일괄 생성 시 획득 재능 포인트
    }
}
