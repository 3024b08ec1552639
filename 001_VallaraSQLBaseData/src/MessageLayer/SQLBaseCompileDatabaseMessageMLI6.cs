using System;
using System.Text;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// SQLBase Message Layer compile respone object for CDM Version 6
    /// A description of the message class stored here can be found within the SQLBase Network Design
    /// document.
    /// </summary>
    internal class SQLBaseCompileDatabaseMessageMLI6 : MessageCompileBase
    {
        /// <summary>
        /// The cursor name area in this layout is 36 bytes.
        /// </summary>
        internal const int SQLMBNL = 36;

        internal byte cdacty;    // UByte Command Type
        internal byte cdanbv;    // UByte Number of Bind Variables
        internal byte cdansi;    // UByte # of Select Items
        internal byte[] cdacun;  // Character Array Cursor Name
        internal byte cdacul;    // UByte # of chars in cursor name
        internal byte cdaflg;    // UByte Flags
        internal byte cdarsi;    // UByte # of Compile Select Info
        internal byte cdanii3;   // UByte # of Into Variables 
        internal byte cdannv3;   // UByte Number of Named Bind Variables
        internal Int16 cdasiz3;  // signed int Size of this structure
        internal byte[] cdafil;  // UByte filler

        public override Int16 NumberOfSelectItem
        {
            get
            {
                return (short)((short)this.cdansi & (short)0x00FF);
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
                return (Int16)((Int16)this.cdanbv & 0x00FF);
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
                return (short)((short)this.cdarsi & (short)0x00FF);
            }
            protected set
            {
                this.cdarsi = (byte)value;
            }
        }
        public override Int16 NumberOfIntoVariable
        {
            get
            {
                return (short)((short)this.cdanii3 & (short)0x00FF);
            }
        }
        public override Int16 NumberOfNamedBindVariable
        {
            get
            {
                return (Int16)((Int16)this.cdannv3 & 0x00FF);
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
        /// Constructor for SQLBaseMessageCompileMLI6
        /// </summary>
        public SQLBaseCompileDatabaseMessageMLI6() : base()
        {
            this.cdacun = new byte[SQLBaseCompileDatabaseMessageMLI6.SQLMBNL];
            // The filler is 6 bytes here, against 8 in MLI4. The rest of the layout is the same
            // apart from the name size.
            cdafil = new byte[6];
        }

        #region SQLBaseMessageReadable Members

        public override void readThis(SQLBaseMessageInputStream mis)
        {
            cdacty = mis.readByte();
            cdanbv = mis.readByte();
            cdansi = mis.readByte();
            mis.readBytes(cdacun, cdacun.Length, 0);
            cdacul = mis.readByte();
            cdaflg = mis.readByte();
            cdarsi = mis.readByte();
            cdanii3 = mis.readByte();
            cdannv3 = mis.readByte();
            // The size field is read signed, so a value above 32767 reads as negative.
            cdasiz3 = mis.readShort();
            mis.readBytes(cdafil, cdafil.Length, 0);
            // These 24 bytes are read and discarded so that the select info records start at the
            // right position.
            mis.readUnsignedInt();
            mis.readUnsignedInt();
            mis.readUnsignedInt();
            mis.readUnsignedInt();
            mis.readUnsignedShort();
            mis.readUnsignedShort();
            mis.readUnsignedShort();
            mis.readUnsignedShort();
            // This must come after cdacty is read, because the base checks the command type.
            base.readThis(mis);
        }

        #endregion
    }
}
