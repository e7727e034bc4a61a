/*
 * Builds skill, item, mail and reward rows and a character's decks and guild info through
 * GameLib's ContentsFactoryManager and DataSerialization, then checks the values, copies and round
 * trips that come out. Each test stands alone and shares no state; only SkillRow is shared,
 * feeding the new-skill test and the lock cases. The storage tests go from data to its XML row and
 * back, and for items a second time, so a value lost or changed on either leg shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameLib.Data;
using GameLib.Utility;
using Packet.Data;
using Packet.DataType;
using Xunit;

namespace Dortatia.Tests
{
	// The rules of GameLib's ContentsFactoryManager that a new account's items, skills, mails and decks rest on.
	public class GameLibTests
	{
		/// <summary>
		/// The index stays at 1201 for every row, so the rows differ only in the three fields that
		/// the cases vary.
		/// </summary>
		static SkillInfo SkillRow( eSkillUseType useType, eCharacterRank rank, eMaterialType materialType )
		{
			return new SkillInfo( new SkillInfoParam() { SkillIndex = 1201, UseType = useType, CharacterRank = rank, MaterialType = materialType } );
		}

		[Fact]
		public void NewSkillFromItsTableRowStartsAtLevelOneWithTheRowsLock()
		{
			// The 2 passed in becomes the count; by the lock theory's cases, an Active skill at
			// Normal rank comes out locked.
			SkillData skill = ContentsFactoryManager.NewSkillData( SkillRow( eSkillUseType.Active, eCharacterRank.Normal, eMaterialType.Max ), 2 );

			Assert.Equal( new object[] { 1201, 2, 1, 0, true }, new object[] { skill.SkillIndex, skill.Count, skill.Level, skill.ReinforcementLevel, skill.Locked } );
		}

		[Theory]
		[InlineData( eSkillUseType.Material, eCharacterRank.God, eMaterialType.ReinforceMaterial, false )]	// reinforce material: never, whatever the rank
		[InlineData( eSkillUseType.Material, eCharacterRank.Boss, eMaterialType.MakingMaterial, true )]	// other materials follow the rank: Boss and above always
		[InlineData( eSkillUseType.Active, eCharacterRank.Normal, eMaterialType.Max, true )]				// Active: from Normal up
		[InlineData( eSkillUseType.Passive, eCharacterRank.Normal, eMaterialType.Max, false )]
		[InlineData( eSkillUseType.Active, eCharacterRank.Norank, eMaterialType.Max, false )]
		public void SkillLockRule( eSkillUseType useType, eCharacterRank rank, eMaterialType materialType, bool locked )
		{
			// Passive at Normal and Active at Norank both come out unlocked, so both the use type
			// and the rank take part in the rule.
			Assert.Equal( locked, ContentsFactoryManager.IsLock( SkillRow( useType, rank, materialType ) ) );
		}

		[Fact]
		public void NewItemFromItsTableRowIsOneUnreinforcedUnlockedItem()
		{
			ItemInfo row = new ItemInfo( new ItemInfoParam() { ItemIndex = 3101 } );

			// Only the sequence number, index and an empty sub-option list are given; the item
			// starts at count 1, no reinforcement and unlocked.
			ItemData item = ContentsFactoryManager.NewItemData( 5L, row.Item_Index, new List<ItemSubOptionXMLData>() );

			Assert.Equal( new object[] { 5L, 3101, 1, 0, 0, false }, new object[] { item.SequenceNumber, item.ItemIndex, item.Count, item.ReinforcementLevel, item.ReinforcementExp, item.Locked } );
		}

		[Fact]
		public void StoredItemKeepsItsSubOptionsAndItsBlankSlotRoundTrips()
		{
			List<ItemSubOptionData> subOptions = new List<ItemSubOptionData>() { ContentsFactoryManager.NewItemSubOptionData( eItemSubOptionType.WeaponCritical, 15 ) };
			// The positional arguments run level 3, exp 40, count 1, attack 120, then defence and
			// health, where loading passes the sub-options before them.
			ItemData item = ContentsFactoryManager.NewItemData( 7L, 3101, 3, 40, 1, 120, 0, 0, subOptions, true );
			// Because the loaded value is still 15, the item must not share this entry with the
			// caller's list.
			subOptions[0].SubOptionValue = 99;

			// Storing then loading gives two sub-options: the set one and a blank of type Max with
			// value 0, which the second store writes as -1.
			ItemStorageXMLData stored = ContentsFactoryManager.NewItemStorageXMLData( 4, item.ItemIndex, item.ReinforcementLevel, item.ReinforcementExp,
				item.Count, item.WeaponAttackPoint, item.DefencePoint, item.HealthPoint, item.ItemSubOptionList );
			ItemData loaded = ContentsFactoryManager.NewItemData( 7L, stored.ItemIndex, stored.ItemSubOptionList,
				stored.ReinforcementLevel, stored.ReinforcementExp, stored.Count, stored.WeaponAttackPoint, stored.DefencePoint, stored.HealthPoint );
			ItemStorageXMLData storedAgain = ContentsFactoryManager.NewItemStorageXMLData( 4, loaded.ItemIndex, loaded.ReinforcementLevel, loaded.ReinforcementExp,
				loaded.Count, loaded.WeaponAttackPoint, loaded.DefencePoint, loaded.HealthPoint, loaded.ItemSubOptionList );

			Assert.Equal( new[] { (int)eItemSubOptionType.WeaponCritical, -1 }, storedAgain.ItemSubOptionList.Select( x => (int)x.SubOptionType ) );
			Assert.Equal( new[] { eItemSubOptionType.WeaponCritical, eItemSubOptionType.Max }, loaded.ItemSubOptionList.Select( x => x.SubOptionType ) );
			Assert.Equal( new[] { 15, 0 }, loaded.ItemSubOptionList.Select( x => x.SubOptionValue ) );
			// Level, exp and attack come through both argument orders unchanged.
			Assert.Equal( new[] { 3, 40, 120 }, new[] { loaded.ReinforcementLevel, loaded.ReinforcementExp, loaded.WeaponAttackPoint } );
		}

		[Fact]
		public void MailCarriesItsOwnCopyOfTheRewardAndStoresAnUnsetRewardTypeAsMinusOne()
		{
			DateTime expire = new DateTime( 2030, 1, 2 );
			RewardData reward = new RewardData() { RewardType = eRewardType.Cash, Value = 0, Count = 50 };

			MailData mail = ContentsFactoryManager.NewMailData( 11L, 3001, reward, expire );
			// The mail still shows 50 afterwards, so it keeps its own reward, not the caller's
			// object.
			reward.Count = 1;
			// An unset reward type, Max, is written to the row as the sbyte -1.
			MailXMLData stored = ContentsFactoryManager.NewMailXMLData( mail.MailIndex, eRewardType.Max, 0, 1, mail.ExpirationDateTime, mail.Sender );

			Assert.Equal( new object[] { 11L, 3001, eRewardType.Cash, 50, expire }, new object[] { mail.MailSN, mail.MailIndex, mail.RewardData.RewardType, mail.RewardData.Count, mail.ExpirationDateTime } );
			Assert.Equal( new object[] { 3001, (sbyte)-1, expire }, new object[] { stored.MailIndex, stored.RewardType, stored.ExpireDateTime } );
		}

		[Fact]
		public void RewardRowIsSingleTypeOnlyWhenNoOtherRateIsSet()
		{
			RewardInfoStruct goldOnly = new RewardInfoStruct() { Reward_Index = 501, Gold_Rate = 100, Gold_Min = 10, Gold_Max = 20 };
			// The expectations need goldOnly to keep no skill rate after goldAndSkill gets one, so
			// this assignment must copy the row.
			RewardInfoStruct goldAndSkill = goldOnly;
			goldAndSkill.Skill_Rate = 5;

			RewardInfo single = new RewardInfo( ref goldOnly ), mixed = new RewardInfo( ref goldAndSkill );

			// Any second rate, here Skill_Rate 5, makes the row mixed: gold still exists but is no
			// longer single, and SkillFixed exists.
			Assert.Equal( new[] { true, false, false, true, true }, new[] { single.IsSingleType( eRewardType.Gold ), single.IsSingleType( eRewardType.Cash ),
				mixed.IsSingleType( eRewardType.Gold ), mixed.IsExistsType( eRewardType.Gold ), mixed.IsExistsType( eRewardType.SkillFixed ) } );
		}

		[Fact]
		public void StoredDeckRowsRestoreTheEquippedStorageSlots()
		{
			CharacterData character = new CharacterData();
			character.ItemDeckDataList[1].SlotData.Slot["2"].StorageSlotId = 9;
			character.SkillDeckDataList[2].PassiveSkillSlotData.Slot["1"].StorageSlotId = 4;
			ItemDeckXMLDataList itemRows = new ItemDeckXMLDataList();
			SkillDeckXMLDataList skillRows = new SkillDeckXMLDataList();
			// Item decks and skill decks go to separate row lists, and both are read back into the
			// one restored character.
			DataSerialization.Serialize( character, ref itemRows );
			DataSerialization.Serialize( character, ref skillRows );

			CharacterData restored = new CharacterData();
			DataSerialization.Deserialize( itemRows, ref restored );
			DataSerialization.Deserialize( skillRows, ref restored );

			Assert.Equal( 9, restored.ItemDeckDataList[1].SlotData.Slot["2"].StorageSlotId );
			Assert.Equal( 4, restored.SkillDeckDataList[2].PassiveSkillSlotData.Slot["1"].StorageSlotId );
		}

		[Fact]
		public void StoredGuildInfoKeepsTheDayTheRaceRewardWasTaken()
		{
			AccountGuildInfoData guild = new AccountGuildInfoData() { Guild_SN = 3L, GuildRaceRewardDateTime = new DateTime( 2030, 1, 2 ) };
			AccountGuildInfoXMLData stored = new AccountGuildInfoXMLData();
			// The reward day is set on the guild info to check that it survives the store and the
			// restore.
			DataSerialization.Serialize( guild, ref stored );

			AccountGuildInfoData restored = new AccountGuildInfoData();
			DataSerialization.Deserialize( stored, ref restored );

			Assert.Equal( new DateTime( 2030, 1, 2 ), restored.GuildRaceRewardDateTime );
		}
	}
}
