/*
 * Loads the RewardInfo table into RewardInfoData records keyed by RewardIndex, one record per row.
 * Each reward kind has a Rate column, followed by either Min and Max bounds or an Index value. The
 * row ends with a block of float Checkup rates. Parsing goes through the base loader's ParseInt,
 * ParseString and ParseFloat helpers in strict column order.
 */
using UnityEngine;

namespace DORTATIA
{
    /// <summary>
    /// Fields appear in the same order as the 55 columns SetData reads. The Checkup block has
    /// thirteen floats, one for each Rate field except ContributePoint_Rate, which has no Checkup
    /// counterpart.
    /// </summary>
    public class RewardInfoData 
    {
        public int RewardIndex;
        public string Des;
        /// <summary>
        /// Read as a float, unlike the integer Rate fields that follow it.
        /// </summary>
        public float Sum_Rating;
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

        /// <summary>
        /// These kinds pair a Rate with an Index value instead of a Min and Max amount; Item also
        /// carries a count range.
        /// </summary>
        public int Skill_SelectBox_Rate;
        public int Skill_SelectBox_Index;
        public int Skill_RandomBox_Rate;
        public int Skill_RandomBox_Index;
        public int Skill_Rate ;
        public int Skill_Index;
        public int Item_RandomBox_Rate;
        public int Item_RandomBox_Index;
        public int Item_Rate;
        public int Item_Index;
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

        // checkup
        public float Checkup_Gold_Rate;
        public float Checkup_Cash_Rate;
        public float Checkup_FriendshipPoint_Rate;
        public float Checkup_Skill_SelectBox_Rate;
        public float Checkup_Skill_RandomBox_Rate;
        public float Checkup_Skill_Rate ;
        public float Checkup_Item_RandomBox_Rate;
        public float Checkup_Item_Rate;
        public float Checkup_AdventurePower_Rate;
        public float Checkup_DungeonPower_Rate;
        public float Checkup_ArenaPower_Rate;
        public float Checkup_GuildRacePower_Rate;
        public float Checkup_GuildMatchUpPower_Rate;
    }

    public class RewardInfo : CSVLoader<RewardInfoData>
    {
        public RewardInfo()
            : base("RewardInfo", "Data/BaseLoadInfo" ) 
        {
        }

