/*
 * Treats a socket as connected when a zero-timeout poll finds it writable and reports no error
 * condition; a null socket counts as not connected.
 */
namespace Network.Utility
{
    using System;
    using System.Net.Sockets;

    public static class SocketUtility
    {
        #region public static method

        public static Boolean IsConnected(Socket socket)
        {
            if (socket == null)
            {
                return false;
            }

            // A timeout of 0 makes each Poll return at once instead of blocking.
            if(socket.Poll(0, SelectMode.SelectWrite) == true && socket.Poll(0, SelectMode.SelectError) == false)
            {
                return true;
            }
            return false;
        }
        #endregion public static method
    }
}
