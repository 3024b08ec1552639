/*
 * Value kinds numbered 1 to 15, with Unknown as 15; the default value 0 matches no member.
 */
using System;

namespace Vallara.SQLBase.Data.Enums
{
    enum ETypeID
    {
        Int16 = 1,
        Int32 = 2,
        Int64 = 3,
        Decimal = 4,
        Boolean = 5,
        String = 6,
        Double = 7,
        Single = 8,
        DateTime = 9,
        TimeSpan = 10,
        Byte = 11,
        ByteArray = 12,
        Char = 13,
        CharArray = 14,
        Unknown = 15
    }
}
