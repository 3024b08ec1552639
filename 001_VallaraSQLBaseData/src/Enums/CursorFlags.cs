using System;

namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Specifies connection options used in conjunction with the server.
    /// </summary>
    [Flags]
    public enum CursorFlags : byte
    {
        /// <summary>
        /// No option specified.
        /// </summary>
        None = 0,
        /// <summary>
        /// The lock state is idle.
        /// </summary>
        NoLockNeeded = 1
    }
}
