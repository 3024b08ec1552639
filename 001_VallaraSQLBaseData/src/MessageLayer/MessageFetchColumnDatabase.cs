/*
 * Per-column fetch description read from an input stream, with a flag, a database type and a
 * length, all settable.
 */
using Vallara.SQLBase.Data;
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.MessageLayer
{
    interface MessageFetchColumnDatabase : SQLBaseMessageReadable
    {
        int UnsignedFlag { get; set; }
        SQLBaseDbType UnsignedDataType { get; set; }
        int UnsignedDataLength { get; set; }
        void readThis(SQLBaseMessageInputStream mis);
    }
}
