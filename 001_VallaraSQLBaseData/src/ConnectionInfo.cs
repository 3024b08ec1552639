/*
 * Plain value type that bundles the host, port, transport, catalog and server name used to reach a
 * server.
 */
namespace Vallara.SQLBase.Data
{
    internal struct ConnectionInfo
    {
        public string Host;
        public string InitialCatalog;
        public ushort Port;
        public Transports Transport;
        public string DatabaseServerName;
    }
}
