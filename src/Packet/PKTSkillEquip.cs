using VELDANIA;
using UnityEngine;
using Packet;
using Packet.DataType;
using Packet.Base;

namespace Packet
{
	/// <summary>
	/// Request to equip a storage skill into a deck slot. The client sends the grade itself, since
	/// the server uses it in a slot-count calculation.
	/// </summary>
	public class PKTSkillEquip : JSONWebPacketBase
	{



		public PKTSkillEquip ()
		{
			this.CharacterSN = 0L;
			this.SelectDeckId = -1;
			this.DeckSlotId = -1;
			this.SkillUseType = eSkillUseType.Max;
			this.SkillStorageSlotId = -1;
			// Max means no grade has been set; callers should fill in the real grade before
			// sending.
			this.CharacterGrade = eCharacterGrade.Max;
			// NormalDeck is the default; callers must set DeckType explicitly for a guild matchup
			// deck.
			this.DeckType = eDeckType.NormalDeck;
		}




		// 캐릭터 시리얼 번호.
		public long CharacterSN { get; set; }

		// 표시중인 스킬덱id
		public int SelectDeckId { get; set; }

		// 스킬덱위치아이디(슬롯아이디)
		public int DeckSlotId { get; set; }

		// 스킬 사용 타입 (PVP / PVE)
		public eSkillUseType SkillUseType { get; set; }

		// 장착을원하는스킬창고위치아이디
		public int SkillStorageSlotId { get; set; }

		// 현재 캐릭터의 itemRandomSlotCount계산에 필요한 캐릭터의 진급 정보
		public eCharacterGrade CharacterGrade { get; set; }

		// 20200723 add
		// 스킬덱의 종류 [ 스킬덱 ( NormalDeck ) / 길드매치업 ( GuildMachUp ) ]
		public eDeckType DeckType { get; set; }



		public override ePacketId GetPacketId ()
		{
			return ePacketId.PKTSkillEquip;
		}



		// 직렬화.
		public override string Marshal ()
		{
			return JsonFx.Json.JsonWriter.Serialize ( this );
		}



		// 역직렬화.
		public override IPacket Unmarshal ( string data )
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTSkillEquip> ( data );
		}
	}
}
