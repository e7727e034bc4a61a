/*
 * Builds reward entries for the record collection. cRecordGroupRewardData gathers reward-group
 * table rows. cRecordRewardData turns one reward table row into skill and item slots looked up
 * through TableManager, and counts how many DataManager.inst already reports as opened. A reward
 * is receivable once every slot is opened, and complete once a server packet supplies a receive
 * date other than DateTime.MinValue. Static comparers order reward lists, while CheckCategory and
 * CheckSearch filter them; UpdateOpenedSlotCount refreshes the opened count after records change.
 */
using System;
using System.Collections.Generic;

namespace DORTATIA
{
	#region Class
	[Serializable]
	public class cRecordGroupRewardData : cBaseData
	{
		#region member Field

		#region serialized
		private int _tradeCost;
		private List<Record_RewardGroupInfoData> _listRecordRewardGroupInfoData;
		#endregion serialized

		#endregion member Field


		#region Unity & Other Event

		#endregion Unity & Other Event
		public cRecordGroupRewardData()
		{
			_tradeCost = 0;
			_listRecordRewardGroupInfoData = new List<Record_RewardGroupInfoData>();
		}


		#region Properity/Controller
		public int TradeCost
		{
			get {return _tradeCost;}
		}

		public List<Record_RewardGroupInfoData> ListRecordRewardGroupInfoData
		{
			get {return _listRecordRewardGroupInfoData;}
		}
		#endregion Properity/Controller


		#region Splitter
		public void Setup(Record_RewardGroupInfoData infoData_)
		{
			// Each call overwrites the trade cost. After several rows, TradeCost is the last row's
			// value while all rows stay in the list.
			_tradeCost = infoData_.TradeCost;
			_listRecordRewardGroupInfoData.Add(infoData_);
		}

		#endregion Splitter

	}

	[Serializable]
	public class cRecordRewardData : cBaseData
	{
		#region member Field
		#region serialized
		/// <summary>
		/// Slot 0 holds skill entries and slot 1 holds item entries, filled by AddSkillData and
		/// AddItemData respectively.
		/// </summary>
		private List<cBaseData>[] _arrDataList = null;
		private int _recordRewardInfoIndex;
		private Txt_Record_RewardInfoData _recordRewardTxtInfoData;
		private DateTime _completeDate;
		private int _openedSlotCount;
		#endregion serialized
		#endregion member Field


		#region Properity
		public List<cBaseData>[] ArrDataList
		{
			get { return _arrDataList; }
		}
		
		public int RecordRewardInfoIndex
		{
			get{ return _recordRewardInfoIndex; }
		}

		public Txt_Record_RewardInfoData RecordRewardTxtInfoData
		{
			get{ return _recordRewardTxtInfoData; }
		}

		public DateTime CompleteDate
		{
			get{ return _completeDate; }
		}

		public int OpenedSlotCount
		{
			get{ return _openedSlotCount; }
		}
		#endregion Properity


		#region Derived property
		/// <summary>
		/// True only when every slot is opened, for example 4 opened of 4 total. It stays true
		/// after the reward is received, so combine it with IsComplete to tell claimable from
		/// already claimed.
		/// </summary>
		public bool IsRecievable
		{
			get { return _openedSlotCount == TotalSlotCount; }
		}
		public bool IsComplete
		{
			get { return _completeDate != DateTime.MinValue; }
		}
		public float OpenSlotProgressing	// 슬롯진행정도
		{
			// Fraction of opened slots; for example, 3 opened out of 4 gives 0.75.
			get { return ((float)_openedSlotCount / (float)TotalSlotCount); }
		}
		public int TotalSlotCount
		{
			get
			{
				int count = 0;
				for (int i = 0; i < _arrDataList.Length; ++i)
				{
					count += _arrDataList[i].Count;
				}
				return count;
			}
		}
		#endregion Derived property


		#region Unity & Other Event

		#endregion Unity & Other Event
		public cRecordRewardData()
		{
			_arrDataList = new List<cBaseData>[2];
			for (int i = 0; i < _arrDataList.Length; ++i)
			{
				_arrDataList[i] = new List<cBaseData>();
			}
			_completeDate = DateTime.MinValue;
			_openedSlotCount = 0;
		}

		#region public - [ Splitter ]

