using System;
using System.IO;
using System.Threading;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Sends framed requests (see <see cref="MessageHeader"/>) over a stream and reads whole
    /// replies. One request and its reply are exchanged under the lock.
    /// </summary>
    internal abstract class MessageSender
    {
        private readonly object _lock = new object();

        protected MessageSender(Stream stream, int sendBufferSize, int receiveBufferSize)
        {
            Stream = stream;
            SendBufferSize = sendBufferSize;
            ReceiveBufferSize = receiveBufferSize;
        }

        protected Stream Stream { get; }

        public int SendBufferSize { get; internal set; }

        public int ReceiveBufferSize { get; internal set; }

        public void getLock()
        {
            Monitor.Enter(_lock);
        }

        public void releaseLock()
        {
            if (Monitor.IsEntered(_lock))
            {
                Monitor.Exit(_lock);
            }
        }

        /// <summary>
        /// Writes the request held in the stream: header and body, with its length set at offset 0.
        /// </summary>
        public void sendToServer(MemoryStream message)
        {
            byte[] request = message.ToArray();
            BitConverter.GetBytes(request.Length).CopyTo(request, 0);
            try
            {
                Stream.Write(request, 0, request.Length);
                Stream.Flush();
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
                throw new SQLBaseException("Failed to send a message to the server: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns one whole reply, starting with its own 2-byte length.
        /// </summary>
        public byte[] ReadResponse()
        {
            byte[] length = new byte[2];
            ReadFully(length, 0, 2);
            int count = BitConverter.ToUInt16(length, 0);
            if (count < 2)
            {
                throw new SQLBaseException("Invalid reply length " + count + " from the server");
            }
            byte[] reply = new byte[count];
            length.CopyTo(reply, 0);
            ReadFully(reply, 2, count - 2);
            return reply;
        }

        private void ReadFully(byte[] buffer, int offset, int count)
        {
            try
            {
                while (count > 0)
                {
                    int read = Stream.Read(buffer, offset, count);
                    if (read <= 0)
                    {
                        throw new IOException("the server closed the connection");
                    }
                    offset += read;
                    count -= read;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
                throw new SQLBaseException("Failed to read a reply from the server: " + ex.Message);
            }
        }
    }

    /// <summary>
    /// The message sender of a TCP connection, plain or over SSL.
    /// </summary>
    internal class TCPMessageSender : MessageSender
    {
        public TCPMessageSender(Stream stream, int sendBufferSize, int receiveBufferSize)
            : base(stream, sendBufferSize, receiveBufferSize)
        {
        }
    }

    /// <summary>
    /// The message sender of a pipe connection.
    /// </summary>
    internal class PipeMessageSender : MessageSender
    {
        public PipeMessageSender(Stream stream, int sendBufferSize, int receiveBufferSize)
            : base(stream, sendBufferSize, receiveBufferSize)
        {
        }
    }
}
