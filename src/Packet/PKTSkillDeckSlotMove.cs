using VELDANIA;
using UnityEngine;
using Packet;
using Packet.DataType;
using Packet.Base;

namespace Packet
{
	/// <summary>
	/// Request to move a skill into an empty deck slot. Unlike the swap request, its ids default to
	/// 0, not -1.
	/// </summary>
	public class PKTSkillDeckSlotMove : JSONWebPacketBase
	{



		public PKTSkillDeckSlotMove ()
		{
			this.CharacterSN = 0L;
			this.SelectDeckId = 0;
			// Max means no PVP/PVE choice has been made yet.
			this.SkillUseType = eSkillUseType.Max;
			this.SourceDeckSlotId = 0;
			this.MoveDeckSlotId = 0;
			this.MoveSkillStorageSlotId = 0;
			// NormalDeck is the default; guild matchup decks need DeckType set explicitly.
			this.DeckType = eDeckType.NormalDeck;
		}




		// 캐릭터 시리얼 번호.
		public long CharacterSN { get; set; }

		// 표시중인 스킬덱id
		public int SelectDeckId { get; set; }

		// 스킬 사용 타입 (PVP / PVE)
		public eSkillUseType SkillUseType { get; set; }

		// 이동시키고자하는 출발 덱 슬롯 아이디
		public int SourceDeckSlotId { get; set; }

		// 이동 목적지 덱슬롯ID 
		public int MoveDeckSlotId { get; set; }

		// 이동시키고자하는 스킬창고ID 
		public int MoveSkillStorageSlotId { get; set; }

		// 20200723 add
		// 스킬덱의 종류 [ 스킬덱 ( NormalDeck ) / 길드매치업 ( GuildMachUp ) ]
		public eDeckType DeckType { get; set; }



		public override ePacketId GetPacketId ()
		{
			return ePacketId.PKTSkillDeckSlotMove;
		}



		// 직렬화.
		public override string Marshal ()
		{
			return JsonFx.Json.JsonWriter.Serialize ( this );
		}



		// 역직렬화.
		public override IPacket Unmarshal ( string data )
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTSkillDeckSlotMove> ( data );
		}
	}
}
