/*
 * Listening TCP server that accepts connections asynchronously and wires each one to a new
 * TCPPeer. Four delegates supplied at construction create the peer, add it to a registry, remove
 * it, and report accept outcomes. Each accepted socket goes to its peer and feeds a receive loop
 * that appends each chunk plus a zero byte to the peer's StreamBuffer. A zero-byte read or an
 * error shuts the peer down, closes it and removes it from the registry. After each accept,
 * successful or not, another BeginAccept is posted so listening continues.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Network.Base;


namespace Network.TCP
{
    public class AsyncServerTCPNetwork
    {
        /// <summary>
        /// Builds the peer for each accepted connection. Returning null makes the accept close the
        /// socket without calling PostAcceptFunc.
        /// </summary>
        public delegate TCPPeer CREATE_TCP_PEER_FUNC();
        /// <summary>
        /// Returning false rejects the connection: PostAcceptFunc gets false and the accepted
        /// socket is closed.
        /// </summary>
        public delegate bool ADD_PEER_TO_REGISTRY_FUNC(IPeer peer);
        public delegate void REMOVE_PEER_TO_REGISTRY_FUNC(IPeer peer);
        public delegate void POST_ACCEPT_FUNC(bool isSucceed);

        public string Description { get; set; }

        string ServerIP { get; set; }
        int ServerPort { get; set; }
        Socket ListenSocket { get; set; }

        CREATE_TCP_PEER_FUNC CreateTCPPeerFunc { get; set; }
        ADD_PEER_TO_REGISTRY_FUNC AddPeerToRegistryFunc { get; set; }
        REMOVE_PEER_TO_REGISTRY_FUNC RemovePeerToRegistryFunc { get; set; }
        POST_ACCEPT_FUNC PostAcceptFunc { get; set; }

        public AsyncServerTCPNetwork(CREATE_TCP_PEER_FUNC createTCPPeerFunc,
                                     ADD_PEER_TO_REGISTRY_FUNC addPeerToRegistry,
                                     REMOVE_PEER_TO_REGISTRY_FUNC removePeerToRegistry,
                                     POST_ACCEPT_FUNC postAcceptFunc)
        {
            Description = string.Empty;
            ListenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            CreateTCPPeerFunc = createTCPPeerFunc;
            AddPeerToRegistryFunc = addPeerToRegistry;
            RemovePeerToRegistryFunc = removePeerToRegistry;
            PostAcceptFunc = postAcceptFunc;
        }

        /// <summary>
        /// Stores the endpoint and then starts. On failure, exceptionMessage receives the exception
        /// text.
        /// </summary>
        public bool Start(string ipAddress, int port, ref string exceptionMessage)
        {
            ServerIP = ipAddress;
            ServerPort = port;

            return Start(ref exceptionMessage);
        }

        public bool Start(ref string exceptionMessage)
        {
            // IPAddress.Parse runs outside the try, so an invalid ServerIP throws to the caller
            // instead of returning false.
            IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Parse(ServerIP), ServerPort);

            bool isRetult = false;

            try
            {
                // A second Start on the same listen socket, or an endpoint already in use, makes
                // Bind throw, so Start returns false with the message.
                ListenSocket.Bind(localEndPoint);
                // Up to 100 pending connections can queue before the operating system refuses
                // more.
                ListenSocket.Listen(100);

                // Only one accept is outstanding at a time; AcceptCallback posts the next one.
                ListenSocket.BeginAccept(new AsyncCallback(AcceptCallback), ListenSocket);
                isRetult = true;
            }
            catch (Exception e)
            {
                exceptionMessage = e.Message;
            }
            

            return isRetult;
        }

        public void AcceptCallback(IAsyncResult ar)
        {
            var listenSocket = (Socket)ar.AsyncState;
            // Declared outside the try so the code after it can close a socket that was accepted
            // but never handed to a peer.
            Socket acceptedSocket = null;
            TCPPeer addedPeer = null;
            bool isAccepted = false;

            try
            {
                acceptedSocket = listenSocket.EndAccept(ar);

                if (CreateTCPPeerFunc != null)
                {
                    TCPPeer peer = CreateTCPPeerFunc();
                    if (peer != null)
                    {
                        // AddPeerToRegistryFunc is called without a null check. If it is null, the
                        // call throws, the catch runs, and the accepted socket is closed.
                        var addPeerToRegistryResult = AddPeerToRegistryFunc(peer);
                        if (addPeerToRegistryResult == false)
                        {
                            if (PostAcceptFunc != null)
                            {
                                PostAcceptFunc(false);
                            }
                        }
                        else
                        {
                            addedPeer = peer;
                            // The accepted socket replaces the one the peer's constructor created.
                            peer.Socket = acceptedSocket;
                            // If BeginReceive throws, isAccepted stays false, so the catch
                            // unregisters the peer and the socket is closed below.
                            acceptedSocket.BeginReceive(peer.ReceiveBuffer, 0, peer.ReceiveBuffer.Length, 0, new AsyncCallback(ReceiveCallback), peer);
                            isAccepted = true;

                            if (PostAcceptFunc != null)
                            {
                                PostAcceptFunc(true);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Removal applies only to a peer that was registered but whose receive never
                // started.
                if (!isAccepted && addedPeer != null && RemovePeerToRegistryFunc != null)
                {
                    RemovePeerToRegistryFunc(addedPeer);
                }
            }

            if (!isAccepted && acceptedSocket != null)
            {
                acceptedSocket.Close();
            }

            // Re-arms accepting. An exception here, such as after the listen socket is closed, is
            // swallowed and ends the accept loop.
            try
            {
                ListenSocket.BeginAccept(new AsyncCallback(AcceptCallback), ListenSocket);
            }
            catch (Exception)
            {
            }
        }

        public void ReceiveCallback(IAsyncResult ar)
        {
            var peer = (TCPPeer)ar.AsyncState;

            try
            {
                if(peer == null)
                {
                    throw new Exception("peer is null");
                }

                int bytesRead = peer.Socket.EndReceive(ar);
                if (0 < bytesRead)
                {
                    peer.StreamBuffer.WriteArray(peer.ReceiveBuffer, bytesRead);
                    // Same framing as the client: the chunk, then a zero byte, then the next
                    // receive.
                    peer.StreamBuffer.Write("\0");
                    peer.Socket.BeginReceive(peer.ReceiveBuffer, 0, peer.ReceiveBuffer.Length, 0, new AsyncCallback(ReceiveCallback), peer);
                }
                else if (bytesRead == 0)
                {
                    // A zero-byte read means the remote side closed. Teardown happens only when a
                    // remove callback exists; otherwise the socket stays open.
                    if (null != RemovePeerToRegistryFunc)
                    {
                        peer.Shutdown();
                        peer.Close();

                        RemovePeerToRegistryFunc(peer);
                    }
                }
            }
            catch(Exception e)
            {
                // Any receive error gets the same teardown as a clean close.
                if (null != RemovePeerToRegistryFunc)
                {
                    peer.Shutdown();
                    peer.Close();

                    RemovePeerToRegistryFunc(peer);
                }
            }
        }
    }
}
