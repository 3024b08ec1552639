namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// Numeric parameter identifiers; the values are fixed codes, so they must not be renumbered or
    /// reordered by value.
    /// </summary>
    internal enum Parameter : ushort
    {
        /// <summary>
        /// Identifiers are grouped by thousands block: 1001 to 1035, 2001 to 2025, 3001 to 3701,
        /// 4000 to 4009, then 5004, and the client's command settings from 6001.
        /// </summary>
        SQLPHEP = 1001,   // 0x000003e9 
        SQLPCAC = 1002,   // 0x000003ea 
        SQLPBRN = 1003,   // 0x000003eb 
        SQLPVER = 1004,   // 0x000003ec 
        SQLPPRF = 1005,   // 0x000003ed 
        SQLPPDB = 1006,   // 0x000003ee 
        SQLPGCM = 1007,   // 0x000003ef 
        SQLPGCD = 1008,   // 0x000003f0 
        SQLPDLK = 1009,   // 0x000003f1 
        SQLPCTL = 1010,   // 0x000003f2 
        SQLPAPT = 1011,   // 0x000003f3 
        SQLPOSR = 1012,   // 0x000003f4 
        SQLPAWS = 1013,   // 0x000003f5 
        SQLPWKL = 1014,   // 0x000003f6 
        SQLPWKA = 1015,   // 0x000003f7 
        SQLPUSR = 1016,   // 0x000003f8 
        SQLPTMO = 1017,   // 0x000003f9 
        SQLPTSS = 1018,   // 0x000003fa 
        SQLPTHM = 1019,   // 0x000003fb 
        SQLPSTC = 1020,   // 0x000003fc 
        SQLPSIL = 1021,   // 0x000003fd 
        SQLPSPF = 1022,   // 0x000003fe 
        /// <summary>
        /// 1023 is not assigned; keep the gap rather than shifting later values.
        /// </summary>
        SQLPSVN = 1024,   // 0x00000400 
        SQLPROM = 1025,   // 0x00000401 
        SQLPSTA = 1026,   // 0x00000402 
        SQLPCSV = 1027,   // 0x00000403 
        SQLPTTP = 1028,   // 0x00000404 
        SQLPAJS = 1029,   // 0x00000405 
        SQLPSDIR = 1030,   // 0x00000406 
        SQLPSINI = 1031,   // 0x00000407 
        SQLPBLD = 1032,   // 0x00000408 
        SQLPAUL = 1033,   // 0x00000409 
        SQLPSHA = 1034,   // server name
        SQLPSEP = 1035,   // server path separator
        SQL_DBMULTI = SQLPSEP,
        SQLPDBN = 2001,   // 0x000007d1 
        SQLPDDR = 2002,   // 0x000007d2 
        SQLPLDR = 2003,   // 0x000007d3 
        SQLPLFS = 2004,   // 0x000007d4 
        SQLPCTI = 2005,   // 0x000007d5 
        SQLPLBM = 2006,   // 0x000007d6 
        SQLPPLF = 2007,   // 0x000007d7 
        SQLPTSL = 2008,   // 0x000007d8 
        SQLPROT = 2009,   // 0x000007d9 
        SQLPHFS = 2010,   // 0x000007da 
        SQLPREC = 2011,   // 0x000007db 
        SQLPEXE = 2012,   // 0x000007dc 
        SQLPNLB = 2013,   // 0x000007dd 
        SQLPROD = 2014,   // 0x000007de 
        SQLPEXS = 2015,   // 0x000007df 
        SQLPPAR = 2016,   // 0x000007e0 
        SQLPNDB = 2017,   // 0x000007e1 
        SQLPLGF = 2018,   // 0x000007e2 
        SQLPDTL = 2019,   // 0x000007e3 
        SQLPSMN = 2020,   // 0x000007e4 
        SQLPCVC = 2021,   // 0x000007e5 
        SQLPDBS = 2022,   // 0x000007e6 
        SQLPUED = 2023,   // 0x000007e7 
        SQLPLAN = 2024,   // ANSI join syntax
        SQLPRYF = 2025,   // recovery on
        SQLPISO = 3001,   // 0x00000bb9 
        SQLPWTO = 3002,   // 0x00000bba 
        SQLPPCX = 3003,   // 0x00000bbb 
        SQLPFRS = 3004,   // 0x00000bbc 
        SQLPLDV = 3005,   // 0x00000bbd 
        SQLPAUT = 3006,   // 0x00000bbe 
        SQLPRTO = 3007,   // 0x00000bbf 
        SQLPSCR = 3008,   // 0x00000bc0 
        SQLPRES = 3009,   // 0x00000bc1 
        SQLPFT = 3010,   // 0x00000bc2 
        SQLPNPB = 3011,   // 0x00000bc3 
        SQLPPWD = 3012,   // 0x00000bc4 
        SQLPDB2 = 3013,   // 0x00000bc5 
        SQLPREF = 3014,   // 0x00000bc6 
        SQLPBLK = 3015,   // 0x00000bc7 
        SQLPOBL = 3016,   // 0x00000bc8 
        SQLPLFF = 3017,   // 0x00000bc9 
        SQLPDIS = 3018,   // 0x00000bca 
        SQLPCMP = 3019,   // 0x00000bcb 
        SQLPCHS = 3020,   // 0x00000bcc 
        SQLPOPL = 3021,   // 0x00000bcd 
        SQLPRID = 3022,   // 0x00000bce 
        SQLPEMT = 3023,   // 0x00000bcf 
        SQLPCLN = 3024,   // 0x00000bd0 
        SQLPLSS = 3025,   // 0x00000bd1 
        SQLPEXP = 3026,   // 0x00000bd2 
        SQLPCXP = 3027,   // 0x00000bd3 
        SQLPOCL = 3028,   // 0x00000bd4 
        SQLPTST = 3029,   // 0x00000bd5 
        SQLP2PP = 3030,   // 0x00000bd6 
        SQLPCLI = 3031,   // 0x00000bd7 
        SQLPFNM = 3032,   // 0x00000bd8 
        SQLPOVR = 3033,   // 0x00000bd9 
        SQLPTFN = 3034,   // 0x00000bda 
        SQLPTRC = 3035,   // 0x00000bdb 
        SQLPTRF = 3036,   // 0x00000bdc 
        SQLPCTF = 3037,   // 0x00000bdd 
        SQLPMID = 3038,   // 0x00000bde 
        SQLPAID = 3039,   // 0x00000bdf 
        SQLPNID = 3040,   // 0x00000be0 
        SQLPUID = 3041,   // 0x00000be1 
        SQLPCIS = 3042,   // 0x00000be2 
        SQLPIMB = 3043,   // 0x00000be3 
        SQLPOMB = 3044,   // 0x00000be4 
        SQLPWFC = 3045,   // 0x00000be5 
        SQLPRFE = 3046,   // 0x00000be6 
        SQLPCUN = 3047,   // 0x00000be7 
        SQLPOFF = 3048,   // 0x00000be8 
        SQLPUSC = 3049,   // 0x00000be9 
        SQLPPDG = 3050,   // 0x00000bea 
        SQLPCCHS = 3051,   // 0x00000beb 
        SQLPSCHS = 3052,   // 0x00000bec 
        SQLPCCOL = 3053,   // 0x00000bed 
        SQLPSCOL = 3054,   // 0x00000bee 
        SQLPDCOL = 3055,   // 0x00000bef 
        SQLPALT = 3056,   // 0x00000bf0 
        SQLPAIV = 3057,   // 0x00000bf1 
        SQLPRCM = 3058,   // 0x00000bf2 
        /// <summary>
        /// 3059 is not assigned.
        /// </summary>
        SQLPAPK = 3060,   // 0x00000bf4 
        SQLPCMT = 3061,   // autocommit
        SQLPLKLV = 3062,  // lock level
        SQLPLKWT = 3063,  // lock wait timeout
        SQLPQYT = 3064,   // query timeout
        SQLPNFY = 3065,   // client name
        SQLPATH = 3066,   // default schema
        /// <summary>
        /// Jumps from 3060 to 3700; values are explicit, not sequential.
        /// </summary>
        SQLPCCB = 3700,   // 0x00000e74 
        SQLPTTV = 3701,   // 0x00000e75 
        SQLPFAT = 4000,   // 0x00000fa0 
        SQLPBRS = 4001,   // 0x00000fa1 
        SQLPMUL = 4002,   // 0x00000fa2 
        SQLPDMO = 4003,   // 0x00000fa3 
        SQLPLOC = 4004,   // 0x00000fa4 
        SQLPFPT = 4005,   // 0x00000fa5 
        SQLPLAT = 4006,   // 0x00000fa6 
        SQLPCAP = 4007,   // 0x00000fa7 
        SQLPSCL = 4008,   // 0x00000fa8 
        SQLPRUN = 4009,   // 0x00000fa9 
        /// <summary>
        /// Sole entry in the 5000 block.
        /// </summary>
        SQLPPTH = 5004,   // 0x00001394 
        /// <summary>
        /// The client's command settings, kept by the command and sent on to the server.
        /// </summary>
        SQLBASE_PARM_PRESERVECONTEXT = 6001,
        SQLBASE_PARM_AUTOCOMMIT = 6002,
        SQLBASE_PARM_KEYINFO = 6003,
        SQLBASE_PARM_LOADCLIENTFILE = 6004,
        SQLBASE_PARM_LOADFILEPATH = 6005,
        SQLBASE_PARM_LOADDIR = 6006,
        SQLBASE_PARM_APPEND = 6007
    }
}
