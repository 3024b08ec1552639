using System;

using System.Text;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// SQLBase Message Layer compile response object for CDM Version 8
    /// A description of the message class stored here can be found within the SQLBase Network Design
    /// document.
    /// </summary>
    internal class SQLBaseCompileDatabaseMessageMLI8 : MessageCompileBase
    {
        internal const int SQLMBNL = 144;

        internal byte cdacty;    // UByte Command Type
        /// <summary>
        /// The counts become 16-bit in this layout, so they run up to 32767 before turning
        /// negative.
        /// </summary>
        internal Int16 cdanbv;    // short Number of Bind Variables
        internal Int16 cdansi;    // short # of Select Items
        internal byte[] cdacun;  // Character Array Cursor Name
        internal byte cdacul;    // UByte # of chars in cursor name
        internal byte cdaflg;    // UByte Flags
        internal Int16 cdarsi;    // short # of Compile Select Info
        internal Int16 cdanii3;   // short # of Into Variables 
        internal Int16 cdannv3;   // short Number of Named Bind Variables
        internal Int16 cdasiz3;  // short Size of this structure
        internal byte[] cdafil;  // UByte filler

        public override Int16 NumberOfSelectItem
        {
            get
            {
                // The mask keeps the signed short unchanged. A count above 32767 is negative, and
                // the descriptor loops then run zero times.
                return (short)((short)this.cdansi & 0xFFFF);
            }
        }
        public override byte ResultCommandType
        {
            get
            {
                return (byte)((byte)this.cdacty & (byte)0x00FF);
            }
        }
        /// <summary>
        /// Get/Set number  of bind variables
        /// </summary>
        public override Int16 NumberOfBindVariable
        {
            get
            {
                return (Int16)((Int16)this.cdanbv & 0xFFFF);
            }
        }

        public override StringBuilder CursorName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Length = 0;

                for (int i = 0; i < cdacul; i++)
                {
                    sb.Append((char)cdacun[i]);
                }

                return sb;
            }
        }

        public override byte Flags
        {
            get
            {
                return this.cdaflg;
            }
        }
        public override Int16 NumberOfCompileSelectInfo
        {
            get
            {
                return (short)((short)this.cdarsi & 0xFFFF);
            }
            protected set
            {
                this.cdarsi = value;
            }
        }
        public override Int16 NumberOfIntoVariable
        {
            get
            {
                return (short)((short)this.cdanii3 & 0xFFFF);
            }
        }
        public override Int16 NumberOfNamedBindVariable
        {
            get
            {
                return (Int16)((Int16)this.cdannv3 & 0xFFFF);
            }
        }
        public override Int16 SizeOfThisStructure
        {
            get
            {
                return (short)((short)this.cdasiz3 & 0xFFFF);
            }
        }

        /// <summary>
        /// Constructor for SQLBaseMessageCompileMLI8
        /// </summary>
        public SQLBaseCompileDatabaseMessageMLI8() : base()
        {
            this.cdacun = new byte[SQLBaseCompileDatabaseMessageMLI8.SQLMBNL];
            // A one-byte filler is read after the size. Changing it would shift every later field.
            cdafil = new byte[1];
        }

        public override void readThis(SQLBaseMessageInputStream mis)
        {
            cdacty = mis.readByte();
            cdanbv = mis.readShort();
            // Each count is two bytes, read with the same byte order the stream uses for every
            // short.
            cdansi = mis.readShort();
            mis.readBytes(cdacun, cdacun.Length, 0);
            cdacul = mis.readByte();
            cdaflg = mis.readByte();
            cdarsi = mis.readShort();
            cdanii3 = mis.readShort();
            cdannv3 = mis.readShort();
            cdasiz3 = mis.readShort();
            mis.readBytes(cdafil, cdafil.Length, 0);
            // Trailing 32-bit and 16-bit values are skipped so the stream is positioned at the
            // first select info record.
            mis.readUnsignedInt();
            mis.readUnsignedInt();
            mis.readUnsignedInt();
            mis.readUnsignedInt();
            mis.readUnsignedShort();
            mis.readUnsignedShort();
            mis.readUnsignedShort();
            mis.readUnsignedShort();
            base.readThis(mis);
        }
    }
}
