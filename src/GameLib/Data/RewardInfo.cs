/*
 * Holds one reward definition as a rate plus a Min/Max pair or an index for each of fourteen
 * reward kinds, either zeroed by the parameterless constructor or copied property by property from
 * a RewardInfoStruct. Values can change after construction only through Initialize, which resets
 * everything to zero and an empty description. IsExistsType asks whether one reward kind has a
 * positive rate; IsSingleType asks whether that kind is the only one with a nonzero rate, so a
 * caller can tell a pure gold reward from a mixed one. Neither query looks at Min, Max, Index or
 * count values.
 */
using Packet.Define;
using Packet.DataType;

namespace GameLib.Data
{
	public class RewardInfo
	{	
		/// <summary>
		/// Starts from the same all-zero state Initialize produces, so a default instance reports
		/// false from both IsExistsType and IsSingleType for every reward type.
		/// </summary>
		public RewardInfo()
		{
			Initialize();
		}
		
		/// <summary>
		/// Copies every property from the struct, Des included, so it needs no Initialize call
		/// first. A property added to both types must be copied here, reset in Initialize and, if
		/// it is a rate, tested in both queries, or it will silently keep its default or be
		/// ignored.
		/// </summary>
		public RewardInfo(ref RewardInfoStruct rhs)
		{
			Reward_Index = rhs.Reward_Index;
			Gold_Rate = rhs.Gold_Rate;
			Gold_Min = rhs.Gold_Min;
			Gold_Max = rhs.Gold_Max;
			Cash_Rate = rhs.Cash_Rate;
			Cash_Min = rhs.Cash_Min;
			Cash_Max = rhs.Cash_Max;
			FriendshipPoint_Rate = rhs.FriendshipPoint_Rate;
			FriendshipPoint_Min = rhs.FriendshipPoint_Min;
			FriendshipPoint_Max = rhs.FriendshipPoint_Max;
			ContributePoint_Rate = rhs.ContributePoint_Rate;
			ContributePoint_Min = rhs.ContributePoint_Min;
			ContributePoint_Max = rhs.ContributePoint_Max;
			Skill_SelectBox_Rate = rhs.Skill_SelectBox_Rate;
			Skill_SelectBox_Index = rhs.Skill_SelectBox_Index;
			Skill_RandomBox_Rate = rhs.Skill_RandomBox_Rate;
			Skill_RandomBox_Index = rhs.Skill_RandomBox_Index;
			Skill_Rate = rhs.Skill_Rate;
			Skill_Index = rhs.Skill_Index;
			Item_RandomBox_Rate = rhs.Item_RandomBox_Rate;
			Item_RandomBox_Index = rhs.Item_RandomBox_Index;
			Item_Rate = rhs.Item_Rate;
			Item_Index = rhs.Item_Index;
			Item_CountMin = rhs.Item_CountMin;
			Item_CountMax = rhs.Item_CountMax;
			AdventurePower_Rate = rhs.AdventurePower_Rate;
			AdventurePower_Min = rhs.AdventurePower_Min;
			AdventurePower_Max = rhs.AdventurePower_Max;
			DungeonPower_Rate = rhs.DungeonPower_Rate;
			DungeonPower_Min = rhs.DungeonPower_Min;
			DungeonPower_Max = rhs.DungeonPower_Max;
			ArenaPower_Rate = rhs.ArenaPower_Rate;
			ArenaPower_Min = rhs.ArenaPower_Min;
			ArenaPower_Max = rhs.ArenaPower_Max;
			GuildRacePower_Rate = rhs.GuildRacePower_Rate;
			GuildRacePower_Min = rhs.GuildRacePower_Min;
			GuildRacePower_Max = rhs.GuildRacePower_Max;
			GuildMatchUpPower_Rate = rhs.GuildMatchUpPower_Rate;
			GuildMatchUpPower_Min = rhs.GuildMatchUpPower_Min;
			GuildMatchUpPower_Max = rhs.GuildMatchUpPower_Max;
			Des = rhs.Des;
		}
		
