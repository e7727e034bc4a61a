/*
 * One reward row as flat int columns: each currency and power kind repeats a Rate, Min and Max
 * triple, each box and the skill a Rate and Index pair, and the item a Rate, an Index and a count
 * range.
 */
namespace GameLib.Data
{
    public struct RewardInfoStruct
    {
        public int Reward_Index;
        /// <summary>
        /// The first Rate, Min, Max triple; the kinds below through GuildMatchUpPower repeat this
        /// shape, except the boxes, the skill and the item.
        /// </summary>
        public int Gold_Rate;
        public int Gold_Min;
        public int Gold_Max;
        public int Cash_Rate;
        public int Cash_Min;
        public int Cash_Max;
        public int FriendshipPoint_Rate;
        public int FriendshipPoint_Min;
        public int FriendshipPoint_Max;
        public int ContributePoint_Rate;
        public int ContributePoint_Min;
        public int ContributePoint_Max;
        public int Skill_SelectBox_Rate;
        public int Skill_SelectBox_Index;
        public int Skill_RandomBox_Rate;
        public int Skill_RandomBox_Index;
        public int Skill_Rate;
        public int Skill_Index;
        public int Item_RandomBox_Rate;
        public int Item_RandomBox_Index;
        public int Item_Rate;
        public int Item_Index;
        /// <summary>
        /// Only the item carries a count range; the boxes and the skill name just an index.
        /// </summary>
        public int Item_CountMin;
        public int Item_CountMax;
        public int AdventurePower_Rate;
        public int AdventurePower_Min;
        public int AdventurePower_Max;
        public int DungeonPower_Rate;
        public int DungeonPower_Min;
        public int DungeonPower_Max;
        public int ArenaPower_Rate;
        public int ArenaPower_Min;
        public int ArenaPower_Max;
        public int GuildRacePower_Rate;
        public int GuildRacePower_Min;
        public int GuildRacePower_Max;
        public int GuildMatchUpPower_Rate;
        public int GuildMatchUpPower_Min;
        public int GuildMatchUpPower_Max;
        public string Des;
    }
}
