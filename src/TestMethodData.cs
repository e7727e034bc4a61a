/*
 * Pairs a packet id with a method name built from it.
 */
using Packet;
using System;

public class TestMethodData
{
    public string MethodName
    {
        get;
        set;
    }

    public ePacketId PacketId
    {
        get;
        set;
    }

    public TestMethodData(ePacketId packetId, string MethodExtendName = "")
    {
        this.PacketId = packetId;
        // The name is "Do", then the enum member's name, then the suffix, which defaults to empty.
        this.MethodName = string.Format("Do{0}{1}", Convert.ToString(packetId), MethodExtendName);
    }
}
