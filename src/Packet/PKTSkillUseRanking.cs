/*
 * Request packet holding a stage index, a skill use type and a LimitCount; Marshal serializes it
 * whole to JSON and Unmarshal rebuilds it as a new object.
 */
namespace Packet
{
	public class PKTSkillUseRanking : Packet.Base.JSONWebPacketBase
	{
		public int StageIndex { get; set; }
		public Packet.DataType.eSkillUseType	SkillUseType { get; set; }
		public int LimitCount { get; set; }

		public PKTSkillUseRanking()
		{
			StageIndex = 0;
			SkillUseType = Packet.DataType.eSkillUseType.Max;
			LimitCount = 0;
		}

		public override  ePacketId GetPacketId() { return ePacketId.PKTSkillUseRanking; }
		public override string	Marshal()		{ return JsonFx.Json.JsonWriter.Serialize( this ); }
		public override Packet.Base.IPacket Unmarshal( string data ) { return JsonFx.Json.JsonReader.Deserialize< PKTSkillUseRanking >( data ); }		
	}
}
