/*
 * Circular byte buffer for received socket data, with a head index (next byte to read) and a tail
 * index (next byte to write) into Buffer. WriteArray appends at the tail and grows the buffer when
 * the data would not fit. Peek copies from the head without consuming, and Skip advances the head,
 * so readers peek and then skip. Head equal to tail means empty, which is why writes grow the
 * buffer before it could ever fill completely. SetRollbackInfo and Rollback save and restore both
 * indices together.
 */
using System;
using System.Linq;
using System.Text;
using Network.Base;


namespace Network.TCP
{
    public class TCPStream : ISocketStream
    {
        /// <summary>
        /// The constructor and Resize keep Capacity equal to Buffer.Length.
        /// </summary>
        protected int Capacity { get; set; }
        protected int BufferHeadPos { get; set; }
        protected int BufferTailPos { get; set; }
        /// <summary>
        /// Snapshot of the indices for Rollback; both stay 0 until SetRollbackInfo is called.
        /// </summary>
        protected int PrevBufferHeadPos { get; set; }
        protected int PrevBufferTailPos { get; set; }

        private const int BUFFER_DEFAULT_SIZE = 1024 * 10;

        public TCPStream()
        {
            Capacity = TCPStream.BUFFER_DEFAULT_SIZE;
            BufferHeadPos = 0;
            BufferTailPos = 0;
            PrevBufferHeadPos = 0;
            PrevBufferTailPos = 0;
            Buffer = new byte[TCPStream.BUFFER_DEFAULT_SIZE];
        }

        public byte[] Buffer { get; set; }

        public void SetRollbackInfo()
        {
            PrevBufferHeadPos = BufferHeadPos;
            PrevBufferTailPos = BufferTailPos;
        }

        public void Rollback()
        {
            BufferHeadPos = PrevBufferHeadPos;
            BufferTailPos = PrevBufferTailPos;
        }

        /// <summary>
        /// Returns the number of unread bytes, not free space. For example, capacity 10, head 8 and
        /// tail 3 wrap to 10 - 8 + 3 = 5.
        /// </summary>
        public int GetRemainedBufferSize()
        {
            if (BufferHeadPos < BufferTailPos)
            {
                return BufferTailPos - BufferHeadPos;
            }
            else if (BufferHeadPos > BufferTailPos)
            {
                return Capacity - BufferHeadPos + BufferTailPos;
            }

            return 0;
        }

        private int GetLength()
        {
            if (BufferHeadPos < BufferTailPos)
            {
                return BufferTailPos - BufferHeadPos;
            }
            else if (BufferHeadPos > BufferTailPos)
            {
                return Capacity - BufferHeadPos + BufferTailPos;
            }

            return 0;
        }

        /// <summary>
        /// Copies the unread bytes, in order, to the start of a larger array, in two pieces if they
        /// wrap. Afterwards head is 0 and tail equals the old unread length.
        /// </summary>
        private void Resize(int increment)
        {
            if (0 == increment)
            {
                return;
            }

            var newCapacity = Capacity + increment;
            var dataLength = GetRemainedBufferSize();

            var data = new byte[newCapacity];
            if (BufferHeadPos < BufferTailPos)
            {
                System.Array.Copy(Buffer, BufferHeadPos, data, 0, BufferTailPos - BufferHeadPos);
            }
            else if (BufferHeadPos > BufferTailPos)
            {
                System.Array.Copy(Buffer, BufferHeadPos, data, 0, Capacity - BufferHeadPos);
                System.Array.Copy(Buffer, 0, data, Capacity - BufferHeadPos, BufferTailPos);
            }

            Buffer = data;
            Capacity = newCapacity;
            BufferHeadPos = 0;
            BufferTailPos = dataLength;
        }

        public int WriteArray(byte[] data, int dataLength)
        {
            // remSize here is free space: capacity minus unread bytes.
            var remSize = Capacity - GetRemainedBufferSize();
            if (dataLength >= remSize)
            {
                // The value passed to Resize is an increment, so capacity grows by at least its
                // current size. Example: capacity 10240, 10000 bytes free and a 12000-byte write
                // adds max(2001, 10240), giving 20480.
                var newCapacity = Math.Max(dataLength - remSize + 1, Capacity);
                Resize(newCapacity);
            }

            if (BufferHeadPos <= BufferTailPos)
            {
                // With head at 0 the unread bytes occupy 0..tail, and the size check guarantees
                // tail + dataLength < Capacity, so one copy fits.
                if (0 == BufferHeadPos)
                {
                    remSize = Capacity - BufferTailPos - 1;
                    Array.Copy(data, 0, Buffer, BufferTailPos, dataLength);
                }
                else
                {
                    remSize = Capacity - BufferTailPos;

                    // Otherwise the free space may wrap: bytes up to the end of the array go
                    // first, and the rest go to index 0.
                    if (dataLength <= remSize)
                    {
                        Array.Copy(data, 0, Buffer, BufferTailPos, dataLength);
                    }
                    else
                    {
                        Array.Copy(data, 0, Buffer, BufferTailPos, remSize);
                        Array.Copy(data, remSize, Buffer, 0, dataLength - remSize);
                    }
                }
            }
            else
            {
                // When the unread data already wraps, the free space is the single gap between
                // tail and head.
                Array.Copy(data, 0, Buffer, BufferTailPos, dataLength);
            }

            BufferTailPos += dataLength;

            // Wraps the tail to the start. For example, capacity 10, tail 8 and 4 bytes written
            // give 12 - 10 = 2.
            if (Capacity <= BufferTailPos)
            {
                BufferTailPos = BufferTailPos - Capacity;
            }

            return dataLength;
        }

        /// <summary>
        /// Returns -1 without copying when fewer than len bytes are unread. The caller's array must
        /// hold at least len bytes.
        /// </summary>
        public int Peek(ref byte[] buffer, int len)
        {
            if (len > GetLength())
            {
                return -1;
            }

            if (BufferHeadPos < BufferTailPos)
            {
                System.Array.Copy(Buffer, BufferHeadPos, buffer, 0, len);
            }
            else
            {
                int remSize = Capacity - BufferHeadPos;
                if (len <= remSize)
                {
                    System.Array.Copy(Buffer, BufferHeadPos, buffer, 0, len);
                }
                else
                {
                    System.Array.Copy(Buffer, BufferHeadPos, buffer, 0, remSize);
                    System.Array.Copy(Buffer, 0, buffer, remSize, len - remSize);
                }
            }

            return len;
        }

        /// <summary>
        /// Consumes len bytes by moving the head modulo Capacity. A len of 0, a negative len, or
        /// one above the unread count returns 0 and changes nothing.
        /// </summary>
        public int Skip(int len)
        {
            if ((0 < len) && (len <= GetLength()))
            {
                BufferHeadPos = (BufferHeadPos + len) % Capacity;
                return len;
            }

            return 0;
        }

        /// <summary>
        /// Returns the UTF-8 byte count, not the character count; "\0" writes 1 byte.
        /// </summary>
        public int Write(string data)
        {
            var byteData = Encoding.UTF8.GetBytes(data);
            return WriteArray(byteData, byteData.Length);
        }
    }
}