		public int Reward_Index{ get; private set; }
		/// <summary>
		/// Each _Rate property is the key the queries test: any value above zero counts as present
		/// and other kinds must be exactly zero, so a negative rate is absent for its own kind yet
		/// still makes IsSingleType false for every other kind.
		/// </summary>
		public int Gold_Rate{ get; private set; }
		public int Gold_Min{ get; private set; }
		public int Gold_Max{ get; private set; }
		public int Cash_Rate{ get; private set; }
		public int Cash_Min{ get; private set; }
		public int Cash_Max{ get; private set; }
		public int FriendshipPoint_Rate{ get; private set; }
		public int FriendshipPoint_Min{ get; private set; }
		public int FriendshipPoint_Max{ get; private set; }
		public int ContributePoint_Rate{ get; private set; }
		public int ContributePoint_Min{ get; private set; }
		public int ContributePoint_Max{ get; private set; }
		/// <summary>
		/// Skill rewards and the item box pair a rate with an index instead of a Min/Max range.
		/// </summary>
		public int Skill_SelectBox_Rate{ get; private set; }
		public int Skill_SelectBox_Index{ get; private set; }
		public int Skill_RandomBox_Rate{ get; private set; }
		public int Skill_RandomBox_Index{ get; private set; }
		public int Skill_Rate{ get; private set; }
		public int Skill_Index{ get; private set; }
		public int Item_RandomBox_Rate{ get; private set; }
		public int Item_RandomBox_Index{ get; private set; }
		public int Item_Rate{ get; private set; }
		public int Item_Index{ get; private set; }
		/// <summary>
		/// Item_CountMin and Item_CountMax give a count range for the fixed item reward only; the
		/// item box has just a rate and an index.
		/// </summary>
		public int Item_CountMin{ get; private set; }
		public int Item_CountMax{ get; private set; }
		public int AdventurePower_Rate{ get; private set; }
		public int AdventurePower_Min{ get; private set; }
		public int AdventurePower_Max{ get; private set; }
		public int DungeonPower_Rate{ get; private set; }
		public int DungeonPower_Min{ get; private set; }
		public int DungeonPower_Max{ get; private set; }
		public int ArenaPower_Rate{ get; private set; }
		public int ArenaPower_Min{ get; private set; }
		public int ArenaPower_Max{ get; private set; }
		public int GuildRacePower_Rate{ get; private set; }
		public int GuildRacePower_Min{ get; private set; }
		public int GuildRacePower_Max{ get; private set; }
		public int GuildMatchUpPower_Rate{ get; private set; }
		public int GuildMatchUpPower_Min{ get; private set; }
		public int GuildMatchUpPower_Max{ get; private set; }
		public string Des{ get; private set; }
		
		/// <summary>
		/// Resets the instance in place to zero for every numeric property and an empty Des; being
		/// public, it lets a caller reuse one object, and afterwards both queries return false for
		/// every type.
		/// </summary>
		public void Initialize()
		{
			Reward_Index = 0;
			Gold_Rate = 0;
			Gold_Min = 0;
			Gold_Max = 0;
			Cash_Rate = 0;
			Cash_Min = 0;
			Cash_Max = 0;
			FriendshipPoint_Rate = 0;
			FriendshipPoint_Min = 0;		
			FriendshipPoint_Max = 0;
			ContributePoint_Rate = 0;
			ContributePoint_Min = 0;
			ContributePoint_Max = 0;
			Skill_SelectBox_Rate = 0;
			Skill_SelectBox_Index = 0;
			Skill_RandomBox_Rate = 0;
			Skill_RandomBox_Index = 0;
			Skill_Rate = 0;
			Skill_Index = 0;
			Item_RandomBox_Rate = 0;
			Item_RandomBox_Index = 0;
			Item_Rate = 0;
			Item_Index = 0;
			Item_CountMin = 0;
			Item_CountMax = 0;
			AdventurePower_Rate = 0;
			AdventurePower_Min = 0;
			AdventurePower_Max = 0;
			DungeonPower_Rate = 0;
			DungeonPower_Min = 0;
			DungeonPower_Max = 0;
			ArenaPower_Rate = 0;
			ArenaPower_Min = 0;
			ArenaPower_Max = 0;
			GuildRacePower_Rate = 0;
			GuildRacePower_Min = 0;
			GuildRacePower_Max = 0;
			GuildMatchUpPower_Rate = 0;
			GuildMatchUpPower_Min = 0;
			GuildMatchUpPower_Max = 0;
			// Des becomes string.Empty rather than null, so reading it after a reset never yields
			// null.
			Des = string.Empty;
		}
		
