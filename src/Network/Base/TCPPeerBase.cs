/*
 * Shared state and behaviour for TCP peers: a socket, a receive buffer, a text stream, a
 * marshaller, a crypto key and a peer id. The async network classes fill StreamBuffer with
 * zero-terminated chunks. Heartbeat then drains it: it splits each message with PacketUtility,
 * unmarshals the packet through the marshaller and packet manager, and hands it to the handler
 * manager. Heartbeat stops at the first failed Receive; other failures are only logged, and it
 * moves to the next message. Send(byte[]) posts bytes asynchronously, and its callback writes any
 * error to the console.
 */
using System;
using System.Net.Sockets;
using Packet.Base;
using Network.TCP;
using Network.Utility;
using Network.Packet;


namespace Network.Base
{
    public abstract class TCPPeerBase : IPeer
    {
        /// <summary>
        /// The constructor sets ConnectionStatus to Max, not None, and no method in this class
        /// changes it afterwards.
        /// </summary>
        public enum eConnectionStatus
        {
            None,
            Connecting,
            Connected,
            Max,
        }

        /// <summary>
        /// Every call site checks Log for null before calling it, so it may be left unset.
        /// </summary>
        public delegate void LOG_FUNC(string format, params object[] args);
        public delegate void POST_SEND_FUNC(bool isSucceed, int sendBytes);


        public LOG_FUNC Log { get; set; }

        public string PeerId { get; set; }
        public IMarshaller Marshaller { get; set; }
        public string CryptoKey { get; set; }

        public Socket Socket { get; set; }
        public byte[] ReceiveBuffer { get; set; }
        public TCPTextStream StreamBuffer { get; set; }

        public eConnectionStatus ConnectionStatus { get; set; }

        public abstract void Send(IPacket packet);
        public abstract bool Receive(ref string buffer);

        public TCPPeerBase(IMarshaller marshaller, LOG_FUNC log = null)
        {
            Log = log;
            PeerId = string.Empty;
            Marshaller = marshaller;
            StreamBuffer = new TCPTextStream();
            // A socket exists from construction on. InitializeSocket and the server accept path
            // replace it later.
            Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            CryptoKey = string.Empty;

            ConnectionStatus = eConnectionStatus.Max;
        }

        /// <summary>
        /// Replaces the socket with a new one without closing the previous one. The client Connect
        /// calls this before each connect.
        /// </summary>
        public void InitializeSocket()
        {
            Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }

        public string GetPeerId()
        {
            return PeerId;
        }

        /// <summary>
        /// An empty id gives -1. Otherwise Convert.ToInt64 parses it: "42" gives 42, and a
        /// non-numeric id throws FormatException.
        /// </summary>
        public Int64 GetPeerIdByInt64()
        {
            if (string.Empty == PeerId)
            {
                return -1;
            }

            return Convert.ToInt64(PeerId);
        }

        public IMarshaller GetMarshaller()
        {
            return Marshaller;
        }

        public string GetCryptoKey()
        {
            return CryptoKey;
        }

        /// <summary>
        /// Runs synchronously and processes everything buffered so far. Each pass reads one
        /// message, and the loop ends as soon as no complete message is left.
        /// </summary>
        public virtual void Heartbeat(IPacketHandlerManager packetHandlerManager,
                                      IPacketManager packetManager,
                                      string cryptoKey)
        {
            var buffer = string.Empty;
            while (true)
            {
                if (Receive(ref buffer) == false)
                {
                    if (Log != null)
                    {
                        Log("TCPPeerBase => Receive failure");
                    }

                    break;
                }

                var requestParameter = new RequestParameter();
                // Splits the message into packet id and packet data. A malformed message is logged
                // and dropped, and the loop moves on.
                var isExtractPacketHeader = PacketUtility.ExtractPacketHeader(buffer, ref requestParameter);
                if (isExtractPacketHeader == false)
                {
                    if (Log != null)
                    {
                        Log("TCPPeerBase => Packet extract failure (Buffer: {0})", buffer);
                    }

                    continue;
                }

                // With JSONMarshaller, null comes from PacketManager.Allocate when no creator is
                // registered for the id. Such messages are skipped.
                var packet = Marshaller.Unmarshal(requestParameter.PacketId,
                                                  requestParameter.PacketData,
                                                  CryptoKey,
                                                  packetManager);
                if (packet == null)
                {
                    if (Log != null)
                    {
                        Log("TCPPeerBase => Unmarshal failure (PacketId: {0}, PacketData: {1}",
                             requestParameter.PacketId,
                             requestParameter.PacketData);
                    }

                    continue;
                }

                // Execute returns false when no handler is registered for the packet id. That case
                // is logged and the loop continues.
                var executeResult = packetHandlerManager.Execute(this, packet);
                if (executeResult == false)
                {
                    if (Log != null)
                    {
                        Log ("TCPPeerBase => PacketHandler execute failure (PacketId: {0}, PacketData: {1}",
                               packet.GetPacketId(),
                               packet.Marshal());
                    }

                    continue;
                }
            }
        }

        /// <summary>
        /// Posts the bytes asynchronously and returns at once, with the peer as state for
        /// SendCallback. A null Socket throws here.
        /// </summary>
        public void Send(byte[] data)
        {
            Socket.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(SendCallback), this);
        }

        /// <summary>
        /// Finishes the send started above. Any exception, including a socket error, goes to the
        /// console and is not reported to the caller.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                var peer = (TCPPeer)ar.AsyncState;
                var bytesSend = peer.Socket.EndSend(ar);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }    

        public bool IsNullSocket()
        {
            if (null == Socket)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false after a client receive error has set Socket to null. Otherwise it returns
        /// Socket.Connected, which reflects the last I/O operation and is not a live check.
        /// </summary>
        public bool IsConnected()
        {
            if (null == Socket)
            {
                return false;
            }

            return Socket.Connected;
        }

        /// <summary>
        /// Throws if the socket is null or already closed. Server teardown calls Shutdown before
        /// Close.
        /// </summary>
        public void Shutdown()
        {
            Socket.Shutdown(SocketShutdown.Both);
        }

        public void Close()
        {
            Socket.Close();
        }
    }
}
