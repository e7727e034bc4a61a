using System;
using System.Collections.Generic;

namespace Packet.Data
{
	/// <summary>
	/// 스킬 슬롯
	/// </summary>
	public class SkillStorageData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public SkillStorageData()
		{
			// Slot ids are decimal string indexes, the same as in ItemStorageData.
			Slot = new Dictionary<string, SkillData>();

			Initialize();
		}

		/// <summary>
		/// 스킬 슬롯 목록
		/// </summary>
		public Dictionary<string, SkillData> Slot { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			Slot.Clear();
		}

		/// <summary>
		/// 초기화
		/// </summary>
		/// <param name="rhs">Rhs.</param>
		public void Initialize(SkillStorageData rhs)
		{
			Slot.Clear();

			foreach(KeyValuePair<string, SkillData> pair in rhs.Slot)
			{
				// Deep copy through the SkillData copy constructor.
				Slot.Add( pair.Key, new SkillData(pair.Value) );
			}
		}
						

		/// <summary>
		/// 스킬 추가
		/// </summary>
		public bool Add(SkillStorageData newSkillStorageData)
		{
			// Not atomic: pairs added before a duplicate key is met stay added when false is
			// returned. The added SkillData objects are shared with the source, not copied.
			foreach(KeyValuePair<string, SkillData> pair in newSkillStorageData.Slot)
			{
				if( Slot.ContainsKey(pair.Key) == true )
				{
					return false;
				}

				Slot.Add( pair.Key, pair.Value );
			}

			return true;
		}		



		/// <summary>
		/// 스킬 추가
		/// </summary>
		/// <param name="slotId">Slot identifier.</param>
		public bool Add(string slotId, SkillData data)
		{
			// Returns false and leaves the slot unchanged when the id is taken.
			if( Slot.ContainsKey(slotId) == false )
			{
				Slot.Add(slotId, data);

				return true;
			}

			return false;
		}



		/// <summary>
		/// 신규 슬롯 1개 확보
		/// </summary>
		/// <returns>The new slot identifier.</returns>
		public bool NewSlotId(int storageSlotMaxCount, ref int newSlotId)
		{			
			// newSlotId is left unchanged when false is returned.
			for(int i=0; i<storageSlotMaxCount; i++)
			{
				if( Slot.ContainsKey( Convert.ToString(i) ) == false )
				{
					newSlotId = i;

					return true;
				}
			}

			return false;
		}



		/// <summary>
		/// 신규 슬롯 1개 확보
		/// </summary>
		/// <returns>The new slot identifier.</returns>
		public int GetNewSlotId(int storageSlotMaxCount)
		{			
			// Returns the lowest free id, or -1 when every slot is taken.
			for(int i=0; i<storageSlotMaxCount; i++)
			{
				if( Slot.ContainsKey( Convert.ToString(i) ) == false )
				{
					return i;
				}
			}

			return -1;
		}
		
		
		
		/// <summary>
		/// 신규 슬롯 1개 확보 (추가될 저장소의 슬롯과도 겹치지 않는 슬롯)
		/// </summary>
		/// <returns>The new slot identifier.</returns>
		public int GetNewSlotId(int storageSlotMaxCount, SkillStorageData addStorageData)
		{			
			// An id must be free in both this storage and addStorageData. Returns -1 when none is
			// found.
			for(int i=0; i<storageSlotMaxCount; i++)
			{
				if( Slot.ContainsKey( Convert.ToString(i) ) == false )
				{
					if( addStorageData.Slot.ContainsKey( Convert.ToString(i) ) == false )
					{
						return i;
					}					
				}
			}

			return -1;
		}	



		/// <summary>
		/// 제거
		/// </summary>
		/// <returns><c>true</c>, if remove was successful, <c>false</c> otherwise.</returns>
		/// <param name="slotId">Slot identifier.</param>
		public bool Remove(string slotId)
		{
			return Slot.Remove(slotId);
		}
	}
}
