/*
 * Request to enter a collecting dungeon stage. It sends the CharacterSN, the stage index, the
 * selected skill deck id, RePlayPrice and ServerCommandSN, and serialises itself to and from JSON
 * with JsonFx.
 */
namespace Packet
{
	public class PKTCollectingDungeonStart : Packet.Base.JSONWebPacketBase
	{
		public long CharacterSN
		{
			get;
			set;
		}

		public int StageIndex
		{
			get;
			set;
		}

		public int SelectedSkillDeckId
		{
			get;
			set;
		}

		public int RePlayPrice
		{
			get;
			set;
		}

		public int ServerCommandSN
		{
			get;
			set;
		}

		/// <summary>
		/// SelectedSkillDeckId starts at -1 while every other field starts at 0, so a packet sent
		/// without choosing a deck carries -1 rather than deck 0.
		/// </summary>
		public PKTCollectingDungeonStart()
		{
			this.CharacterSN = 0L;
			this.StageIndex = 0;
			this.SelectedSkillDeckId = -1;
			this.RePlayPrice = 0;
			this.ServerCommandSN = 0;
		}

		public override Packet.ePacketId GetPacketId()
		{
			return Packet.ePacketId.PKTCollectingDungeonStart;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<Packet.PKTCollectingDungeonStart>(data);
		}
	}
}
