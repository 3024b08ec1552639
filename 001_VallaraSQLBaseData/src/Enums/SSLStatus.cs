namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines possible SSL connection status messages.
    /// </summary>
    enum SSLStatus
    {
        /// <summary>
        /// Numbering is implicit: SSLConnection is 0, so a default value reads as SSLConnection.
        /// </summary>
        SSLConnection,
        NoSSLConnection
    }
}
