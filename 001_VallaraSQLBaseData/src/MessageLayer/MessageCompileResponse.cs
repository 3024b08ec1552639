/*
 * Read-only view of a compile reply's counts, flags, cursor name and structure size, filled
 * through the inherited readThis; MessageCompileOut stores one.
 */
using System;
using System.Text;
using Vallara.SQLBase.Data;
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.MessageLayer
{
    interface MessageCompileResponse : SQLBaseMessageReadable
    {
        short NumberOfSelectItem { get; }
        byte ResultCommandType { get; }
        short NumberOfBindVariable { get; }
        /// <summary>
        /// Returns a StringBuilder, so a caller holding it can change its contents despite the
        /// getter-only property.
        /// </summary>
        StringBuilder CursorName { get; }
        byte Flags { get; }
        short NumberOfCompileSelectInfo { get; }
        short NumberOfIntoVariable { get; }
        short NumberOfNamedBindVariable { get; }
        short SizeOfThisStructure { get; }
    }
}
