namespace Packet.Data
{
	/// <summary>
	/// 스킬덱 정보
	/// </summary>
	public class SkillDeckData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public SkillDeckData()
		{
			// Active decks have 6 slots and passive decks 4; the slot keys run from "0" up to
			// count-1.
			ActiveSkillSlotData		= new SkillDeckSlotData(6);
			PassiveSkillSlotData	= new SkillDeckSlotData(4);

			Initialize();
		}

		/// <summary>
		/// 덱 종류
		/// </summary>
		/// <value>The type of the deck.</value>
		public DataType.eDeckType DeckType { get; set; }

		/// <summary>
		/// 덱 ID
		/// </summary>
		public int DeckId { get; set; }

		/// <summary>
		/// 액티브 스킬 슬롯 
		/// </summary>
		public SkillDeckSlotData ActiveSkillSlotData { get; set; }

		/// <summary>
		/// 패시브 스킬 슬롯 
		/// </summary>
		public SkillDeckSlotData PassiveSkillSlotData { get; set; }		

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			ActiveSkillSlotData.Initialize();
			PassiveSkillSlotData.Initialize();
		}

		/// <summary>
		/// 초기화
		/// </summary>
		/// <param name="rhs">Rhs.</param>
		public void Initialize(SkillDeckData rhs)
		{
			// Deep copy: the slot maps are rebuilt from rhs.
			DeckType	= rhs.DeckType;
			DeckId		= rhs.DeckId;
			ActiveSkillSlotData.Initialize( rhs.ActiveSkillSlotData );
			PassiveSkillSlotData.Initialize( rhs.PassiveSkillSlotData );
		}

		/// <summary>
		/// 덱이 비었는지 확인
		/// </summary>
		/// <returns><c>true</c>, if empty was ised, <c>false</c> otherwise.</returns>
		public bool IsEmpty()
		{
			// Because isEmpty is always true, the second half compares true with the passive
			// result, so the method is true only when both slot sets are empty.
			bool isEmpty = true;
			return ActiveSkillSlotData.IsEmpty() && isEmpty == PassiveSkillSlotData.IsEmpty();
		}
	}
}
