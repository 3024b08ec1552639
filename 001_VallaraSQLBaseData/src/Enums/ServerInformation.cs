using System;

namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// The server meta property used to get server status information from the SQLBase server.
    /// </summary>
    [Flags]
    public enum ServerInformation : ushort
    {
        /// <summary>
        /// No member uses 0x0001 and none is zero, so an empty combination has no name.
        /// </summary>
        Cursors = 0x0002,
        Databases = 0x0004,
        Configuration = 0x0008,
        Statistics = 0x0010,
        Processes = 0x0020,
        Locks = 0x0040,
        OSStatistics = 0x0080,
        /// <summary>
        /// Extended is the top bit of the ushort, set apart from the other flags.
        /// </summary>
        Extended = 0x8000
    }
}
