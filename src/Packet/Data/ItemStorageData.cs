using System;
using System.Collections.Generic;

namespace Packet.Data
{
	/// <summary>
	/// 아이템 저장소 데이터
	/// </summary>
	public class ItemStorageData
	{
		/// <summary>
		/// 아이템 슬롯 목록
		/// </summary>
		public Dictionary<string, ItemData> Slot { get; set; }

		/// <summary>
		/// 생성자
		/// </summary>
		public ItemStorageData()
		{
			// Slot ids are the decimal string form of an int index ("0", "1", ...), the same form
			// the free-slot searches build with Convert.ToString.
			Slot = new Dictionary<string, ItemData>();
		}

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			Slot.Clear();
		}
				
		/// <summary>
		/// 복사
		/// </summary>
		/// <param name="rhs">Rhs.</param>
		public void Initialize(ItemStorageData rhs)
		{
			// Deep copy: each ItemData is rebuilt through its copy constructor, so later edits to
			// rhs do not reach this storage.
			Slot.Clear();

			foreach(KeyValuePair<string, ItemData> pair in rhs.Slot)
			{
				Slot.Add( pair.Key, new ItemData(pair.Value) );
			}
		}


		/// <summary>
		/// 아이템 추가
		/// </summary>
		public bool Add(ItemStorageData newItemStorageData)
		{
			// Not atomic: pairs added before a duplicate key is met stay added when false is
			// returned. The added ItemData objects are shared with the source, not copied.
			foreach(KeyValuePair<string, ItemData> pair in newItemStorageData.Slot)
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
		/// 아이템 추가
		/// </summary>
		/// <param name="slotId">Slot identifier.</param>
		public bool Add(string slotId, ItemData data)
		{
			// Returns false and leaves the slot unchanged when the id is already taken.
			if( Slot.ContainsKey(slotId) == false )
			{
				Slot.Add(slotId, data);

				return true;
			}

			return false;
		}


		/// <summary>
		/// 아이템이 있으면 갱신, 없으면 추가
		/// </summary>
		/// <returns><c>true</c>, if add or update was fieded, <c>false</c> otherwise.</returns>
		/// <param name="slotId">Slot identifier.</param>
		/// <param name="data">Data.</param>
		public bool AddOrUpdate(string slotId, ItemData data)
		{
			// Remove on a missing key does nothing, so this both inserts and replaces. The return
			// value is always false.
			Slot.Remove(slotId);
			Slot.Add(slotId, data);

			return false;
		}



		/// <summary>
		/// 신규 슬롯 목록
		/// </summary>
		/// <returns>The new slot identifier list.</returns>
		/// <param name="itemCount">Item count.</param>
		public Queue<int> GetNewSlotIdList(int itemCount, int storageSlotMaxCount)
		{
			// Scans ids from 0 upward and collects at most itemCount free ids, lowest first.
			// Example: slots "0" and "2" taken, itemCount 2, max 5 gives 1 then 3. When fewer are
			// free the queue is shorter than itemCount; itemCount 0 or less never meets the break
			// and collects every free id.
			Queue<int> newSlotIdList = new Queue<int>();

			for(int i=0; i<storageSlotMaxCount; i++)
			{
				if( Slot.ContainsKey( Convert.ToString(i) ) == false )
				{
					newSlotIdList.Enqueue(i);

					// 소비할 아이템 개수 만큼

					if( newSlotIdList.Count == itemCount )
					{
						break;
					}
				}
			}

			return newSlotIdList;
		}



		/// <summary>
		/// 신규 슬롯 1개 확보
		/// </summary>
		/// <returns>The new slot identifier.</returns>
		public int GetNewSlotId(int storageSlotMaxCount)
		{
			// Returns the lowest free id below storageSlotMaxCount, or -1 when all are taken or
			// the max is 0.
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
		public int GetNewSlotIdList(int storageSlotMaxCount, ItemStorageData addStorageData)
		{
			// An id counts as free only when neither this storage nor addStorageData holds it, so
			// items about to be merged do not collide. Returns -1 when none is found.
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
