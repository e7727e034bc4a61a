/*
 * Extension that encodes a string as UTF-8 and wraps the whole byte array in an ArraySegment; a
 * null string throws.
 */
using System;
using System.Text;
using Packet.Base;
using Network.Base;


namespace Network.Utility
{
    public static class ConvertUtility
    {
        public static ArraySegment<byte> ConvertStringToBinary(this string stringData)
        {
            return new ArraySegment<byte>(Encoding.UTF8.GetBytes(stringData));
        }
    }
}
