/*
 * Request body sent to begin an adventure stage. It carries the character, stage, skill deck, an
 * optional friend account and a continuous-play flag, and Marshal and Unmarshal convert it to and
 * from JSON through JsonFx.
 */
namespace Packet
{
	public class PKTAdventureStart : Base.JSONWebPacketBase
	{
		public PKTAdventureStart()
		{
			CharacterSN = 0;
			StageIndex = 0;
			SelectedSkillDeckId = -1;
			SelectFriendAccountSN = 0;
			IsContinuousPlay = false;
		}

		public long CharacterSN { get; set; }
		public int StageIndex { get; set; }
		public int SelectedSkillDeckId { get; set; }
		public long SelectFriendAccountSN { get; set; }
		public bool IsContinuousPlay { get; set; }

		override public ePacketId GetPacketId()
		{
			return ePacketId.PKTAdventureStart;
		}

		override public string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		override public Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTAdventureStart>(data);
		}	
	}
}
