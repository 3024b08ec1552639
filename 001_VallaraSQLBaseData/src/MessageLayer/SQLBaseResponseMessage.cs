/*
 * Reads one server response into public fields. readThis must run first: it consumes a fixed
 * header of an int, shorts and bytes in wire order, and when rsmlen is positive it then reads that
 * many trailing bytes into rsmbuffer. The getters expose the header fields, and
 * ResponseBufferTokens splits the trailing buffer into its zero-separated strings.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    using System;
    using Text = System.Text;
    /// <summary>This message is returned from the SQLBase CS.</summary>
    internal class SQLBaseResponseMessage : SQLBaseMessageReadable
    {
        #region Members
        /// <summary>
        /// Header size that GetBytesRemaining subtracts from byte_count, so a byte_count of 40
        /// leaves 16.
        /// </summary>
        private const short STRUCT_SIZE = 24;

        internal int rsmbak;
        internal short rsmerr;
        internal short rsmepo;
        internal short rsmsvr;
        internal short rsmsvw;
        internal short rsmspr;
        internal short rsmlen;
        internal short rsmsum;
        internal byte rsmflg;
        internal byte rsmab2;
        internal byte rsmab4;
        internal byte rsmxfl;
        internal byte[] rsmfil;

        internal short byte_count; 
        internal byte[] rsmbuffer;
        #endregion Members

        #region DerivedMembers
        public virtual int BackEndErrorCode
        {
            get { return rsmbak; }
        }

        public virtual short ErrorCode
        {
            get { return rsmerr; }
        }

        public virtual short UnsignedErrorPosition
        {
            get { return (short)(rsmepo & 0xFFFF); }
        }

        public virtual short UnsignedVirtualRead
        {
            get { return (short)(rsmsvr & 0xFFFF); }
        }

        public virtual short UnsignedVirtualWrite
        {
            get { return (short)(rsmsvw & 0xFFFF); }
        }


        public virtual short UnsignedPhysicalRead
        {
            get { return (short)(rsmspr & 0xFFFF); }
        }

        public virtual short UnsignedBackEndMessageLength
        {
            get { return (short)(rsmlen & 0xFFFF); }
        }

        public virtual short UnsignedCheckSum
        {
            get { return (short)(rsmsum & 0xFFFF); }
        }

        public virtual byte UnsignedFlag
        {
            get { return (byte)(rsmflg & 0xFF); }
        }

        public virtual byte UnsignedTransactionFlag
        {
            get { return (byte)(rsmxfl & 0xFF); }
        }

        public string[] ResponseBufferTokens
        {
            get
            {
                // When rsmlen is zero, readThis left rsmbuffer unset, so an empty array is
                // returned instead of decoding.
                if (rsmlen == 0) return new string[0];

                // Zero bytes separate tokens and empty entries are dropped, so the bytes A, 0, 0,
                // B, 0 yield the two tokens "A" and "B".
                return DataConverter.Encoding.Default.GetString(rsmbuffer).Split(       
                    new char[] { '\0' },
                    StringSplitOptions.RemoveEmptyEntries);
            }
        }
        #endregion DerivedMembers

        #region Operations
        public short GetByteCount()
        {
            return byte_count;
        }

        public short GetBytesRemaining()
        {
            return (short)(GetByteCount() - STRUCT_SIZE);
        }

        #endregion Operations
        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            // Each read advances the stream, so this order is the wire order. The fields after
            // byte_count add up to 4 + 7×2 + 4 + 2 = 24 bytes, matching STRUCT_SIZE.
            byte_count = mis.readShort();
            rsmbak = mis.readInt();
            rsmerr = mis.readShort();
            rsmepo = mis.readShort();
            rsmsvr = mis.readShort();
            rsmsvw = mis.readShort();
            rsmspr = mis.readShort();
            rsmlen = mis.readShort();
            rsmsum = mis.readShort();
            rsmflg = mis.readByte();
            rsmab2 = mis.readByte();
            rsmab4 = mis.readByte();
            rsmxfl = mis.readByte();
            rsmfil = new byte[2];
            rsmfil[0] = mis.readByte();
            rsmfil[1] = mis.readByte();

            // A zero or negative rsmlen means no further bytes are read for this message.
            if (this.rsmlen > 0)
            {
                this.rsmbuffer = new byte[(int)this.rsmlen];
                mis.readBytes(this.rsmbuffer, this.rsmlen, 0);
            }
            
        }
    }
}
