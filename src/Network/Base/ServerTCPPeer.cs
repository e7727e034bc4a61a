/*
 * A TCP peer whose Send tags each packet with its peer id as the raw string, while its base class
 * converts the id to a number first. A missing marshaller throws before anything is encoded.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using Packet.Base;
using Network.TCP;
using Network.Packet;
using Network.Utility;

namespace Network.Base
{
    public class ServerTCPPeer : TCPPeer
    {
        public ServerTCPPeer(IMarshaller marshaller, LOG_FUNC log = null)
          : base(marshaller, log)
        {
        }

        public override void Send(IPacket packet)
        {
            if (Marshaller == null)
            {
                throw new Exception(string.Format("Cannot get marshaller to convert a send packet (ThreadId: {0})",
                                                   Thread.CurrentThread.ManagedThreadId));
            }

            // GetPeerId returns PeerId unchanged, so an empty id is sent as an empty string rather
            // than as -1.
            string packetString = PacketUtility.GetPacketString(Marshaller, packet, GetPeerId(), CryptoKey);
            var sendByteArray = packetString.ConvertStringToBinary();
            Send(sendByteArray.Array);
        }
    }
}