		#region Public - [ Sort ]
		/// <summary>
		/// Orders rewards into three groups. Claimable but not yet received rewards come first,
		/// then rewards still in progress, then rewards already received, with ascending
		/// RecordRewardInfoIndex inside each group. For example, a claimable index 5, an
		/// in-progress index 2 and a received index 1 sort as 5, 2, 1.
		/// </summary>
		public static int SortDesc(cRecordRewardData a_, cRecordRewardData b_)
		{
			if ( a_.IsRecievable && !a_.IsComplete && b_.IsRecievable && !b_.IsComplete)
			{
				return SortAsc_RecordRewardInofIndex(a_, b_);
			}
			else if (b_.IsRecievable && !b_.IsComplete)	// 보상 가능할 때
			{
				return 1;
			}
			else if (a_.IsRecievable && !a_.IsComplete)
			{
				return -1;
			}
			else if (!a_.IsRecievable && !b_.IsRecievable) // 진행중일때
			{
				return SortAsc_RecordRewardInofIndex(a_, b_);
			}
			else if (!b_.IsRecievable)
			{
				return 1;
			}
			else if (!a_.IsRecievable)
			{
				return -1;
			}
			else if ( a_.IsRecievable && a_.IsComplete && b_.IsRecievable && b_.IsComplete ) // 보상 완료일 때
			{
				return SortAsc_RecordRewardInofIndex(a_, b_);
			}
			else if (b_.IsRecievable && b_.IsComplete)
			{
				return 1;
			}
			else if (a_.IsRecievable && a_.IsComplete)
			{
				return -1;
			}

			return SortAsc_RecordRewardInofIndex(a_, b_);
		}

		public static int SortAsc(cRecordRewardData a_, cRecordRewardData b_)
		{
			// Swapping the arguments reverses the whole order, including the index order within
			// each group.
			return SortDesc(b_, a_);
		}

		/// <summary>
		/// Puts rewards that are not yet receivable before receivable ones, ordering the former by
		/// ascending index via SortDesc_Complete. Two receivable rewards compare equal, so their
		/// relative order is left to the sort routine.
		/// </summary>
		public static int SortDesc_Processing(cRecordRewardData a_, cRecordRewardData b_)
		{
			if (!a_.IsRecievable && !b_.IsRecievable) // 진행중일때
			{
				return SortDesc_Complete(a_, b_);
			}

			if( !b_.IsRecievable )
			{
				return 1;
			}

			if( !a_.IsRecievable )
			{
				return -1;

			}

			return 0;
		}

		/// <summary>
		/// Rewards not yet receivable come first, by ascending index. Receivable ones come after
		/// and compare equal to each other; IsComplete is not consulted.
		/// </summary>
		public static int SortDesc_Complete(cRecordRewardData a_, cRecordRewardData b_)
		{
			if (!a_.IsRecievable && !b_.IsRecievable) // 진행중일때
			{
				return SortAsc_RecordRewardInofIndex(a_, b_);
			}

			if (!b_.IsRecievable)
			{
				return 1;
			}

			if (!a_.IsRecievable)
			{
				return -1;

			}

			return 0;
		}
		#endregion Public - [ Sort ]


		#endregion public - [ Splitter ]

		#region private - [ Sort ]
		private static int SortAsc_RecordRewardInofIndex(cRecordRewardData a_, cRecordRewardData b_)
		{
			if (a_.RecordRewardInfoIndex > b_.RecordRewardInfoIndex)
			{
				return 1;
			}
			else if (a_.RecordRewardInfoIndex < b_.RecordRewardInfoIndex)
			{
				return -1;
			}

			return 0;
		}
		#endregion private - [ Sort ]

		#region Splitter

