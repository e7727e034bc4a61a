/*
 * Groups five battle-related member objects and forwards both Initialize overloads to each of them
 * in the same order. CommonBattleRedisDataList holds several such groups.
 */
using System.Collections.Generic;

namespace Packet.Data.Redis
{
	public class CommonBattleRedisData
	{
		public CommonBattleRedisData()
		{
			// The constructor only creates the five members; it does not call Initialize.
			SkillDeckData = new SkillDeckData();
			SkillStorageData = new SkillStorageData();
			ItemDeckData = new ItemDeckData();
			ItemStorageData = new ItemStorageData();
			CharacterTalentDataMap = new CharacterTalentDataMap();
		}

		public SkillDeckData SkillDeckData { get; set; }
		public SkillStorageData SkillStorageData { get; set; }
		public ItemDeckData ItemDeckData { get; set; }
		public ItemStorageData ItemStorageData { get; set; }
		public CharacterTalentDataMap CharacterTalentDataMap { get; set; }

		public void Initialize()
		{
			SkillDeckData.Initialize();
			SkillStorageData.Initialize();
			ItemDeckData.Initialize();
			ItemStorageData.Initialize();
			CharacterTalentDataMap.Initialize();
		}

		/// <summary>
		/// rhs must not be null, because reading rhs.SkillDeckData would throw
		/// NullReferenceException. Each member receives rhs's member of the same name.
		/// </summary>
		public void Initialize(CommonBattleRedisData rhs)
		{
			SkillDeckData.Initialize(rhs.SkillDeckData);
			SkillStorageData.Initialize(rhs.SkillStorageData);
			ItemDeckData.Initialize(rhs.ItemDeckData);
			ItemStorageData.Initialize(rhs.ItemStorageData);
			CharacterTalentDataMap.Initialize(rhs.CharacterTalentDataMap);
		}
	}

	public class CommonBattleRedisDataList : List<CommonBattleRedisData>
	{
		public CommonBattleRedisDataList()
		{
			Initialize();
		}

		public void Initialize()
		{
			Clear();
		}
	}
}
