using System;

namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines Compile Select Information (CSI) flags for the compile response message.
    /// </summary>
    [Flags]
    enum CsiFlags : byte
    {
        /// <summary>
        /// Byte-sized flags that may both be set at once, so test each bit with a mask rather than
        /// with equality.
        /// </summary>
        CSIFNUL = 1, // indicates that a fetched value of this column may be SQL NULL
        CSIFINOUT = 2 // indicates that the column is an OUT or INOUT parameter
    }
}
