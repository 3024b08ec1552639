/*
 * Combinable bit flags held in an unsigned 16-bit value.
 */
using System;

namespace Vallara.SQLBase.Data.Enums
{
    [Flags]
    enum InformationFilter : ushort
    {
        None = 0,
        /// <summary>
        /// Bits 8 to 11 only; the low byte stays clear.
        /// </summary>
        ProcessNumber = 256,
        ClientName = 512,
        UserName = 1024,
        DatabaseName = 2048
    }
}
