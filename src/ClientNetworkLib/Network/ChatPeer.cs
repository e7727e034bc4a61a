/*
 * Connect starts Run on a thread-pool task, and Run does all the reading. It connects, reads
 * frames into one buffer, joins them into whole messages and passes them on through two concurrent
 * queues that carry everything from Run to the polling thread. Receive drains those queues: first
 * the queued callbacks, then the messages, which it parses and dispatches. Send writes straight to
 * the socket and blocks until the frame is sent. Disconnect cancels Run's token and aborts the
 * socket, so the next Connect needs a fresh socket from InitializeWebsocket, because a
 * ClientWebSocket connects only once.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Packet.Base;
using Network.Base;
using Network.Utility;


namespace ClientNetworkLib.Network
{
    /// <summary>
    /// The chat server peer over a WebSocket. Each text message is one "id,account,payload" packet
    /// string, marshalled with the peer's CryptoKey. Frames arrive on a worker thread; Receive,
    /// polled every frame, runs PostConnectionFunc, PostErrorFunc and the packet handlers on the
    /// caller's thread.
    /// </summary>
    public class ChatPeer : IPeer
    {
        /// <summary>
        /// Size of each ReceiveAsync read; a longer message arrives in several reads and is joined
        /// in Run's MemoryStream.
        /// </summary>
        public const int RECEIVE_BUFFER_SIZE = 1024 * 64;

        public string PeerId { get; set; }
        public IMarshaller Marshaller { get; set; }
        public string CryptoKey { get; set; }
        public string URL { get; set; }

        public Action PostErrorFunc { get; set; }
        public Action PostConnectionFunc { get; set; }

        private ClientWebSocket Socket { get; set; }
        private CancellationTokenSource Cancellation { get; set; }
        /// <summary>
        /// Callbacks that Run queues for Receive to invoke on the polling thread, namely the
        /// connection and error notices.
        /// </summary>
        private ConcurrentQueue<Action> PostQueue { get; set; }
        /// <summary>
        /// Whole decoded text messages from Run, waiting for Receive to parse them.
        /// </summary>
        private ConcurrentQueue<string> ReceiveQueue { get; set; }

        public ChatPeer(IMarshaller marshaller, string url)
        {
            PeerId = string.Empty;
            CryptoKey = string.Empty;
            Marshaller = marshaller;
            URL = url;
            PostQueue = new ConcurrentQueue<Action>();
            ReceiveQueue = new ConcurrentQueue<string>();
            InitializeWebsocket();
        }

        public void InitializeWebsocket()
        {
            Socket = new ClientWebSocket();
        }

        public void Connect()
        {
            // The token source is kept in a local so the task keeps its own token even if
            // Disconnect nulls Cancellation or a later Connect replaces it.
            var cancellation = new CancellationTokenSource();
            Cancellation = cancellation;
            Task.Run(() => Run(Socket, cancellation.Token));
        }

        public void Disconnect()
        {
            if (Cancellation != null)
            {
                // Cancelling first lets Run's catch see IsCancellationRequested, so no error
                // callback is posted for a requested disconnect.
                Cancellation.Cancel();
                Cancellation = null;
            }
            Socket.Abort();
        }

        /// <summary>
        /// Throws when the socket is not open or the send fails.
        /// </summary>
        public void Send(IPacket packet)
        {
            if (Socket.State != WebSocketState.Open)
            {
                throw new Exception(string.Format("ChatPeer => Socket is not open (State: {0})", Socket.State));
            }

            string packetString = PacketUtility.GetPacketString(Marshaller, packet, PeerId, CryptoKey);
            var data = new ArraySegment<byte>(Encoding.UTF8.GetBytes(packetString));
            // Blocks the caller until the frame is sent; a send failure surfaces here as an
            // exception.
            Socket.SendAsync(data, WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
        }

        public void Receive(IPacketManager packetManager, IPacketHandlerManager packetHandlerManager)
        {
            Action post;
            // Callbacks run before messages, so PostConnectionFunc fires before the first packet
            // is handled.
            while (PostQueue.TryDequeue(out post))
            {
                post();
            }

            string buffer;
            while (ReceiveQueue.TryDequeue(out buffer))
            {
                var requestParameter = new RequestParameter();
                // A message whose header cannot be extracted is dropped without any notice.
                if (PacketUtility.ExtractPacketHeader(buffer, ref requestParameter) == false)
                {
                    continue;
                }

                IPacket packet = null;
                try
                {
                    // A payload that fails to decrypt or parse throws here; it is skipped and the
                    // loop moves on to the next message.
                    packet = Marshaller.Unmarshal(requestParameter.PacketId, requestParameter.PacketData, CryptoKey, packetManager);
                }
                catch (Exception)
                {
                    continue;
                }

                if (packet != null)
                {
                    packetHandlerManager.Execute(this, packet);
                }
            }
        }

        public string GetPeerId()
        {
            return PeerId;
        }

        public Int64 GetPeerIdByInt64()
        {
            // An empty PeerId maps to -1; a non-numeric PeerId makes Convert.ToInt64 throw
            // FormatException.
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

        private async Task Run(ClientWebSocket socket, CancellationToken token)
        {
            try
            {
                await socket.ConnectAsync(new Uri(URL), token);
                // Queued only after ConnectAsync succeeds; the null check runs when Receive
                // invokes the callback, so a callback set after Connect still fires.
                PostQueue.Enqueue(() => { if (PostConnectionFunc != null) PostConnectionFunc(); });

                var buffer = new byte[RECEIVE_BUFFER_SIZE];
                // Holds the pieces of one message across reads; SetLength(0) clears it after each
                // complete message.
                var message = new MemoryStream();
                while (true)
                {
                    var result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), token);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        // A close frame is turned into an exception so that the catch below
                        // reports it through PostErrorFunc.
                        throw new WebSocketException("ChatPeer => Closed by the server");
                    }

                    message.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        // Decoding happens only at EndOfMessage. A 100000-byte message takes reads
                        // of 65536 and 34464 bytes and is decoded once, so a UTF-8 character split
                        // across the two reads stays whole.
                        ReceiveQueue.Enqueue(Encoding.UTF8.GetString(message.ToArray()));
                        message.SetLength(0);
                    }
                }
            }
            catch (Exception)
            {
                // Failures caused by Disconnect's cancel stay silent; any other failure (connect,
                // receive, close frame) queues PostErrorFunc.
                if (token.IsCancellationRequested == false)
                {
                    PostQueue.Enqueue(() => { if (PostErrorFunc != null) PostErrorFunc(); });
                }
            }
        }
    }
}
