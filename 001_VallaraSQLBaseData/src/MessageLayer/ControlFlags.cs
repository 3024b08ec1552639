using System;

namespace Vallara.SQLBase.Data.MessageLayer
{
    [Flags]
    enum ControlFlags : byte
    {
        /// <summary>
        /// Each flag is a single bit, so several can combine in one byte; RDBNONE means no bits
        /// set.
        /// </summary>
        RDBNONE = 0,
        RDBFLCL = 0x01, // Message is for local machine
        RDBFMDB = 0x02, // Database is the target machine
        RDBFRDB = 0x04, // Remote machine is the database
        RDBFRSS = 0x08, // Remote machine is the server
        RDBFRLG = 0x10, // Logging
        RDBFDBN = 0x20 // Database Name present
    }
}