        /// <summary>
        /// Column positions follow from the order. Sum_Rating is column 2, the Gold triple starts
        /// at 3, the ContributePoint triple at 12, and the skill and item fields at 15. The five
        /// power triples start at 27, and the Checkup block fills 42 through 54. Inserting a column
        /// anywhere shifts every field after it.
        /// </summary>
        public override void SetData(ref string[] columns_ )
        {
            int index = 0;
            RewardInfoData data = new RewardInfoData();

            data.RewardIndex = ParseInt( columns_[ index++ ] ) ;
            data.Des = ParseString( columns_[ index++ ] );
            data.Sum_Rating = ParseFloat( columns_[ index++ ] );
            data.Gold_Rate = ParseInt( columns_[ index++ ] );
            data.Gold_Min = ParseInt( columns_[ index++ ] );
            data.Gold_Max = ParseInt( columns_[ index++ ] );
            data.Cash_Rate = ParseInt( columns_[ index++ ] );
            data.Cash_Min = ParseInt( columns_[ index++ ] );
            data.Cash_Max = ParseInt( columns_[ index++ ] );
            data.FriendshipPoint_Rate = ParseInt( columns_[ index++ ] );
            data.FriendshipPoint_Min = ParseInt( columns_[ index++ ] );
            data.FriendshipPoint_Max = ParseInt( columns_[ index++ ] );

            // The ContributePoint triple sits between the friendship and skill columns and must be
            // read here to keep later columns aligned, even though the Checkup block has no entry
            // for it.
            data.ContributePoint_Rate = ParseInt( columns_[ index++ ] ) ;
            data.ContributePoint_Min = ParseInt( columns_[ index++ ] ) ;
            data.ContributePoint_Max = ParseInt( columns_[ index++ ] ) ;

            data.Skill_SelectBox_Rate = ParseInt( columns_[ index++ ] );
            data.Skill_SelectBox_Index = ParseInt( columns_[ index++ ] );
            data.Skill_RandomBox_Rate = ParseInt( columns_[ index++ ] );
            data.Skill_RandomBox_Index = ParseInt( columns_[ index++ ] );
            data.Skill_Rate = ParseInt( columns_[ index++ ] ) ;
            data.Skill_Index = ParseInt( columns_[ index++ ] );
            data.Item_RandomBox_Rate = ParseInt( columns_[ index++ ] );
            data.Item_RandomBox_Index = ParseInt( columns_[ index++ ] );
            data.Item_Rate = ParseInt( columns_[ index++ ] );
            data.Item_Index = ParseInt( columns_[ index++ ] );
            // Item_CountMin and Item_CountMax follow Item_Index; they are the only count range
            // among the index-based kinds.
            data.Item_CountMin = ParseInt( columns_[ index++ ] );
            data.Item_CountMax = ParseInt( columns_[ index++ ] );

            data.AdventurePower_Rate = ParseInt( columns_[ index++ ] );
            data.AdventurePower_Min = ParseInt( columns_[ index++ ] );
            data.AdventurePower_Max = ParseInt( columns_[ index++ ] );
            data.DungeonPower_Rate = ParseInt( columns_[ index++ ] );
            data.DungeonPower_Min = ParseInt( columns_[ index++ ] );
            data.DungeonPower_Max = ParseInt( columns_[ index++ ] );
            data.ArenaPower_Rate = ParseInt( columns_[ index++ ] );
            data.ArenaPower_Min = ParseInt( columns_[ index++ ] );
            data.ArenaPower_Max = ParseInt( columns_[ index++ ] );
            data.GuildRacePower_Rate = ParseInt( columns_[ index++ ] );
            data.GuildRacePower_Min = ParseInt( columns_[ index++ ] );
            data.GuildRacePower_Max = ParseInt( columns_[ index++ ] );
            data.GuildMatchUpPower_Rate = ParseInt( columns_[ index++ ] );
            data.GuildMatchUpPower_Min = ParseInt( columns_[ index++ ] );
            data.GuildMatchUpPower_Max = ParseInt( columns_[ index++ ] );

            // The Checkup block follows the same kind order as the Rate fields, with
            // ContributePoint left out, so column 42 is Checkup_Gold_Rate and column 54 is
            // Checkup_GuildMatchUpPower_Rate.
            data.Checkup_Gold_Rate = ParseFloat( columns_[ index++ ] );
            data.Checkup_Cash_Rate = ParseFloat( columns_[ index++ ] );
            data.Checkup_FriendshipPoint_Rate = ParseFloat( columns_[ index++ ] );
            data.Checkup_Skill_SelectBox_Rate = ParseFloat( columns_[ index++ ] );
            data.Checkup_Skill_RandomBox_Rate = ParseFloat( columns_[ index++ ] );
            data.Checkup_Skill_Rate = ParseFloat( columns_[ index++ ] );
            data.Checkup_Item_RandomBox_Rate = ParseFloat( columns_[ index++ ] );
            data.Checkup_Item_Rate = ParseFloat( columns_[ index++ ] );
            data.Checkup_AdventurePower_Rate = ParseFloat( columns_[ index++ ] );
            data.Checkup_DungeonPower_Rate = ParseFloat( columns_[ index++ ] );
            data.Checkup_ArenaPower_Rate = ParseFloat( columns_[ index++ ] ) ;
            data.Checkup_GuildRacePower_Rate = ParseFloat( columns_[ index++ ] );
            data.Checkup_GuildMatchUpPower_Rate = ParseFloat( columns_[ index++ ] );

            // RewardIndex from column 0 is the key under which the record is stored.
            _dictionary.Add( data.RewardIndex, data );
        }
    }
}
