/*
 * Holds the friend chosen to help in a run, together with that friend's skill deck, skill storage,
 * item deck, item storage and talent map taken from a start-result packet. The adventure-start and
 * story-dungeon-start overloads copy the same fields, and both do nothing if either argument is
 * null. SetUseDateTime writes through to the shared cFriendData object.
 */
using System;
using Packet.Data;

namespace DORTATIA
{
	public class cFriendHelp
	{
		private cFriendData _friendData;

		private SkillDeckData _skillDeckData;

		private SkillStorageData _skillStorageData;

		private ItemDeckData _itemDeckData;

		private ItemStorageData _itemStorageData;

		private CharacterTalentDataMap _characterTalentDataMap;



		public cFriendData FRIEND_DATA
		{
			get { return _friendData; }
			private set { }
		}

		public SkillDeckData SKILL_DECK_DATA
		{
			get { return _skillDeckData; }
			private set { }
		}

		public SkillStorageData SKILL_STORAGE_DATA
		{
			get { return _skillStorageData; }
			private set { }
		}

		public ItemDeckData ITEM_DECK_DATA
		{
			get { return _itemDeckData; }
			private set { }
		}

		public ItemStorageData ITEM_STORAGE_DATA
		{
			get { return _itemStorageData; }
			private set { }
		}

		public CharacterTalentDataMap CHAR_TALENT_DATA
		{
			get { return _characterTalentDataMap; }
			private set { }
		}

		// 던전 용
		public void SetUp(cFriendData friendData_, Packet.PKTAdventureStartResult pkt_)
		{
			if (null == friendData_ || null == pkt_)
			{
				return;
			}

			_friendData = friendData_;
			_skillDeckData = pkt_.FriendSkillDeckData;
			_skillStorageData = pkt_.FriendSkillStorageData;
			_itemDeckData = pkt_.FriendItemDeckData;
			_itemStorageData = pkt_.FriendItemStorageData;
			_characterTalentDataMap = pkt_.FriendCharacterTalentDataMap;
		}

		// 일반 모드 용
		public void SetUp(cFriendData friendData_, Packet.PKTStoryDungeonStartResult pkt_)
		{
			if (null == friendData_ || null == pkt_)
			{
				return;
			}

			_friendData = friendData_;
			_skillDeckData = pkt_.FriendSkillDeckData;
			_skillStorageData = pkt_.FriendSkillStorageData;
			_itemDeckData = pkt_.FriendItemDeckData;
			_itemStorageData = pkt_.FriendItemStorageData;
			_characterTalentDataMap = pkt_.FriendCharacterTalentDataMap;
		}

		

		public void SetUseDateTime(DateTime dtTime_)
		{
			// _friendData is dereferenced directly, so this needs a prior SetUp and no
			// ReleaseFriendData since then.
			_friendData.UseDateTime = dtTime_;
		}

		public void ReleaseFriendData()
		{
			// Only the friend reference is dropped; the deck, storage and talent data stay in
			// place.
			_friendData = null;
		}
	}
}
