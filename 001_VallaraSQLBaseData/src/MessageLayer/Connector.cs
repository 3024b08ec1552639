/*
 * Opens a connection to the server, either over TCP (with SSL when the connection string asks for
 * it) or through a named pipe, and wraps the stream in a MessageSender for the message layer. Open
 * first closes any earlier stream, then picks a timeout and calls the subclass's OpenSender;
 * subclasses supply only OpenSender and CloseStream. SendQueryConnect and SetBufferSize work
 * through the sender, so they need an open connector. SetTimeout stores seconds, and the socket
 * connector applies them as its receive timeout, both when they are set and right after each
 * connect.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Pipes;
using System.Net.Security;
using System.Net.Sockets;
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// The transport of one connection to the server: opens the stream, hands out its message
    /// sender and keeps what the server told about itself before the connect.
    /// </summary>
    internal abstract class Connector
    {
        /// <summary>Connect timeout in milliseconds of the fast open, the first try.</summary>
        private const int FastOpenTimeout = 1000;

        /// <summary>Six bytes naming this client node in the connect request (field camann).</summary>
        public static readonly byte[] NodeId = CreateNodeId();

        protected readonly ConnectionInfo m_info;
        protected readonly SQLBaseConnection m_connection;
        protected int m_timeoutSeconds;
        private MessageSender m_sender;
        private NameValuePairMap m_serverInformation;

        protected Connector(ConnectionInfo ci, SQLBaseConnection conn)
        {
            m_info = ci;
            m_connection = conn;
        }

        public ConnectionState State { get; private set; } = ConnectionState.Closed;

        public void Open(bool fast)
        {
            // Reopening therefore disposes the old stream first. If OpenSender throws, State stays
            // Closed.
            Close();
            // A fast open waits 1000 ms. Otherwise a Timeout of 15 gives 15000 ms, and a negative
            // Timeout is clamped to 0, which OpenSender treats as no limit.
            int timeout = fast ? FastOpenTimeout : Math.Max(m_connection.m_ConnectionString.Timeout, 0) * 1000;
            m_sender = OpenSender(timeout);
            // State turns Open only after OpenSender has returned a sender.
            State = ConnectionState.Open;
        }

        /// <summary>Opens the stream and wraps it in a sender; a timeout of 0 waits without limit.</summary>
        protected abstract MessageSender OpenSender(int timeoutMilliseconds);

        protected abstract void CloseStream();

        public void Close()
        {
            CloseStream();
            // From here until the next Open, GetMessageSender returns null.
            m_sender = null;
            State = ConnectionState.Closed;
        }

        public MessageSender GetMessageSender()
        {
            return m_sender;
        }

        public virtual SSLStatus GetSSLStatus()
        {
            return SSLStatus.NoSSLConnection;
        }

        public NameValuePairMap GetServerInformation()
        {
            return m_serverInformation;
        }

        /// <summary>
        /// Asks the server, before the connect message, for its name and version. A server that
        /// does not answer it leaves the information empty.
        /// </summary>
        public void SendQueryConnect(string initialCatalog, string serverName)
        {
            var input = new MessageNameValuePairIn();
            input.nameValuePairInput = String.Format("CMD=QueryConnect;Database={0};ServerName={1}", initialCatalog, serverName);
            MessageNameValuePairOut output = new MessageCommandNameValuePair(m_sender).Send(input);
            // A non-zero error code or an empty reply sets the map to null, so
            // GetServerInformation returns null rather than an empty map.
            m_serverInformation = output.errorCode == 0 && !String.IsNullOrEmpty(output.nameValuePairResponse)
                ? new NameValuePairMap(output.nameValuePairResponse)
                : null;
        }

        public void SetBufferSize(bool input, ushort size)
        {
            // True sets the receive size and false the send size; a ushort caps either at 65535.
            if (input)
                m_sender.ReceiveBufferSize = size;
            else
                m_sender.SendBufferSize = size;
        }

        public virtual void SetTimeout(int seconds)
        {
            m_timeoutSeconds = seconds;
        }

        protected int InputSize => m_connection.m_ConnectionString.InputMessageSize;

        protected int OutputSize => m_connection.m_ConnectionString.OutputMessageSize;

        private static byte[] CreateNodeId()
        {
            // The first six ASCII bytes of the machine name, padded with zeros. For example, "PC"
            // gives P, C and four zero bytes, and "DBHOST01" is cut to "DBHOST".
            byte[] id = new byte[6];
            byte[] host = DataConverter.Encoding.ASCII.GetBytes(Environment.MachineName);
            Array.Copy(host, id, Math.Min(host.Length, id.Length));
            return id;
        }
    }

    /// <summary>
    /// TCP connection to the server's host and port, over SSL when the connection string asks for
    /// it always.
    /// </summary>
    internal class SocketConnector : Connector
    {
        private TcpClient m_client;
        private SslStream m_ssl;

        public SocketConnector(ConnectionInfo ci, SQLBaseConnection conn) : base(ci, conn)
        {
        }

        protected override MessageSender OpenSender(int timeoutMilliseconds)
        {
            // NoDelay turns off Nagle batching, so each small request is sent at once.
            m_client = new TcpClient { NoDelay = true };
            try
            {
                var connect = m_client.ConnectAsync(m_info.Host, m_info.Port);
                // A timeout of 0 maps to -1, which Wait treats as no limit. A TimeoutException
                // thrown here is caught below and reported like any other connect failure.
                if (!connect.Wait(timeoutMilliseconds > 0 ? timeoutMilliseconds : -1))
                {
                    throw new TimeoutException("connecting timed out");
                }
            }
            catch (Exception ex)
            {
                // The half-opened client is disposed so that no stale m_client is left behind.
                CloseStream();
                // Wait wraps connect errors in an AggregateException, so the inner exception's
                // message is the useful one.
                throw new SQLBaseException(String.Format("Cannot connect to {0}:{1}: {2}", m_info.Host, m_info.Port, (ex.InnerException ?? ex).Message));
            }
            // This applies a timeout set by SetTimeout before the open, when no client existed
            // yet.
            ApplyTimeout();
            Stream stream = m_client.GetStream();
            if (m_connection.m_ConnectionString.UseSSL == SSLOption.Always)
            {
                m_ssl = new SslStream(stream, false);
                try
                {
                    // This validates the server certificate against m_info.Host, since no
                    // validation callback is given.
                    m_ssl.AuthenticateAsClient(m_info.Host);
                }
                catch (Exception ex)
                {
                    CloseStream();
                    throw new SQLBaseException(SQLBaseError.GCIESSL, -1, ex, null, this);
                }
                // From here on, the sender talks through the SSL stream, and GetSSLStatus reports
                // SSL while m_ssl is set.
                stream = m_ssl;
            }
            return new TCPMessageSender(stream, OutputSize, InputSize);
        }

        protected override void CloseStream()
        {
            // The null checks let Close run before any open. The SslStream was created without
            // leaving its inner stream open, so disposing it also closes that stream.
            m_ssl?.Dispose();
            m_client?.Dispose();
            m_ssl = null;
            m_client = null;
        }

        public override SSLStatus GetSSLStatus()
        {
            return m_ssl != null ? SSLStatus.SSLConnection : SSLStatus.NoSSLConnection;
        }

        public override void SetTimeout(int seconds)
        {
            base.SetTimeout(seconds);
            ApplyTimeout();
        }

        private void ApplyTimeout()
        {
            if (m_client != null)
            {
                // Seconds are converted to milliseconds. 0 or less gives 0, which the TcpClient
                // treats as waiting without limit. Only reads are bounded.
                m_client.ReceiveTimeout = m_timeoutSeconds > 0 ? m_timeoutSeconds * 1000 : 0;
            }
        }
    }

    /// <summary>
    /// Named pipe of the server on the host, named after the server.
    /// </summary>
    internal class NamedPipeConnector : Connector
    {
        private NamedPipeClientStream m_pipe;

        public NamedPipeConnector(ConnectionInfo ci, SQLBaseConnection conn) : base(ci, conn)
        {
        }

        protected override MessageSender OpenSender(int timeoutMilliseconds)
        {
            // An empty host or "localhost" becomes ".", the local machine for a pipe client.
            string host = String.IsNullOrEmpty(m_info.Host) || m_info.Host == "localhost" ? "." : m_info.Host;
            // The pipe name is the connection info's server name, falling back to the connection
            // string's ServerName.
            m_pipe = new NamedPipeClientStream(host, m_info.DatabaseServerName ?? m_connection.m_ConnectionString.ServerName, PipeDirection.InOut);
            try
            {
                m_pipe.Connect(timeoutMilliseconds > 0 ? timeoutMilliseconds : System.Threading.Timeout.Infinite);
            }
            catch (Exception ex)
            {
                CloseStream();
                throw new SQLBaseException("Cannot open the server pipe: " + ex.Message);
            }
            return new PipeMessageSender(m_pipe, OutputSize, InputSize);
        }

        protected override void CloseStream()
        {
            m_pipe?.Dispose();
            m_pipe = null;
        }
    }

    /// <summary>
    /// The pipe of a server on this machine: a named pipe on the local host.
    /// </summary>
    internal class APipeConnector : NamedPipeConnector
    {
        /// <summary>
        /// Copies the connection info but replaces Host with ".", so the pipe is opened on the
        /// local machine whatever host ci names.
        /// </summary>
        public APipeConnector(ConnectionInfo ci, SQLBaseConnection conn)
            : base(new ConnectionInfo { Host = ".", Port = ci.Port, Transport = ci.Transport, InitialCatalog = ci.InitialCatalog, DatabaseServerName = ci.DatabaseServerName }, conn)
        {
        }
    }
}
