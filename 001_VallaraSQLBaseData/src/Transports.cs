namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// Specifies the transport mechanism used for connecting to the server.
    /// </summary>
    public enum Transports
    {
        ///<summary>
        /// Unspecified transport option.
        ///</summary>
        Unspecified = 0,

        ///<summary>
        /// TCP Transport.
        ///</summary>
        TCP = 1,

        ///<summary>
        /// Named Pipe Transport.
        ///</summary>
        NamedPipe = 2,

        ///<summary>
        /// Local Pipe Transport.
        ///</summary>
        APipe = 3
    }
}
