/*
 * Registry that returns packets for an id and string data, and stores per-id encryption and resend
 * flags.
 */
namespace Packet.Base
{
    public interface IPacketManager
    {
        void			AddPacketCreator(IPacket packetCreator);
        IPacket			Allocate(ePacketId packetId, string data);

		void			AddPacketConstraintInfo( ePacketId packetId, bool isEncrypted, bool isResend);
		PacketConstraintInfo FindPacketConstraintInfo( ePacketId packetId);
    }
}
