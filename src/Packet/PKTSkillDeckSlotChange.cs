using VELDANIA;
using UnityEngine;
using Packet;
using Packet.DataType;
using Packet.Base;

namespace Packet
{
	/// <summary>
	/// Request to swap skills between two deck slots. Every id defaults to -1, so a field left
	/// unset is sent as -1 rather than 0.
	/// </summary>
	public class PKTSkillDeckSlotChange : JSONWebPacketBase
	{



		public PKTSkillDeckSlotChange ()
		{
			this.CharacterSN = 0L;
			this.SelectDeckId = -1;
			// Max for SkillUseType means no PVP/PVE choice has been made yet.
			this.SkillUseType = eSkillUseType.Max;
			this.SourceDeckSlotId = -1;
			this.SourceSkillStorageSlotId = -1;
			this.TargetDeckSlotId = -1;
			this.TargetSkillStorageSlotId = -1;
			// DeckType defaults to NormalDeck, so callers working on a guild matchup deck must set
			// it explicitly.
			this.DeckType = eDeckType.NormalDeck;
		}



		// 캐릭터 시리얼 번호.
		public long CharacterSN { get; set; }

		// 표시중인 스킬덱id
		public int SelectDeckId { get; set; }

		// 스킬 사용 타입 (PVP / PVE)
		public eSkillUseType SkillUseType { get; set; }

		// 바꾸고자하는 덱슬롯정보
		public int SourceDeckSlotId { get; set; }

		// 바꾸고자하는 덱슬롯에서 원하는 순서로 되어있는 스킬창고ids
		public int SourceSkillStorageSlotId { get; set; }

		// 바꾸고자하는 덱슬롯정보
		public int TargetDeckSlotId { get; set; }

		// 바꾸고자하는 덱슬롯에서 원하는 순서로 되어있는 스킬창고ids
		public int TargetSkillStorageSlotId { get; set; }

		// 20200723 add
		// 스킬덱의 종류 [ 스킬덱 ( NormalDeck ) / 길드매치업 ( GuildMachUp ) ]
		public eDeckType DeckType { get; set; }



		public override ePacketId GetPacketId ()
		{
			return ePacketId.PKTSkillDeckSlotChange;
		}



		// 직렬화.
		public override string Marshal ()
		{
			return JsonFx.Json.JsonWriter.Serialize ( this );
		}



		// 역직렬화.
		public override IPacket Unmarshal ( string data )
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTSkillDeckSlotChange> ( data );
		}
	}
}
