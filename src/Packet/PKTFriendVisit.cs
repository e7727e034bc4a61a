namespace Packet
{
	/// <summary>
	/// Request to view a friend's character, keyed by the friend's account serial number.
	/// </summary>
	public class PKTFriendVisit : Base.JSONWebPacketBase
	{
		public PKTFriendVisit()
		{
			// Zero stands for no friend selected.
			FriendAccountSN = 0;
		}

		public long FriendAccountSN { get; set; }

		override public ePacketId GetPacketId()
		{
			return ePacketId.PKTFriendVisit;
		}

		override public string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		override public Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTFriendVisit>(data);
		}	
	}
}
