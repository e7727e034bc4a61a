/*
 * Concrete TCP peer that owns a 1 MiB buffer for socket reads. It sends packets by marshalling
 * them into a string and posting the UTF-8 bytes asynchronously. It reads complete messages out of
 * its shared text stream.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using Packet.Base;
using Network.TCP;
using Network.Utility;
using Network.Packet;


namespace Network.Base
{
    public class TCPPeer : TCPPeerBase
    {
        public const int RECEIVE_BUFFER_SIZE = 1024 * 1024;

        public TCPPeer(IMarshaller marshaller, LOG_FUNC log = null)
          : base(marshaller, log)
        {
            ReceiveBuffer = new byte[RECEIVE_BUFFER_SIZE];
        }

        public override void Send(IPacket packet)
        {
            if (Marshaller == null)
            {
                throw new Exception(string.Format("Cannot get marshaller to convert a send packet (ThreadId: {0})",
                                                   Thread.CurrentThread.ManagedThreadId));
            }

            // The id goes through GetPeerIdByInt64, so an empty id is sent as "-1" and a
            // non-numeric id throws from Convert.ToInt64.
            string packetString =
                PacketUtility.GetPacketString(Marshaller, packet, Convert.ToString(GetPeerIdByInt64()), CryptoKey);
            var sendByteArray = packetString.ConvertStringToBinary();
            Send(sendByteArray.Array);
        }

        /// <summary>
        /// Returns false when the stream holds no complete zero-terminated message. An empty
        /// message is consumed but also reports false, because Read returns its byte length, 0.
        /// </summary>
        public override bool Receive(ref string buffer)
        {
            if (StreamBuffer.Read(ref buffer) == 0)
            {
                return false;
            }

            return true;
        }
    }
}
