/*
 * Byte-sized type codes from 0x00 to 0x0C; since Unspecified is 0x00, a zero-initialized field of
 * this type reads as Unspecified.
 */
using System;

namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines database data types.
    /// </summary>
    enum SQLBaseDbType : byte
    {
        Unspecified = 0x00,
        Character = 0x01,
        Numeric = 0x02,
        DateTime = 0x03,
        LongVarchar = 0x04,
        Date = 0x05,
        Time = 0x06,
        Handle = 0x07,
        Boolean = 0x08,
        NationalCharacter = 0x09,
        LongNationalCharacter = 0x0A,
        LongBinary = 0x0B,
        Binary = 0x0C
    }
}
