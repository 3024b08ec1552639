/*
 * Chooses the transport object used to reach the server. It goes by the connection string settings
 * first, and by the connection info only when those name no transport it handles.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    class ConnectorFactory
    {
        public Connector GetConnector(ConnectionInfo ci, SQLBaseConnectionStringBuilder connStr)
        {
            // Wraps the builder in a new connection so the overload below can read its settings.
            var conn = new SQLBaseConnection();
            conn.m_ConnectionString = connStr;

            return GetConnector(ci, conn);
        }

        public Connector GetConnector(ConnectionInfo ci, SQLBaseConnection conn)
        {
            // When SSL is set to Always, a socket is used whatever transport is set.
            if (conn.m_ConnectionString.UseSSL == SSLOption.Always)
            {
                return new SocketConnector(ci, conn);
            }

            Transports transport = conn.m_ConnectionString.Transport;
            switch (transport)
            {
                case Transports.NamedPipe:
                    return new NamedPipeConnector(ci, conn);

                case Transports.APipe:
                    return new APipeConnector(ci, conn);

                case Transports.TCP:
                    return new SocketConnector(ci, conn);

                // Unmatched transports fall back to the connection info, where anything but APipe
                // still ends up as a socket.
                default:
                    transport = ci.Transport;
                    switch (transport)
                    {
                        case Transports.TCP:
                            return new SocketConnector(ci, conn);

                        case Transports.APipe:
                            return new APipeConnector(ci, conn);

                        default:
                            return new SocketConnector(ci, conn);
                    }
            }
        }


    }
}
