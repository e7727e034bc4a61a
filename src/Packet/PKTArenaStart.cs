/*
 * Request to start an arena match. It sends the CharacterSN, the selected deck id and the stage
 * index, all zero until set, and serialises itself to and from JSON with JsonFx.
 */
namespace Packet
{
	public class PKTArenaStart : Packet.Base.JSONWebPacketBase
	{
		public long CharacterSN
		{
			get;
			set;
		}

		public int SelectDeckId
		{
			get;
			set;
		}

		public int StageIndex
		{
			get;
			set;
		}

		public PKTArenaStart()
		{
			this.CharacterSN = 0L;
			this.SelectDeckId = 0;
			this.StageIndex = 0;
		}

		public override Packet.ePacketId GetPacketId()
		{
			return Packet.ePacketId.PKTArenaStart;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<Packet.PKTArenaStart>(data);
		}
	}
}
