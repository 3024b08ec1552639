using Vallara.SQLBase.Data;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from connect messages.
    /// </summary>
    struct MessageConnectOut
    {
        /// <summary>
        /// Server byte order as reported on connect, alongside the session and cursor identifiers.
        /// </summary>
        public bool littleEndianServer;
        public SQLBaseStaticSystemAttributes staticSystemAttributes;
        public int errorCode;
        public bool firstConnect;
        public int versionNumber;
        public int serverSession;
        public ushort serverCursor;
        public byte messageVersion;
        public int backendVersion;
    }
}
