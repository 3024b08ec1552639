using System;
using System.Threading;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// Hands out the session numbers (1 to 255) that mark every message of a connection; a
    /// number is free again once given back.
    /// </summary>
    internal class SessionNumberAllocator
    {
        private readonly bool[] _used = new bool[256];
        private int _last;

        public byte Allocate()
        {
            lock (_used)
            {
                for (int i = 1; i < _used.Length; i++)
                {
                    int number = (_last + i - 1) % 255 + 1;
                    if (!_used[number])
                    {
                        _used[number] = true;
                        _last = number;
                        return (byte)number;
                    }
                }
            }
            throw new SQLBaseException(SQLBaseError.SERVER_ERROR_NOAVAILABLE_CURSOR);
        }

        public void Deallocate(byte number)
        {
            lock (_used)
            {
                _used[number] = false;
            }
        }

        /// <summary>The calling thread's id, 4 bytes little-endian (connect field camtms).</summary>
        public byte[] GetThreadUniqueIdentifer()
        {
            return BitConverter.GetBytes(Thread.CurrentThread.ManagedThreadId);
        }
    }
}
