/*
 * Client-side connect and receive loop for a TCPPeer. Connect replaces the peer's socket, connects
 * synchronously and starts an asynchronous receive. Each completed receive appends the bytes plus
 * a zero terminator to the peer's StreamBuffer and posts the next receive, so messages become
 * readable by TCPPeer.Receive and Heartbeat. A receive error closes the socket and sets it to
 * null; the post-receive callback, if set, is then told 0 bytes.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Network.Base;


namespace Network.TCP
{
    public class AsyncClientTCPNetwork
    {
        public delegate void POST_CONNECT_FUNC(bool isSucceed);
        /// <summary>
        /// Receives the byte count of each completed receive; 0 means the connection ended or
        /// failed.
        /// </summary>
        public delegate void POST_RECEIVE_FUNC(int bytesRead);
        public delegate void POST_SEND_FUNC();

        private POST_CONNECT_FUNC PostConnectFunc { get; set; }
        private POST_RECEIVE_FUNC PostReceiveFunc { get; set; }
        private POST_SEND_FUNC PostSendFunc { get; set; }


        public AsyncClientTCPNetwork()
        {
        }

        /// <summary>
        /// Returns false if the address fails to parse or if the connect or first receive throws.
        /// True means connected, with a receive pending.
        /// </summary>
        public bool Connect(IPeer peer, string serverAddress, int serverPort)
        {
            TCPPeer tcpPeer = peer as TCPPeer;
            if (peer == null)
            {
                return false;
            }

            try
            {
                // IPAddress.Parse accepts only literal addresses, not host names, so a host name
                // makes Connect return false.
                IPAddress ipAddress = IPAddress.Parse(serverAddress);
                IPEndPoint remoteEP = new IPEndPoint(ipAddress, serverPort);

                tcpPeer.InitializeSocket();
                tcpPeer.Socket.Connect(remoteEP);
                tcpPeer.Socket.BeginReceive(tcpPeer.ReceiveBuffer, 0, tcpPeer.ReceiveBuffer.Length, 0,
                                            new AsyncCallback(ReceiveCallback), tcpPeer);
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Completion for an asynchronous connect: it finishes the connect, starts receiving and
        /// reports success or failure to the post-connect callback.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            var tcpPeer = ar.AsyncState as TCPPeer;
            if (tcpPeer == null)
            {
                return;
            }

            try
            {
                tcpPeer.Socket.EndConnect(ar);

                tcpPeer.Socket.BeginReceive(tcpPeer.ReceiveBuffer, 0, tcpPeer.ReceiveBuffer.Length, 0,
                                            new AsyncCallback(ReceiveCallback), tcpPeer);
                if (PostConnectFunc != null)
                {
                    PostConnectFunc(true);
                }
            }
            catch (Exception e)
            {
                if (PostConnectFunc != null)
                {
                    PostConnectFunc(false);
                }
            }
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            var tcpPeer = ar.AsyncState as TCPPeer;

            try
            {
                if(tcpPeer == null)
                {
                    throw new Exception("peer is null");
                }

                int bytesRead = tcpPeer.Socket.EndReceive(ar);
                if (bytesRead > 0)
                {
                    tcpPeer.StreamBuffer.WriteArray(tcpPeer.ReceiveBuffer, bytesRead);
                    // A zero byte follows each chunk so TCPTextStream.Read finds a terminator. For
                    // example, 5 bytes "hello" are stored as "hello\0"; with no zero in the data,
                    // each chunk reads back as one message.
                    tcpPeer.StreamBuffer.Write("\0");
                    // The next receive is posted only after a positive read. On 0 bytes (the
                    // remote side closed), the loop ends without closing the socket.
                    tcpPeer.Socket.BeginReceive(tcpPeer.ReceiveBuffer, 0, tcpPeer.ReceiveBuffer.Length, 0, 
                                                new AsyncCallback(ReceiveCallback), tcpPeer);
                }

                if (PostReceiveFunc != null)
                {
                    PostReceiveFunc(bytesRead);
                }
            }
            catch (Exception e)
            {
                // The error path closes and clears the socket, so afterwards IsConnected reports
                // false and IsNullSocket reports true.
                tcpPeer.Socket.Close();
                tcpPeer.Socket = null;
                if (PostReceiveFunc != null)
                {
                    PostReceiveFunc(0);
                }
            }
        }
    }
}