		/// <summary>
		/// Returns true only when the rate for checkRewardType is positive and all thirteen other
		/// rates are exactly zero. Example: Gold_Rate 100 with every other rate 0 gives true for
		/// Gold and false for Cash; adding Item_Rate 50 makes Gold false too, while IsExistsType
		/// still reports both Gold and ItemFixed.
		/// </summary>
		public bool IsSingleType(eRewardType checkRewardType)
		{
			// Each case spells out all fourteen rate tests in property order, with only its own
			// term changed from == 0 to 0 <, so every case must be edited when a rate is added.
			switch(checkRewardType)
			{
				case eRewardType.Gold:
					return 0 < Gold_Rate && Cash_Rate == 0 && FriendshipPoint_Rate == 0 && ContributePoint_Rate == 0 && Skill_SelectBox_Rate == 0 && Skill_RandomBox_Rate == 0 && Skill_Rate == 0 && Item_RandomBox_Rate == 0 && Item_Rate == 0 && AdventurePower_Rate == 0 && DungeonPower_Rate == 0 && ArenaPower_Rate == 0 && GuildRacePower_Rate == 0 && 0 == GuildMatchUpPower_Rate;
				case eRewardType.Cash:
					return Gold_Rate == 0 && 0 < Cash_Rate && FriendshipPoint_Rate == 0 && ContributePoint_Rate == 0 && Skill_SelectBox_Rate == 0 && Skill_RandomBox_Rate == 0 && Skill_Rate == 0 && Item_RandomBox_Rate == 0 && Item_Rate == 0 && AdventurePower_Rate == 0 && DungeonPower_Rate == 0 && ArenaPower_Rate == 0 && GuildRacePower_Rate == 0 && 0 == GuildMatchUpPower_Rate;
				case eRewardType.FriendshipPoint:
					return Gold_Rate == 0 && Cash_Rate == 0 && 0 < FriendshipPoint_Rate && ContributePoint_Rate == 0 && Skill_SelectBox_Rate == 0 && Skill_RandomBox_Rate == 0 && Skill_Rate == 0 && Item_RandomBox_Rate == 0 && Item_Rate == 0 && AdventurePower_Rate == 0 && DungeonPower_Rate == 0 && ArenaPower_Rate == 0 && GuildRacePower_Rate == 0 && 0 == GuildMatchUpPower_Rate;
				// SkillRandomBox, SkillSelectBox and SkillFixed read Skill_RandomBox_Rate,
				// Skill_SelectBox_Rate and Skill_Rate; the three are separate kinds, so a reward
				// with two skill rates set is single for none of them.
				case eRewardType.SkillRandomBox:
					return Gold_Rate == 0 && Cash_Rate == 0 && FriendshipPoint_Rate == 0 && ContributePoint_Rate == 0 && Skill_SelectBox_Rate == 0 && 0 < Skill_RandomBox_Rate && Skill_Rate == 0 && Item_RandomBox_Rate == 0 && Item_Rate == 0 && AdventurePower_Rate == 0 && DungeonPower_Rate == 0 && ArenaPower_Rate == 0 && GuildRacePower_Rate == 0 && 0 == GuildMatchUpPower_Rate;
				case eRewardType.SkillSelectBox:
					return Gold_Rate == 0 && Cash_Rate == 0 && FriendshipPoint_Rate == 0 && ContributePoint_Rate == 0 && 0 < Skill_SelectBox_Rate && Skill_RandomBox_Rate == 0 && Skill_Rate == 0 && Item_RandomBox_Rate == 0 && Item_Rate == 0 && AdventurePower_Rate == 0 && DungeonPower_Rate == 0 && ArenaPower_Rate == 0 && GuildRacePower_Rate == 0 && 0 == GuildMatchUpPower_Rate;
				case eRewardType.SkillFixed:
					return Gold_Rate == 0 && Cash_Rate == 0 && FriendshipPoint_Rate == 0 && ContributePoint_Rate == 0 && Skill_SelectBox_Rate == 0 && Skill_RandomBox_Rate == 0 && 0 < Skill_Rate && Item_RandomBox_Rate == 0 && Item_Rate == 0 && AdventurePower_Rate == 0 && DungeonPower_Rate == 0 && ArenaPower_Rate == 0 && GuildRacePower_Rate == 0 && 0 == GuildMatchUpPower_Rate;
				// ItemRandomBox reads Item_RandomBox_Rate and ItemFixed reads Item_Rate; as with
				// skills, setting both makes neither single.
				case eRewardType.ItemRandomBox:
					return Gold_Rate == 0 && Cash_Rate == 0 && FriendshipPoint_Rate == 0 && ContributePoint_Rate == 0 && Skill_SelectBox_Rate == 0 && Skill_RandomBox_Rate == 0 && Skill_Rate == 0 && 0 < Item_RandomBox_Rate && Item_Rate == 0 && AdventurePower_Rate == 0 && DungeonPower_Rate == 0 && ArenaPower_Rate == 0 && GuildRacePower_Rate == 0 && 0 == GuildMatchUpPower_Rate;
				case eRewardType.ItemFixed:
					return Gold_Rate == 0 && Cash_Rate == 0 && FriendshipPoint_Rate == 0 && ContributePoint_Rate == 0 && Skill_SelectBox_Rate == 0 && Skill_RandomBox_Rate == 0 && Skill_Rate == 0 && Item_RandomBox_Rate == 0 && 0 < Item_Rate && AdventurePower_Rate == 0 && DungeonPower_Rate == 0 && ArenaPower_Rate == 0 && GuildRacePower_Rate == 0 && 0 == GuildMatchUpPower_Rate;
				case eRewardType.AdventurePower:
					return Gold_Rate == 0 && Cash_Rate == 0 && FriendshipPoint_Rate == 0 && ContributePoint_Rate == 0 && Skill_SelectBox_Rate == 0 && Skill_RandomBox_Rate == 0 && Skill_Rate == 0 && Item_RandomBox_Rate == 0 && Item_Rate == 0 && 0 < AdventurePower_Rate && DungeonPower_Rate == 0 && ArenaPower_Rate == 0 && GuildRacePower_Rate == 0 && 0 == GuildMatchUpPower_Rate;
				case eRewardType.ArenaPower:
					return Gold_Rate == 0 && Cash_Rate == 0 && FriendshipPoint_Rate == 0 && ContributePoint_Rate == 0 && Skill_SelectBox_Rate == 0 && Skill_RandomBox_Rate == 0 && Skill_Rate == 0 && Item_RandomBox_Rate == 0 && Item_Rate == 0 && AdventurePower_Rate == 0 && DungeonPower_Rate == 0 && 0 < ArenaPower_Rate && GuildRacePower_Rate == 0 && 0 == GuildMatchUpPower_Rate;
				case eRewardType.DungeonPower:
					return Gold_Rate == 0 && Cash_Rate == 0 && FriendshipPoint_Rate == 0 && ContributePoint_Rate == 0 && Skill_SelectBox_Rate == 0 && Skill_RandomBox_Rate == 0 && Skill_Rate == 0 && Item_RandomBox_Rate == 0 && Item_Rate == 0 && AdventurePower_Rate == 0 && 0 < DungeonPower_Rate && ArenaPower_Rate == 0 && GuildRacePower_Rate == 0 && 0 == GuildMatchUpPower_Rate;
				case eRewardType.GuildMatchUpPower:
					return Gold_Rate == 0 && Cash_Rate == 0 && FriendshipPoint_Rate == 0 && ContributePoint_Rate == 0 && Skill_SelectBox_Rate == 0 && Skill_RandomBox_Rate == 0 && Skill_Rate == 0 && Item_RandomBox_Rate == 0 && Item_Rate == 0 && AdventurePower_Rate == 0 && DungeonPower_Rate == 0 && ArenaPower_Rate == 0 && GuildRacePower_Rate == 0 && 0 < GuildMatchUpPower_Rate;
				case eRewardType.GuildRacePower:
					return Gold_Rate == 0 && Cash_Rate == 0 && FriendshipPoint_Rate == 0 && ContributePoint_Rate == 0 && Skill_SelectBox_Rate == 0 && Skill_RandomBox_Rate == 0 && Skill_Rate == 0 && Item_RandomBox_Rate == 0 && Item_Rate == 0 && AdventurePower_Rate == 0 && DungeonPower_Rate == 0 && ArenaPower_Rate == 0 && 0 < GuildRacePower_Rate && 0 == GuildMatchUpPower_Rate;
				case eRewardType.ContributePoint:
					return Gold_Rate == 0 && Cash_Rate == 0 && FriendshipPoint_Rate == 0 && 0 < ContributePoint_Rate && Skill_SelectBox_Rate == 0 && Skill_RandomBox_Rate == 0 && Skill_Rate == 0 && Item_RandomBox_Rate == 0 && Item_Rate == 0 && AdventurePower_Rate == 0 && DungeonPower_Rate == 0 && ArenaPower_Rate == 0 && GuildRacePower_Rate == 0 && 0 == GuildMatchUpPower_Rate;
			}

			// Reached for any eRewardType value without a case, so an unlisted type is never
			// reported as single even when exactly one rate is set.
			return false;
		}

