/*
 * Reads zero-terminated UTF-8 messages out of the circular buffer. Read scans from the head for
 * the first zero byte, copies the bytes before it with Peek, consumes them plus the terminator
 * with Skip, and decodes them. If no terminator is present, it leaves the buffer untouched and
 * returns 0.
 */
using System;
using System.Text;


namespace Network.TCP
{
    public class TCPTextStream : TCPStream
    {
        public TCPTextStream()
          : base()
        {
        }

        public int Read(ref string buffer)
        {
            int len = -1;
            byte[] data = null;
            // Non-wrapped data: the terminator is searched for only between head and tail.
            if (BufferHeadPos < BufferTailPos)
            {
                for (int pos = BufferHeadPos; pos < BufferTailPos; ++pos)
                {
                    if (Buffer[pos] == 0)
                    {
                        len = pos - BufferHeadPos;
                        break;
                    }
                }

                if (len == -1)
                {
                    return 0;
                }

                data = new byte[len];

                if (Peek(ref data, len) != len)
                {
                    return 0;
                }

                // Skipping len + 1 removes the terminator too, so the next Read starts at the
                // following message.
                if (Skip(len + 1) == 0)
                {
                    buffer = string.Empty;
                    return 0;
                }
            }
            else
            {
                // Head at or past tail: the search runs from head to the end of the array, then
                // from 0 to the tail. For example, length 10, head 8 and a zero at index 1 give
                // len = 10 - 8 + 1 = 3.
                for (int pos = BufferHeadPos; pos < Buffer.Length; ++pos)
                {
                    if (Buffer[pos] == 0)
                    {
                        len = pos - BufferHeadPos;
                        break;
                    }
                }

                if (len == -1)
                {
                    for (int pos = 0; pos < BufferTailPos; ++pos)
                    {
                        if (Buffer[pos] == 0)
                        {
                            len = Buffer.Length - BufferHeadPos + pos;
                            break;
                        }
                    }
                }

                if (len == -1)
                {
                    return 0;
                }

                data = new byte[len];
                if (Peek(ref data, len) != len)
                {
                    return 0;
                }

                if (Skip(len + 1) == 0)
                {
                    buffer = string.Empty;
                    return 0;
                }
            }


            // Returns the length in bytes, so an empty message returns 0, the same as no message.
            buffer = Encoding.UTF8.GetString(data);
            return len;
        }

        /// <summary>
        /// Discards bytes up to and including the next zero byte found by scanning from the head.
        /// With no zero, len stays 0 and Skip(0) returns 0, so it returns true without moving. It
        /// returns false when the zero lies beyond the unread data.
        /// </summary>
        public bool Skip()
        {
            int len = 0;
            for (int pos = 0; pos < Buffer.Length; ++pos)
            {
                if (Buffer[(BufferHeadPos + pos) % Buffer.Length] == 0)
                {
                    len = pos + 1;
                    break;
                }
            }

            if (len != Skip(len))
            {
                return false;
            }

            return true;
        }
    }
}
