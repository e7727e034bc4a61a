using System;
using System.Collections.Generic;

namespace Packet.Data
{
	/// <summary>
	/// 스킬덱 슬롯 정보
	/// </summary>
	public class SkillDeckSlotData
	{
		/// <summary>
		/// This constructor leaves Slot null, and every other method here dereferences Slot.
		/// </summary>
		public SkillDeckSlotData()
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		public SkillDeckSlotData(int slotCount)
		{
			Slot = new Dictionary<string, DeckSlotData>();

			for(int i=0; i<slotCount; i++)
			{
				// Each key is the decimal string of its slot index.
				Slot.Add( Convert.ToString(i), new DeckSlotData() );
			}

			Initialize();
		}

		/// <summary>
		/// 스킬덱 슬롯 목록
		/// </summary>
		/// <value>The slot.</value>
		public Dictionary<string, DeckSlotData> Slot { get; set; }		

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			foreach(KeyValuePair<string, DeckSlotData> pair in Slot)
			{
				// Keeps the keys and resets only the values.
				pair.Value.Initialize();
			}
		}

		/// <summary>
		/// 초기화
		/// </summary>
		/// <param name="rhs">Rhs.</param>
		public void Initialize(SkillDeckSlotData rhs)
		{
			// Replaces the key set with the one in rhs, copying each slot.
			Slot.Clear();

			foreach(KeyValuePair<string, DeckSlotData> pair in rhs.Slot)
			{
				Slot.Add( pair.Key, new DeckSlotData(pair.Value) );
			}
		}

		/// <summary>
		/// 저장소 슬롯 ID 정보를 저장소로 내림
		/// </summary>
		public void ClearStorageSlotId()
		{
			foreach(var pair in Slot)
			{
				// -1 marks a deck slot that holds nothing from storage.
				pair.Value.StorageSlotId = -1;
			}
		}

		/// <summary>
		/// 스킬덱이 비었는지 확인
		/// </summary>
		/// <returns><c>true</c>, if empty was ised, <c>false</c> otherwise.</returns>
		public bool IsEmpty()
		{
			foreach(var pair in Slot)
			{
				// A slot counts as empty only when its id is -1; a deck with no slots counts as
				// empty.
				if( pair.Value.StorageSlotId != -1 )
				{
					return false;
				}
			}

			return true;
		}		
	}
}
