/*
 * Decodes the server's static system attributes from a message stream into fixed-size byte buffers
 * and scalar fields. The constructor chooses a layout by protocol version. Versions 7.0 through
 * 10.0 read a 128-byte database name and no server-name field; any other version reads a 64-byte
 * database name followed by a 64-byte server name. Both layouts consume the same 412 bytes. The
 * string properties convert each zero-terminated buffer to text, one byte per character.
 */
using Text = System.Text;
using static Vallara.SQLBase.Data.MessageLayer.SupportClass;
namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// This class computes the static system attributes when connecting to the SQLBase CS.
    /// </summary>
    internal class SQLBaseStaticSystemAttributes
    {
        #region Members
        /// <summary>
        /// Size of the database, directory and log-directory name buffers; the older layout also
        /// uses it for the two directory buffers.
        /// </summary>
        internal const int SQLMFNL = 128;

        internal int ssahep;
        internal short ssancp;
        internal short ssabrn;
        internal byte[] ssadbn;
        internal byte[] ssasvn;
        internal byte[] ssaddr;
        internal byte[] ssaldr;
        internal byte[] ssaafv;
        internal byte ssacrc;
        internal byte ssacst;
        internal short ssaflg;
        internal short ssagcm;
        internal short ssagcd;
        internal byte ssapth;
        internal byte[] ssafil;
        #endregion Members

        #region DerivedMembers
        public virtual int HeapSize
        {
            get { return ssahep; }
        }

        public virtual short NumberOfCachePages
        {
            get { return ssancp; }
        }

        public virtual short Brand
        {
            get { return ssabrn; }
        }

        /// <summary>
        /// Name of the SQLBase CS.
        /// </summary>
        public virtual string DBFileName
        {
            get
            {
                Text.StringBuilder db = new Text.StringBuilder();
                int i = 0;
                // Maps each byte straight to the char of the same value and stops at the first
                // zero. The buffer must contain a zero byte, or indexing runs past its end and
                // throws.
                while (ssadbn[i] != 0)
                {
                    db.Append((char)ssadbn[i++]);
                }
                return db.ToString();
            }
        }

        /// <summary>
        /// Name of the machine where the SQLBase server is running.
        /// </summary>
        public virtual string ServerName
        {
            get
            {
                Text.StringBuilder sv = new Text.StringBuilder();
                int i = 0;
                // In the 7.0–10.0 layout the constructor allocates ssasvn but reads nothing into
                // it, so it stays all zeros and this returns an empty string.
                while (ssasvn[i] != 0)
                {
                    sv.Append((char)ssasvn[i++]);
                }
                return sv.ToString();
            }
        }

        public virtual string DBDirectory
        {
            get {
                Text.StringBuilder db = new Text.StringBuilder();
                int i = 0;
                while (ssaddr[i] != 0)
                {
                    db.Append((char)ssaddr[i++]);
                }
                return db.ToString();
            }
        }

        public virtual string DBLogDirectory
        {
            get
            {
                Text.StringBuilder ldb = new Text.StringBuilder();
                int i = 0;
                while (ssaldr[i] != 0)
                {
                    ldb.Append((char)ssaldr[i++]);
                }
                return ldb.ToString();
            }
        }

        public virtual byte[] AttributeFlagVector
        {
            get { return ssaafv; }
        }

        public virtual byte NetworkCheckSum
        {
            get { return ssacrc; }
        }

        public virtual byte CheckSumType
        {
            get { return ssacst; }
        }

        public virtual short Flag
        {
            get { return ssaflg; }
        }

        public virtual short GroupCommitCount
        {
            get { return ssagcm; }
        }

        public virtual short GroupCommitDelayTicks
        {
            get { return ssagcd; }
        }

        public virtual byte PathNameSeparator
        {
            get { return ssapth; }
        }
        #endregion DerivedMembers

        public SQLBaseStaticSystemAttributes(SQLBaseMessageInputStream mis, int cdmVersionNumber, int endian)
        {
            switch (cdmVersionNumber)
            {
                // These versions share a layout whose three name buffers are each 128 bytes long.
                case (int)SQLBaseProtocolOrder.SQLPROTOCOL_VERSION_70:
                case (int)SQLBaseProtocolOrder.SQLPROTOCOL_VERSION_80:
                case (int)SQLBaseProtocolOrder.SQLPROTOCOL_VERSION_81:
                case (int)SQLBaseProtocolOrder.SQLPROTOCOL_VERSION_90:
                case (int)SQLBaseProtocolOrder.SQLPROTOCOL_VERSION_91:
                case (int)SQLBaseProtocolOrder.SQLPROTOCOL_VERSION_100:
                    {
                        // Buffer sizes decide how far readBytes advances: 8 bytes of scalars, 3 ×
                        // 128 name bytes, 10 flag bytes, then 10 bytes of trailing scalars and
                        // filler, 412 in total.
                        ssadbn = new byte[SQLMFNL];
                        ssasvn = new byte[64];
                        ssaddr = new byte[SQLMFNL];
                        ssaldr = new byte[SQLMFNL];
                        ssaafv = new byte[10];
                        ssafil = new byte[1];
                        /* the dynamic data members */
                        ssahep = mis.readInt();
                        ssancp = mis.readShort();
                        ssabrn = mis.readShort();
                        mis.readBytes(ssadbn, ssadbn.Length, 0);
                        mis.readBytes(ssaddr, ssaddr.Length, 0);/* for REMOTE querys */
                        mis.readBytes(ssaldr, ssaldr.Length, 0);/* for REMOTE querys */
                        mis.readBytes(ssaafv, ssaafv.Length, 0);
                        ssacrc = mis.readByte();
                        ssacst = mis.readByte();
                        ssaflg = mis.readShort();
                        ssagcm = mis.readShort();
                        ssagcd = mis.readShort();
                        ssapth = mis.readByte();
                        ssafil[0] = mis.readByte();/* these are static - Turbo PASCAL aligns */
                        break;
                    }
                // Older layout: a 64-byte database name followed by a 64-byte server name, with
                // the remaining fields the same as above, which again totals 412 bytes.
                default:
                    {
                        ssadbn = new byte[64];
                        ssasvn = new byte[64];
                        ssaddr = new byte[SQLMFNL];
                        ssaldr = new byte[SQLMFNL];
                        ssaafv = new byte[10];
                        ssafil = new byte[1];
                        /* the dynamic data members */
                        ssahep = mis.readInt();
                        ssancp = mis.readShort();
                        ssabrn = mis.readShort();
                        mis.readBytes(ssadbn, ssadbn.Length, 0);
                        // The length comes from ssadbn, which is 64 bytes here, the same as
                        // ssasvn, so exactly 64 bytes are read.
                        mis.readBytes(ssasvn, ssadbn.Length, 0);
                        mis.readBytes(ssaddr, ssaddr.Length, 0);/* for REMOTE querys */
                        mis.readBytes(ssaldr, ssaldr.Length, 0);/* for REMOTE querys */
                        mis.readBytes(ssaafv, ssaafv.Length, 0);
                        ssacrc = mis.readByte();
                        ssacst = mis.readByte();
                        ssaflg = mis.readShort();
                        ssagcm = mis.readShort();
                        ssagcd = mis.readShort();
                        ssapth = mis.readByte();
                        ssafil[0] = mis.readByte();/* these are static - Turbo PASCAL aligns */
                        break;
                    }
            }
        }
    }
}
