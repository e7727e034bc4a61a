namespace Packet
{
	/// <summary>
	/// Request for a friend's skill list, identified by the friend's account serial number.
	/// </summary>
	public class PKTFriendSkillList : Base.JSONWebPacketBase
	{
		public PKTFriendSkillList()
		{
			// Zero means no friend has been chosen yet.
			FriendAccountSN = 0;
		}

		public long FriendAccountSN { get; set; }

		override public ePacketId GetPacketId()
		{
			return ePacketId.PKTFriendSkillList;
		}

		override public string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		override public Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTFriendSkillList>(data);
		}	
	}
}
