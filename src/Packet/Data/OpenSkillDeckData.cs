namespace Packet.Data
{
	/// <summary>
	/// 스킬 슬롯에 오픈된 덱 정보
	/// </summary>
	public class OpenSkillDeckData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public OpenSkillDeckData()
		{
            // -1 marks each id as unassigned.
            DeckId = -1;
            SkillUseType = -1;
            DeckSlotId = -1;            
		}
		
        /// <summary>
        /// 스킬 Index
        /// </summary>
        public int DeckId { get; set; }

        /// <summary>
        /// 스킬사용타입
        /// </summary>
        public int SkillUseType { get; set; }

        /// <summary>
        /// 덱슬롯Id
        /// </summary>
        public int DeckSlotId { get; set; }

        /// <summary>
        /// Always true; no field is checked.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return true;
            }
        }
	}

    public class OpenItemDeckData
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public OpenItemDeckData()
        {
            // -1 marks each id as unassigned.
            DeckId = -1;
            DeckSlotId = -1;
        }

        /// <summary>
        /// 무기 Index
        /// </summary>
        public int DeckId { get; set; }

        /// <summary>
        /// 덱슬롯Id
        /// </summary>
        public int DeckSlotId { get; set; }

        /// <summary>
        /// Always true; no field is checked.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return true;
            }
        }

    }
}
