namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines the variables used in a server Select Item in a message stream.
    /// </summary>
    enum SQLBasePDType
    {
        /// <summary>
        /// Values run from 1 to 34 with no gaps. Zero is not a member, so a default-initialised
        /// value matches none.
        /// </summary>
        SQLPBUF = 1,
        SQLPSTR = 2,
        SQLPUCH = 3,
        SQLPSCH = 4,
        SQLPUIN = 5,
        SQLPSIN = 6,
        SQLPULO = 7,
        SQLPSLO = 8,
        SQLPFLT = 9,
        SQLPDOU = 10,
        SQLPNUM = 11,
        SQLPDAT = 12,
        SQLPUPD = 13,
        SQLPSPD = 14,
        SQLPDTE = 15,
        SQLPTIM = 16,
        SQLPUSH = 17,
        SQLPSSH = 18,
        SQLPNST = 19,
        SQLPNBU = 20,
        SQLPEBC = 21,
        SQLPLON = 22,
        SQLPLBI = 23,
        SQLPLVR = 24,
        SQLPULL = 25,
        SQLPSLL = 26,
        SQLPNCH = 27,
        SQLPLNC = 28,
        SQLPBIN = 29,
        /// <summary>
        /// The W-suffixed members sit at 30 and 31, after the base list, rather than next to
        /// SQLPBUF and SQLPSTR.
        /// </summary>
        SQLPBUFW = 30,
        SQLPSTRW = 31,
        SQLPUTF8 = 32,
        SQLPUTF16 = 33,
        SQLPDTM = 34,
        SQLPLOW = 35,   // long write of unicode text
        SQLPLOV = 36,   // long write of character text
        SQLPLOB = 37    // long write of binary data
    }
}
