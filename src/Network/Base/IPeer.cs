/*
 * A peer's ids as string and Int64, its marshaller and crypto key, and Send.
 */
using System;
using Packet.Base;

namespace Network.Base
{
    public interface IPeer
    {
        string GetPeerId();
        Int64 GetPeerIdByInt64();
        IMarshaller GetMarshaller();
        string GetCryptoKey();
        void Send(IPacket packet);
    }
}
