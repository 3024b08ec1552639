using System;
using System.IO;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Reads message data from a byte array.
    /// 
    /// Reads up to specified number of bytes of data from this input 
    /// stream into an array of bytes. 
    /// 
    /// Skips over and discards bytecnt bytes of data from this input stream. At 
    /// most 'bytecnt' bytes are skipped 
    /// 
    /// Returns the number of bytes that you can read (or skip over) from 
    /// this input stream without blocking by the next caller of a method 
    /// for this input stream
    /// </summary>
    internal class SQLBaseMessageInputStream : IDisposable
    {
        private BinaryReader _inputStreamReader;
        MemoryStream bis;
        byte[] msg;
        bool m_disposed = false;
        /// <summary>
        ///  Create a new SQLBaseMessageInputStrem from the byte
        ///  array passed in.
        /// </summary>
        /// <param name="msg"></param>
        public SQLBaseMessageInputStream(byte[] msg)
        {
            this.msg = msg;
            // MemoryStream wraps msg without copying it, so later changes to the array are seen by
            // reads. A null msg throws here.
            bis = new MemoryStream(msg);
            _inputStreamReader = new BinaryReader(bis);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            // The flag makes a second Dispose call a no-op.
            if (!m_disposed)
            {
                if (disposing)
                {
                    _inputStreamReader.Close();
                    bis.Close();
                }
                m_disposed = true;
            }
        }

        /// <summary>
        /// Returns the number of bytes that can be read from this
        /// memory stream.
        /// </summary>
        /// <returns></returns>
        public virtual int available()
        {
            // The int cast holds because a MemoryStream over a byte array cannot exceed int range.
            return (int)(this.bis.Length - this.bis.Position);
        }



        /// <summary>
        /// Reads the next byte of data from the input stream.
        /// </summary>
        /// <returns>
        ///  the next byte of data.
        /// </returns>
        public virtual byte readByte()
        {
            try
            {
                return _inputStreamReader.ReadByte();
            }
            catch (IOException e)
            {
                throw new SQLBaseException(e.Message);
            }
        }


        /// <summary>
        /// Skips over and discards bytecnt bytes of data from this input stream
        /// </summary>
        public virtual void skipBytes(int bytecnt)
        {
            // Get the current position
            // Seek to where we need to be
            try
            {
                // Bytes are only skipped if that many remain, so a skip past the end never
                // happens. For example, with 4 bytes left, skipping 5 throws "overflow" and leaves
                // the position where it was.
                if (bytecnt > available())
                {
                    throw new SQLBaseException("overflow");
                }
                // Seek the counts.
                long origPos = _inputStreamReader.BaseStream.Position;
                origPos = _inputStreamReader.BaseStream.Seek(bytecnt, SeekOrigin.Current) - origPos;

            }
            catch (IOException e)
            {
                throw new SQLBaseException(e.Message);
            }
        }

        public long Position
        {
            get
            {
                // Returns -1 only when no reader exists.
                if (_inputStreamReader == null)
                {
                    return -1;
                }
                return _inputStreamReader.BaseStream.Position;
            }
        }

        /// <summary>
        /// Reads some number of bytes from the input stream and stores them
        /// into buffer buf.
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="len"></param>
        /// <param name="start"></param>
        public virtual void readBytes(byte[] buf, int len, int start = 0)
        {
            try
            {
                // Here len is an end index, not a count. For example, start=2 and len=5 fills
                // buf[2], buf[3] and buf[4]. Running out of data throws EndOfStreamException,
                // which is an IOException, so it reaches the caller as SQLBaseException.
                for (var i = start; i < len; i++)
                {
                    buf[i] = _inputStreamReader.ReadByte();
                }
            }
            catch (IOException e)
            {
                throw new SQLBaseException(e.Message);
            }
        }

        /// <summary>
        /// Reads some number of bytes from the input stream, and storesthem
        /// into buffer buf. Read until end .  Returns the number read
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="len"></param>
        /// <param name="start"></param>
        /// <returns></returns>
        public virtual int readBytesUntilEnd(byte[] buf, int len, int start = 0)
        {
            var cnt = 0;

            try
            {
                // Uses the same end-index rule as readBytes, but stops early instead of throwing
                // at the end of the message. The return value is the number of bytes actually
                // stored. For example, start=0, len=10 with 6 bytes left returns 6 and leaves
                // buf[6..9] untouched.
                for (var i = start; i < len; i++)
                {
                    if (available() <= 0)
                    {
                        break;
                    }
                    buf[i] = _inputStreamReader.ReadByte();
                    cnt++;
                }
            }
            catch (IOException e)
            {
                throw new SQLBaseException(e.Message);
            }
            return cnt;
        }



        /// <summary>
        /// SQLBaseMessageInputStream readObject
        /// </summary>
        /// <returns></returns>
        public virtual void readObject(SQLBaseMessageReadable obj)
        {
            // A null object is skipped silently. Otherwise the object reads its own fields from
            // the current position.
            if (obj != null)
            {
                obj.readThis(this);
            }
        }

        /// <summary>
        /// Reads a Unsigned Short  int from the input stream
        /// </summary>
        /// <returns></returns>
        public virtual UInt16 readUnsignedShort()
        {
            try
            {
                // BinaryReader reads multi-byte values little-endian, so the bytes 0x34 0x12 give
                // 0x1234. Every numeric read below follows this byte order.
                return _inputStreamReader.ReadUInt16();
            }
            catch (IOException e)
            {
                throw new SQLBaseException(e.ToString());
            }
        }

        /// <summary>
        /// Reads a short int from the input stream
        /// </summary>
        /// <returns></returns>
        public virtual short readShort()
        {
            try
            {
                return _inputStreamReader.ReadInt16();
            }
            catch (IOException ioStreamException)
            {
                throw new SQLBaseException(ioStreamException.ToString());
            }
        }

        /// <summary>
        /// Reds an Unsigned int from the input stream.
        /// </summary>
        /// <returns></returns>
        public virtual UInt32 readUnsignedInt()
        {
            try
            {
                return _inputStreamReader.ReadUInt32();
            }
            catch (IOException ioStreamException)
            {
                throw new SQLBaseException(ioStreamException.ToString());
            }

        }

        /// <summary>
        /// Reds an int from the input stream.
        /// </summary>
        /// <returns></returns>
        public virtual int readInt()
        {
            try
            {
                return _inputStreamReader.ReadInt32();
            }
            catch (IOException ioStreamException)
            {
                throw new SQLBaseException(ioStreamException.ToString());
            }
        }

    }

}