		/// <summary>
		/// Tests one rate and ignores the rest: true when the rate mapped to checkRewardType is
		/// above zero. ItemFixed reads Item_Rate and SkillFixed reads Skill_Rate, while each box
		/// kind reads its own box rate.
		/// </summary>
		public bool IsExistsType(eRewardType checkRewardType)
		{
			// Covers the same fourteen reward types as IsSingleType, so the two methods recognise
			// the same set.
			switch(checkRewardType)
			{
			case eRewardType.AdventurePower:
				return 0 < AdventurePower_Rate;
			case eRewardType.ArenaPower:
				return 0 < ArenaPower_Rate;
			case eRewardType.Cash:
				return 0 < Cash_Rate;
			case eRewardType.DungeonPower:
				return 0 < DungeonPower_Rate;
			case eRewardType.FriendshipPoint:
				return 0 < FriendshipPoint_Rate;
			case eRewardType.Gold:
				return 0 < Gold_Rate;
			case eRewardType.GuildMatchUpPower:
				return 0 < GuildMatchUpPower_Rate;
			case eRewardType.GuildRacePower:
				return 0 < GuildRacePower_Rate;
			case eRewardType.ItemFixed:
				return 0 < Item_Rate;
			case eRewardType.ItemRandomBox:
				return 0 < Item_RandomBox_Rate;
			case eRewardType.SkillFixed:
				return 0 < Skill_Rate;
			case eRewardType.SkillRandomBox:
				return 0 < Skill_RandomBox_Rate;
			case eRewardType.SkillSelectBox:
				return 0 < Skill_SelectBox_Rate;
			case eRewardType.ContributePoint:
				return 0 < ContributePoint_Rate;
			}
			
			// Same fallback as IsSingleType: a type without a case is reported absent.
			return false;
		}
	}
}
