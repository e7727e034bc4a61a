using System.Collections.Generic;

namespace Packet.Data
{
	/// <summary>
	/// 아이템 보안 데이터
	/// - 서버에서 위변조 방지를 위해 아이템 슬롯id와 강화레벨을 암호화 할 때 사용함
	/// </summary>
	public class ItemSecurityData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public ItemSecurityData()
		{
			// The list must exist before Initialize, because Initialize calls Clear on it.
			ItemSubOptionList = new List<ItemSubOptionData>();

			Initialize();
		}

		/// <summary>
		/// 무기아이템 인덱스
		/// </summary>
		public int ItemIndex { get; set; }

		/// <summary>
		/// 강화레벨
		/// </summary>
		public int ReinforcementLevel { get; set; }

		/// <summary>
		/// 체력 보너스
		/// </summary>
		public int HealthPoint { get; set; }

		/// <summary>
		/// 공격력 보너스
		/// </summary>
		public int AttackPoint { get; set; }

		/// <summary>
		/// 방어력 보너스
		/// </summary>
		public int DefencePoint { get; set; }

		/// <summary>
		/// 서브옵션 리스트
		/// </summary>
		/// <value>The item sub option list.</value>
		public List<ItemSubOptionData> ItemSubOptionList { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			ItemIndex = 0;
			ReinforcementLevel = 0;
			HealthPoint = 0;
			AttackPoint = 0;
			DefencePoint = 0;

			// The list object is kept and only emptied, so any outside reference to it sees the
			// reset.
			ItemSubOptionList.Clear();
		}
	}
}