		/// <summary>
		/// Resolves each non-zero link index in the table row to a skill or item row, adds it as a
		/// slot, and counts it as opened when DataManager.inst already has that record opened. Zero
		/// entries are skipped, so link indices {3, 0, 7} yield two slots. Calling Setup again
		/// appends more slots and keeps adding to the opened count.
		/// </summary>
		public void Setup(Record_RewardInfoData infoData_)
		{
			_recordRewardInfoIndex = infoData_.Index;
            _recordRewardTxtInfoData = TableManager.inst.GetTxt_Record_RewardInfoData(infoData_.Index);

			switch (infoData_.LinkData)
			{
				case Packet.DataType.eRecordDataType.SkillInfo:
					{
						SkillInfoData skilInfoData = null;
						for (int i = 0; i < infoData_.ArrLinkDataIndex.Length; ++i)
						{
							if (infoData_.ArrLinkDataIndex[i] == 0)
								continue;

							skilInfoData = TableManager.inst.GetSkillInfoData(infoData_.ArrLinkDataIndex[i]);
							AddSkillData(skilInfoData);

							if (DataManager.inst.IsOpenedRecordData(Packet.DataType.eRecordDataType.SkillInfo, skilInfoData.Skill_Index))
							{
								_openedSlotCount += 1;
							}
						}
					}
					break;
				case Packet.DataType.eRecordDataType.ItemInfo:
					{
						ItemInfoData itemInfoData = null;
						for (int i = 0; i < infoData_.ArrLinkDataIndex.Length; ++i)
						{

							if (infoData_.ArrLinkDataIndex[i] == 0)
								continue;

							itemInfoData = TableManager.inst.GetItemInfoData(infoData_.ArrLinkDataIndex[i]);
							AddItemData(itemInfoData);

							if (DataManager.inst.IsOpenedRecordData(Packet.DataType.eRecordDataType.ItemInfo, itemInfoData.index))
							{
								_openedSlotCount += 1;
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// Only the receive date is taken from the server packet, and that date alone decides
		/// IsComplete.
		/// </summary>
		public void Setup(Packet.Data.RecordRewardData rawRecordRewardData_)
		{
			_completeDate = rawRecordRewardData_.RewardReceiveDataTime;
		}

		/// <summary>
		/// Processing means not yet received, whether or not all slots are opened. A category not
		/// listed here matches nothing.
		/// </summary>
		public bool CheckCategory(eRecordRewardCategory type_)
		{
			switch (type_)
			{
				case eRecordRewardCategory.All:
					return true;

				case eRecordRewardCategory.Processing:
					return IsComplete ? false : true;

				case eRecordRewardCategory.Complete:
					return IsComplete ? true : false;
			}
			return false;
		}

		/// <summary>
		/// A null or empty search word matches every reward. Otherwise the reward matches when any
		/// skill or item name contains the word as a case-sensitive substring. Skill names are
		/// looked up at the stored skill's reinforcement level.
		/// </summary>
		public bool CheckSearch(string searchWord_)
		{
			if( searchWord_.IsNullOrEmptyString() )
			{
				return true;
			}

			for (int i = 0; i < _arrDataList.Length; ++i)
			{
				for (int j = 0; j < _arrDataList[i].Count; ++j)
				{
					if (_arrDataList[i][j] is cSkillData)
					{
						cSkillData skillData = _arrDataList[i][j] as cSkillData;
                        Txt_SkillInfoData skillTxtData = TableManager.inst.GetTxt_SkillInfoData(skillData.SkillIndex, skillData.ReinforcementLevel);

						if (skillTxtData.Name.Contains(searchWord_))
							return true;
					}
					else if (_arrDataList[i][j] is cItemData)
					{
						cItemData itemData = _arrDataList[i][j] as cItemData;
						Txt_ItemInfoData itemTxtData = TableManager.inst.GetTxt_ItemInfoData(itemData.ItemIndex);

						if (itemTxtData.Item_Name.Contains(searchWord_))
							return true;
					}
				}
			}

			return false;
		}

		public void UpdateOpenedSlotCount()
		{
			// Recounted from zero over both slot lists, so it can be called repeatedly after
			// records open without double counting.
			_openedSlotCount = 0;

			for (int i = 0; i < _arrDataList.Length; ++i)
			{
				for (int j = 0; j < _arrDataList[i].Count; ++j)
				{
					if (_arrDataList[i][j] is cSkillData)
					{
						cSkillData skillData = _arrDataList[i][j] as cSkillData;

						if (DataManager.inst.IsOpenedRecordData(Packet.DataType.eRecordDataType.SkillInfo, skillData.SkillIndex))
						{
							_openedSlotCount += 1;
						}
					}
					else if (_arrDataList[i][j] is cItemData)
					{
						cItemData itemData = _arrDataList[i][j] as cItemData;

						if (DataManager.inst.IsOpenedRecordData(Packet.DataType.eRecordDataType.ItemInfo, itemData.ItemIndex))
						{
							_openedSlotCount += 1;
						}
					}
				}
			}
		}
		#region private - [ Add ]
		private void AddSkillData(SkillInfoData infoData_)
		{
			cSkillData buf = new cSkillData();
			buf.Setup(infoData_);
			_arrDataList[0].Add(buf);
		}
		private void AddItemData(ItemInfoData infoData_)
		{
			cItemData buf = new cItemData();
			buf.Apply(infoData_);
			_arrDataList[1].Add(buf);
		}
		#endregion private - [ Add ]

		#endregion Splitter


	}
	#endregion Class

}
