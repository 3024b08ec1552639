using System;
using System.IO;

namespace Vallara.SQLBase.Data.MessageLayer
{
	/// <summary>
	/// SQLBaseMessageOutputStream handles the writing of the server messages
	/// </summary>
	/// <remarks>
	/// <para>
	/// SQLBaseMessageOutputStream offers a variety of Write methods to allow the completion of
	/// any kind of SQLBase server message that is required by the managed driver.
	/// </para>
	/// </remarks>
    internal class SQLBaseMessageOutputStream : IDisposable
    {
	public SQLBaseMessageOutputStream(MessageSender sender)
        {
            _sender = sender;
            // Every instance starts with an empty buffer before any write.
            this.Reset();
 	}
	/// <summary>
	/// Starts a new message. The previous buffer is replaced, not cleared, and the 1024-byte
	/// capacity grows as needed.
	/// </summary>
	public void Reset()
	{
	    this.memOutputStream = new MemoryStream(1024);
            // BinaryWriter writes multi-byte values in little-endian order.
            this.binWriter = new BinaryWriter(memOutputStream);
	}
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The writer is closed first, then the stream it wraps. Fields are nulled so a second call
        /// does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.binWriter != null)
                {
                    this.binWriter.Close();
                    this.binWriter = null;
                }

                if (this.memOutputStream != null)
                {
                    this.memOutputStream.Dispose();
                    this.memOutputStream = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Write a boolean value (1 byte) to the outputStream.
        /// </summary>
        /// <param name="v">A boolean value</param>
        public virtual void  writeBoolean(System.Boolean v)
        {
        	binWriter.Write(v);
        }


        /// <summary>
        /// Writes a short value (2 bytes) to the outputStream.
        /// </summary>
        /// <param name="v">A short value</param>
        public virtual void  writeShort(System.Int16 v)
        {
            binWriter.Write(v);
        }

        public virtual void writeUShort(System.UInt16 u)
        {
            binWriter.Write(u);
        }


        /// <summary>
        /// Writes a integer value (4 bytes) to the outputStream.
        /// </summary>
        /// <param name="v">An integer value</param>
        public virtual void  writeInt(int v)
        {        	
        	binWriter.Write(v);
        }

        /// <summary>
        /// Writes a unsigned byte (1 byte) to the outputStream. An exception is thrown
        /// if the value doesn't match the size.
        /// </summary>
        /// <param name="v">An integer value</param>
        public virtual void  writeByte(int v)
        {
            // Only 0..255 fits in one byte. Other values throw instead of being truncated.
            if (v < 0 || v > 0xFF)
            {
                throw new SQLBaseException(String.Format("Value {0} out of range at SQLBaseMessageOutputStream::WriteByte",v));
            }
            binWriter.Write((byte)v);
        }

        /// <summary>
        /// Writes a unsigned byte (1 byte) to the outputStream.
        /// </summary>
        /// <param name="v">A byte value</param>
        public virtual void  writeByte(byte v)
        {
            binWriter.Write(v);
        }

    	/// <summary>
    	/// Copies the first count bytes. count must not exceed the array length, or an index
    	/// exception is thrown.
    	/// </summary>
    	private void  writeByte(byte[] byteArray, int count)
    	{
            for (int iByte = 0; iByte < count; iByte++)
            {
                writeByte(byteArray[iByte]);
            }
    	}

        /// <summary>
        /// Writes a byte array to the outputStream
        /// </summary>
        /// <param name="byteArray">A bytes array</param>
        public virtual void  writeBytes(byte[] byteArray)
        {
            this.writeByte(byteArray, byteArray.Length);
	}

	public void writeBytes(System.IO.Stream bindLVC, int bufSize)
	{
            throw new NotImplementedException("SQLBaseMessageOutuptStream::writeByte");
	}

    	/// <summary>
    	/// Writes a byte array to the outputStream
        /// </summary>
        /// <param name="byteArray">A bytes array</param>
        /// <param name="bufSize">Final array size</param>
        public virtual void  writeBytes(byte[] byteArray,int bufSize)
        {
            this.writeByte(byteArray, bufSize);
        }
    	
    	
    	private byte[] getBytes(String s) 
    	{
	        return util.toByteArray(s);
	}
    	
    	/// <summary>
    	/// Writes a String to the outputStream
    	/// </summary>
    	/// <param name="str">A string</param>
        public virtual void  writeString(System.String str, bool includeNull = false)
    	{
        	try
        	{
                    // Null and empty strings add no bytes. With includeNull, only the single zero
                    // byte is written.
                    if (str != null && str.Length > 0)
                    {
                        byte[] bytes = getBytes(str);
                        writeBytes(bytes, bytes.Length);
                    }
                    if (includeNull)
                    {
                        writeByte(0);
                    }
        	}
                catch (IOException ex)
                {
                    // IOException is rethrown as SQLBaseException, so callers see a single
                    // exception type.
                    throw new SQLBaseException("writeString(): " + ex.Message);
                }
	}


        public virtual void writeStringWithLength(string str)
        {
            
            // The prefix is an unsigned 16-bit count of the string's characters. Null gives 0, and
            // then no string bytes follow.
            if (str == null)
            {
                this.writeUShort(0);
            }
            else
            {
                this.writeUShort((ushort)str.Length);
            }
            writeString(str);
        }


	public virtual void writeObject(SQLBaseMessageWritable obj) 
	{
            // A null object adds nothing to the message.
            if (obj != null)
            {
                obj.writeThis(this);
            }
    	}

        public void sendToServer()
        {
            // Messages longer than the sender's buffer size are rejected before anything is sent.
            if (memOutputStream.Length > _sender.SendBufferSize)
            {
                throw new SQLBaseException(SQLBaseError.COMMUNICATION_TOO_BIG, -1);
            }

            _sender.sendToServer(memOutputStream);
        }
    	/// <summary>
    	/// Return the size of the message
    	/// </summary>
    	public virtual long size()
    	{
            return this.memOutputStream.Length;
    	}

        private BinaryWriter binWriter;
        private MemoryStream memOutputStream;
        private MessageSender _sender;



        /// <summary>
        /// GetBuffer returns the whole underlying array, so the copy can be longer than size() and
        /// include unused capacity.
        /// </summary>
        internal byte[] GetBufferCopy()
        {
            return (byte[]) this.memOutputStream.GetBuffer().Clone();
        }

    }
}
