/*
 * Per-column compile information read from an input stream: header and label offsets and lengths,
 * size, precision, scale, database type and external type, all exposed read-only.
 */
using System;
using Vallara.SQLBase.Data;
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.MessageLayer
{
    interface MessageCompileSelectInfo : SQLBaseMessageReadable
    {
        /// <summary>
        /// CsiFlags is a bit set, so test each bit with a mask, since CSIFNUL and CSIFINOUT can
        /// both be present.
        /// </summary>
        CsiFlags Flags { get; }
        short ColumnHeaderOffset { get; }
        short LabelInfoOffset { get; }
        int ColumnSize { get; }
        int ExternalDataLength { get; }
        int DecimalPrecision { get; }
        int UnsignedDecimalScale { get; }
        int ColumnHeaderLength { get; }
        int LabelInfoLength { get; }
        SQLBaseDbType DatabaseDataType { get; }
        SQLBaseType ExternalDataType { get; }
        void readThis(SQLBaseMessageInputStream mis);
    }
}
