/*
 * Defines fixed-layout records for server information replies and the filter block sent with the
 * request. Each readable record's readThis pulls its fields from the stream strictly in
 * declaration order, using fixed-length byte arrays for names and text. The field order and array
 * sizes must therefore match the reply byte for byte. fgidefx is the one writable record, and
 * MessageGetServerInformationIn builds it from a FilterInformation, together with flags saying
 * which filter values were given.
 */
using System;
using System.Text;
using System.Diagnostics;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Reads two ushorts, four bytes in all.
    /// </summary>
    class hdrdefx : SQLBaseMessageReadable
    {
        public ushort hdrlen;
        public ushort hdrrsv;

        public void readThis(SQLBaseMessageInputStream mis)
        {
            hdrlen = mis.readUnsignedShort();
            hdrrsv = mis.readUnsignedShort();
        }
    }

    /// <summary>
    /// Reads four consecutive ushorts, eight bytes in all.
    /// </summary>
    class mshdefx : SQLBaseMessageReadable
    {
        public ushort mshflg;
        public ushort mshten;
        public ushort mshnen;
        public ushort mshlen;

        public void readThis(SQLBaseMessageInputStream mis)
        {
            mshflg = mis.readUnsignedShort();
            mshten = mis.readUnsignedShort();
            mshnen = mis.readUnsignedShort();
            mshlen = mis.readUnsignedShort();
        }
    }

    /// <summary>
    /// Serialised as 1 + 13 + 19 + 17 = 50 bytes. The constructor's arrays start zero-filled, so
    /// unset names go out as zeros.
    /// </summary>
    class fgidefx : SQLBaseMessageWritable
    {
        public byte fgipnm;
        public byte[] fgicln;
        public byte[] fgiunb;
        public byte[] fgidbn;

        public fgidefx()
        {
            fgicln = new byte[13];
            fgiunb = new byte[19];
            fgidbn = new byte[17];
        }

        /// <summary>
        /// Each array is copied into a fresh buffer of its fixed size. A longer replacement array
        /// is therefore cut off and a shorter one is zero-padded, which keeps the block at exactly
        /// 50 bytes.
        /// </summary>
        public void writeThis(SQLBaseMessageOutputStream mos)
        {
            mos.writeByte(fgipnm);

            byte[] clientName = new byte[13];
            Array.Copy(fgicln, clientName, Math.Min(fgicln.Length, clientName.Length));
            mos.writeBytes(clientName);

            byte[] userName = new byte[19];
            Array.Copy(fgiunb, userName, Math.Min(fgiunb.Length, userName.Length));
            mos.writeBytes(userName);

            byte[] databaseName = new byte[17];
            Array.Copy(fgidbn, databaseName, Math.Min(fgidbn.Length, databaseName.Length));
            mos.writeBytes(databaseName);
        }
    }

    /// <summary>
    /// Consumes 60 bytes: a uint, six ushorts, two single bytes, arrays of 3, 19 and 17 bytes, one
    /// byte and 2 reserved bytes.
    /// </summary>
    class curdefx : SQLBaseMessageReadable
    {
        public uint currow;
        public ushort curibl;
        public ushort curobl;
        public ushort curspr;
        public ushort curspw;
        public ushort cursvr;
        public ushort cursvw;
        public byte curtyp;
        public byte curpnm;
        public byte[] curiso;
        public byte[] curunb;
        public byte[] curdbn;
        public byte curpnh;
        public byte[] currsv;

        /// <summary>
        /// The arrays are allocated on each call, so a second readThis replaces the stored arrays
        /// instead of overwriting their contents.
        /// </summary>
        public void readThis(SQLBaseMessageInputStream mis)
        {
            currow = mis.readUnsignedInt();
            curibl = mis.readUnsignedShort();
            curobl = mis.readUnsignedShort();
            curspr = mis.readUnsignedShort();
            curspw = mis.readUnsignedShort();
            cursvr = mis.readUnsignedShort();
            cursvw = mis.readUnsignedShort();
            curtyp = mis.readByte();
            curpnm = mis.readByte();

            byte[] isolation = new byte[3];
            mis.readBytes(isolation, isolation.Length, 0);
            curiso = isolation;

            byte[] userName = new byte[19];
            mis.readBytes(userName, userName.Length, 0);
            curunb = userName;

            byte[] databaseName = new byte[17];
            mis.readBytes(databaseName, databaseName.Length, 0);
            curdbn = databaseName;

            curpnh = mis.readByte();

            byte[] reserved = new byte[2];
            mis.readBytes(reserved, reserved.Length, 0);
            currsv = reserved;
        }
    }

    /// <summary>
    /// Consumes 52 bytes: four uints, a ushort, a 13-byte array, a byte, an 18-byte array and two
    /// single bytes.
    /// </summary>
    class curdefxi : SQLBaseMessageReadable
    {
        public uint curcst;
        public uint curctp;
        public uint curcte;
        public uint curctf;
        public ushort curcur;
        public byte[] curcln;
        public byte cursta;
        public byte[] curcts;
        public byte curflg;
        public byte currsv;

        public void readThis(SQLBaseMessageInputStream mis)
        {
            curcst = mis.readUnsignedInt();
            curctp = mis.readUnsignedInt();
            curcte = mis.readUnsignedInt();
            curctf = mis.readUnsignedInt();
            curcur = mis.readUnsignedShort();

            byte[] clientName = new byte[13];
            mis.readBytes(clientName, clientName.Length, 0);
            curcln = clientName;

            cursta = mis.readByte();

            // This buffer is 18 bytes, while the comparable buffers in prcdefxi and cfgdefxi are
            // 20 and 26 bytes, so each size belongs to its own record and none is shared.
            byte[] timestamp = new byte[18];
            mis.readBytes(timestamp, timestamp.Length, 0);
            curcts = timestamp;

            curflg = mis.readByte();
            currsv = mis.readByte();
        }
    }

    /// <summary>
    /// Consumes 64 bytes: eleven uints, three single bytes and a 17-byte array.
    /// </summary>
    class dbsdefx : SQLBaseMessageReadable
    {
        public uint dbsbfs;
        public uint dbsbwp;
        public uint dbsdfs;
        public uint dbsfrp;
        public uint dbsfup;
        public uint dbslpa;
        public uint dbslpm;
        public uint dbslpt;
        public uint dbslpw;
        public uint dbsltp;
        public uint dbsltw;
        public byte dbsuse;
        public byte dbsnat;
        public byte dbsntr;
        public byte[] dbsfnm;

        public void readThis(SQLBaseMessageInputStream mis)
        {
            dbsbfs = mis.readUnsignedInt();
            dbsbwp = mis.readUnsignedInt();
            dbsdfs = mis.readUnsignedInt();
            dbsfrp = mis.readUnsignedInt();
            dbsfup = mis.readUnsignedInt();
            dbslpa = mis.readUnsignedInt();
            dbslpm = mis.readUnsignedInt();
            dbslpt = mis.readUnsignedInt();
            dbslpw = mis.readUnsignedInt();
            dbsltp = mis.readUnsignedInt();
            dbsltw = mis.readUnsignedInt();
            dbsuse = mis.readByte();
            dbsnat = mis.readByte();
            dbsntr = mis.readByte();

            byte[] fileName = new byte[17];
            mis.readBytes(fileName, fileName.Length, 0);
            dbsfnm = fileName;
        }
    }

    /// <summary>
    /// Consumes 128 bytes: seven 9-byte arrays, two single bytes and 63 reserved bytes.
    /// </summary>
    class dbsdefxi : SQLBaseMessageReadable
    {
        public byte[][] dbspnm;
        public byte dbsshd;
        public byte dbslck;
        public byte[] dbsrsv;

        private const int PROTOCOL_LENGTH = 9;
        private const int PROTOCOLS = 7;

        public void readThis(SQLBaseMessageInputStream mis)
        {
            // All seven buffers are allocated before any is filled and then read in index order,
            // so dbspnm[0] holds the first 9 bytes and dbspnm[6] the last.
            byte[][] protocols = new byte[PROTOCOLS][];
            for (int i = 0; i < protocols.Length; i++)
            {
                protocols[i] = new byte[PROTOCOL_LENGTH];
            }
            for (int i = 0; i < protocols.Length; i++)
            {
                mis.readBytes(protocols[i], PROTOCOL_LENGTH, 0);
            }
            dbspnm = protocols;

            dbsshd = mis.readByte();
            dbslck = mis.readByte();

            byte[] reserved = new byte[63];
            mis.readBytes(reserved, 63, 0);
            dbsrsv = reserved;
        }
    }

    /// <summary>
    /// Consumes 24 bytes: two uints, three ushorts, a 9-byte array and one byte.
    /// </summary>
    class cfgdefx : SQLBaseMessageReadable
    {
        public uint cfgwsa;
        public uint cfgwsl;
        public ushort cfgnlk;
        public ushort cfgnpg;
        public ushort cfgcnc;
        public byte[] cfgsvn;
        public byte cfgrsv;

        public void readThis(SQLBaseMessageInputStream mis)
        {
            cfgwsa = mis.readUnsignedInt();
            cfgwsl = mis.readUnsignedInt();
            cfgnlk = mis.readUnsignedShort();
            cfgnpg = mis.readUnsignedShort();
            cfgcnc = mis.readUnsignedShort();

            byte[] serverName = new byte[9];
            mis.readBytes(serverName, serverName.Length, 0);
            cfgsvn = serverName;

            cfgrsv = mis.readByte();
        }
    }

    /// <summary>
    /// Consumes 360 bytes: the 60-entry uint array (240 bytes), twelve more uints, arrays of 26, 21
    /// and 20 bytes, one byte and a final uint.
    /// </summary>
    class cfgdefxi : SQLBaseMessageReadable
    {
        public uint[] cfgcmt;
        public uint cfgcon;
        public uint cfgdis;
        public uint cfgtps;
        public uint cfgelp;
        public uint cfgslp;
        public uint cfgulp;
        public uint cfgdlk;
        public uint cfgsrt;
        public uint cfghjn;
        public uint cfgctp;
        public uint cfgcte;
        public uint cfgctf;
        public byte[] cfgsbt;
        public byte[] cfgpfs;
        public byte[] cfgver;
        public byte cfgonl;
        public uint cfgszp;

        public void readThis(SQLBaseMessageInputStream mis)
        {
            // The 60 counters come first on the wire and fill cfgcmt in index order before any
            // named field is read.
            uint[] counters = new uint[60];
            for (int i = 0; i < counters.Length; i++)
            {
                counters[i] = mis.readUnsignedInt();
            }
            cfgcmt = counters;

            cfgcon = mis.readUnsignedInt();
            cfgdis = mis.readUnsignedInt();
            cfgtps = mis.readUnsignedInt();
            cfgelp = mis.readUnsignedInt();
            cfgslp = mis.readUnsignedInt();
            cfgulp = mis.readUnsignedInt();
            cfgdlk = mis.readUnsignedInt();
            cfgsrt = mis.readUnsignedInt();
            cfghjn = mis.readUnsignedInt();
            cfgctp = mis.readUnsignedInt();
            cfgcte = mis.readUnsignedInt();
            cfgctf = mis.readUnsignedInt();

            byte[] startTime = new byte[26];
            mis.readBytes(startTime, startTime.Length, 0);
            cfgsbt = startTime;

            byte[] platform = new byte[21];
            mis.readBytes(platform, platform.Length, 0);
            cfgpfs = platform;

            byte[] version = new byte[20];
            mis.readBytes(version, version.Length, 0);
            cfgver = version;

            cfgonl = mis.readByte();
            cfgszp = mis.readUnsignedInt();
        }
    }

    /// <summary>
    /// Reads five uints, 20 bytes in all.
    /// </summary>
    class sttdefx : SQLBaseMessageReadable
    {
        public uint sttspr;
        public uint sttspw;
        public uint sttsvr;
        public uint sttsvw;
        public uint sttnps;

        public void readThis(SQLBaseMessageInputStream mis)
        {
            sttspr = mis.readUnsignedInt();
            sttspw = mis.readUnsignedInt();
            sttsvr = mis.readUnsignedInt();
            sttsvw = mis.readUnsignedInt();
            sttnps = mis.readUnsignedInt();
        }
    }

    /// <summary>
    /// Consumes 12 bytes: five ushorts, then two single bytes.
    /// </summary>
    class prcdefx : SQLBaseMessageReadable
    {
        public ushort prccol;
        public ushort prcibl;
        public ushort prcinl;
        public ushort prcobl;
        public ushort prcoul;
        public byte prcpnm;
        public byte prcact;

        public void readThis(SQLBaseMessageInputStream mis)
        {
            prccol = mis.readUnsignedShort();
            prcibl = mis.readUnsignedShort();
            prcinl = mis.readUnsignedShort();
            prcobl = mis.readUnsignedShort();
            prcoul = mis.readUnsignedShort();
            prcpnm = mis.readByte();
            prcact = mis.readByte();
        }
    }

    /// <summary>
    /// Consumes 148 bytes: fourteen uints, arrays of 26 and 13 bytes, a byte, a 20-byte array, a
    /// byte, a uint, a ushort and 25 reserved bytes.
    /// </summary>
    class prcdefxi : SQLBaseMessageReadable
    {
        public uint prcsel;
        public uint prcins;
        public uint prcupd;
        public uint prcdel;
        public uint prctps;
        public uint prcdlk;
        public uint prcelp;
        public uint prcslp;
        public uint prculp;
        public uint prcast;
        public uint prcptp;
        public uint prcpte;
        public uint prcptf;
        public uint prcmtt;
        public byte[] prcpss;
        public byte[] prccln;
        public byte prcsta;
        public byte[] prcpts;
        public byte prciso;
        public uint prctmo;
        /// <summary>
        /// This prcpnm is a ushort, while the prcdefx field of the same name is a single byte, so
        /// the two fields cannot be read with the same width.
        /// </summary>
        public ushort prcpnm;
        public byte[] prcrsv;

        public void readThis(SQLBaseMessageInputStream mis)
        {
            prcsel = mis.readUnsignedInt();
            prcins = mis.readUnsignedInt();
            prcupd = mis.readUnsignedInt();
            prcdel = mis.readUnsignedInt();
            prctps = mis.readUnsignedInt();
            prcdlk = mis.readUnsignedInt();
            prcelp = mis.readUnsignedInt();
            prcslp = mis.readUnsignedInt();
            prculp = mis.readUnsignedInt();
            prcast = mis.readUnsignedInt();
            prcptp = mis.readUnsignedInt();
            prcpte = mis.readUnsignedInt();
            prcptf = mis.readUnsignedInt();
            prcmtt = mis.readUnsignedInt();

            byte[] startTime = new byte[26];
            mis.readBytes(startTime, startTime.Length, 0);
            prcpss = startTime;

            byte[] clientName = new byte[13];
            mis.readBytes(clientName, clientName.Length, 0);
            prccln = clientName;

            prcsta = mis.readByte();

            byte[] timestamp = new byte[20];
            mis.readBytes(timestamp, timestamp.Length, 0);
            prcpts = timestamp;

            prciso = mis.readByte();
            prctmo = mis.readUnsignedInt();
            prcpnm = mis.readUnsignedShort();

            byte[] reserved = new byte[25];
            mis.readBytes(reserved, reserved.Length, 0);
            prcrsv = reserved;
        }
    }

    /// <summary>
    /// Consumes 28 bytes: a 17-byte array, a byte, two ushorts, a uint and two single bytes.
    /// </summary>
    class lckdefx : SQLBaseMessageReadable
    {
        public byte[] lckdbs;
        public byte lckpnm;
        public ushort lcklpg;
        public ushort lckhpg;
        public uint lckgrp;
        public byte lckmod;
        public byte lckuse;

        public void readThis(SQLBaseMessageInputStream mis)
        {
            // Unlike the other records, the fixed-size name comes first here, ahead of every
            // numeric field.
            byte[] databaseName = new byte[17];
            mis.readBytes(databaseName, databaseName.Length, 0);
            lckdbs = databaseName;

            lckpnm = mis.readByte();
            lcklpg = mis.readUnsignedShort();
            lckhpg = mis.readUnsignedShort();
            lckgrp = mis.readUnsignedInt();
            lckmod = mis.readByte();
            lckuse = mis.readByte();
        }
    }

    /// <summary>
    /// Consumes 68 bytes: five single bytes, fifteen uints and 3 reserved bytes.
    /// </summary>
    class ostdefx : SQLBaseMessageReadable
    {
        public byte ostsar;
        public byte ostaws;
        public byte ostcpu;
        public byte ostacp;
        public byte ostpac;
        public uint ostmpa;
        public uint ostmvt;
        public uint ostmst;
        public uint ostmlt;
        public uint ostdpr;
        public uint ostdpw;
        public uint ostbpr;
        public uint ostbpw;
        public uint ostdvr;
        public uint ostdvw;
        public uint ostbvr;
        public uint ostbvw;
        public uint ostnpt;
        public uint ostnpr;
        public uint ostprt;
        public byte[] ostrsv;

        public void readThis(SQLBaseMessageInputStream mis)
        {
            ostsar = mis.readByte();
            ostaws = mis.readByte();
            ostcpu = mis.readByte();
            ostacp = mis.readByte();
            ostpac = mis.readByte();
            ostmpa = mis.readUnsignedInt();
            ostmvt = mis.readUnsignedInt();
            ostmst = mis.readUnsignedInt();
            ostmlt = mis.readUnsignedInt();
            ostdpr = mis.readUnsignedInt();
            ostdpw = mis.readUnsignedInt();
            ostbpr = mis.readUnsignedInt();
            ostbpw = mis.readUnsignedInt();
            ostdvr = mis.readUnsignedInt();
            ostdvw = mis.readUnsignedInt();
            ostbvr = mis.readUnsignedInt();
            ostbvw = mis.readUnsignedInt();
            ostnpt = mis.readUnsignedInt();
            ostnpr = mis.readUnsignedInt();
            ostprt = mis.readUnsignedInt();

            byte[] reserved = new byte[3];
            mis.readBytes(reserved, reserved.Length, 0);
            ostrsv = reserved;
        }
    }

    /// <summary>
    /// Flags and Version are only stored here. Filter is turned into the wire block and the flag
    /// set by the two methods below.
    /// </summary>
    class MessageGetServerInformationIn :  MessageInput
    {
        //  Information Filter Block
        //     Process Number  1   SqlbByte_t     FGIPNM  Process number
        //     Client Name     13  SqlbName_t     FGICLN  Interface client name
        //     User Name    19  SqlbIName_t     FGIUNB  User name
        //     Database Name   17  SqlbDName_t     FGIDBN  Database name

        public Vallara.SQLBase.Data.Enums.ServerInformation Flags;
        public Vallara.SQLBase.Data.Structures.FilterInformation Filter;
        public VersionHelper Version;

        /// <summary>
        /// Example: ProcessNumber 4 and a 16-character ClientName give fgipnm 4 and the first 13
        /// characters encoded into fgicln, with fgiunb and fgidbn left all zero.
        /// </summary>
        public fgidefx GetConvertedFilter()
        {
            fgidefx ftmp = new fgidefx();
            // Without a process number fgipnm stays 0, so an absent number and process number 0
            // produce the same byte; only GetFilterFlags tells them apart.
            if (Filter.ProcessNumber.HasValue)
            {
                ftmp.fgipnm = Filter.ProcessNumber.Value;
            }
            if (Filter.ClientName != null)
            {
                // The character count is capped at the buffer length, and the bytes are written
                // from index 0 of the zeroed array, leaving any remainder as zero padding.
                DataConverter.Encoding.Default.GetBytes(Filter.ClientName, 0, Math.Min(ftmp.fgicln.Length, Filter.ClientName.Length), ftmp.fgicln, 0);
            }
            if (Filter.DatabaseName != null)
            {
                // The order of these checks does not matter on the wire, because writeThis always
                // emits the client, user and database buffers in that order.
                DataConverter.Encoding.Default.GetBytes(Filter.DatabaseName, 0, Math.Min(ftmp.fgidbn.Length, Filter.DatabaseName.Length), ftmp.fgidbn, 0);
            }
            if (Filter.UserName != null)
            {
                DataConverter.Encoding.Default.GetBytes(Filter.UserName, 0, Math.Min(ftmp.fgiunb.Length, Filter.UserName.Length), ftmp.fgiunb, 0);
            }
            return ftmp;
        }

        /// <summary>
        /// Sets one flag for each filter value present, starting from None. A filter with a process
        /// number and a user name yields ProcessNumber | UserName, and an empty filter yields None.
        /// </summary>
        public Vallara.SQLBase.Data.Enums.InformationFilter GetFilterFlags()
        {
            Vallara.SQLBase.Data.Enums.InformationFilter filter = Vallara.SQLBase.Data.Enums.InformationFilter.None;

            // These checks use the same HasValue and null tests as GetConvertedFilter, so the
            // flags match exactly the fields that it filled.
            if (Filter.ProcessNumber.HasValue)
            {
                filter = filter | Vallara.SQLBase.Data.Enums.InformationFilter.ProcessNumber;
            }
            if (Filter.ClientName != null)
            {
                filter = filter | Vallara.SQLBase.Data.Enums.InformationFilter.ClientName;
            }
            if (Filter.DatabaseName != null)
            {
                filter = filter | Vallara.SQLBase.Data.Enums.InformationFilter.DatabaseName;
            }
            if (Filter.UserName != null)
            {
                filter = filter | Vallara.SQLBase.Data.Enums.InformationFilter.UserName;
            }
            return filter;
        }
    }
}
