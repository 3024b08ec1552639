using System;
using System.Reflection;

namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines ways to open the remote file.
    /// </summary>
    [Obfuscation(Exclude = false,
        Feature = "preset(maximum);-anti tamper;-rename",
        StripAfterObfuscation = true)]
    [Flags]
    enum RemoteFileOpenMode : ushort
    {
        /// <summary>
        /// Read is zero, so a flag mask cannot detect it; any value with no bits set counts as
        /// Read.
        /// </summary>
        Read = 0
    }
}
