using System;
using System.Text;
using Vallara.SQLBase.Data;
using Vallara.SQLBase;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// SQLBase Message Layer compile response object for CDM Version 4
    /// A description of the message class stored here can be found within the SQLBase Network Design
    /// document.
    /// </summary>
    internal class SQLBaseCompileDatabaseMessageMLI4 : MessageCompileBase
    {
        /// <summary>
        /// The size of the fixed cursor name area. It is always read in full, whatever cdacul says.
        /// </summary>
        internal const int SQLMSBNL = 18;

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
                // The counts are single bytes here, so each is limited to 0 to 255.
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

                // Only the first cdacul bytes are used, and each byte becomes one char with no
                // decoding. A cdacul above 18 would index past the array.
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
                return (short)((short)this.cdannv3 & (short)0x00FF);
            }
        }
        public override Int16 SizeOfThisStructure
        {
            get
            {
                // The mask has no effect on a 16-bit value, so sizes above 32767 come back
                // negative.
                return (short)((short)this.cdasiz3 & 0xFFFF);
            }
        }

        /// <summary>
        /// Constructor for SQLBaseMessageCompileMLI4
        /// </summary>
        public SQLBaseCompileDatabaseMessageMLI4() : base()
        {
            this.cdacun = new byte[SQLBaseCompileDatabaseMessageMLI4.SQLMSBNL];
            cdafil = new byte[8];
        }

        public override void readThis(SQLBaseMessageInputStream mis) 
        {
            this.cdacty = mis.readByte();  
            cdanbv = mis.readByte();
            this.cdansi = mis.readByte();
            // The fields are read in wire order: type, bind count, select count, the 18-byte name,
            // name length, flags, select info count, into count, named bind count, size, then 8
            // filler bytes.
            mis.readBytes(cdacun, cdacun.Length, 0);
            this.cdacul = mis.readByte();
            this.cdaflg = mis.readByte();
            this.cdarsi = mis.readByte();
            this.cdanii3 = mis.readByte();
            this.cdannv3 = mis.readByte();
            this.cdasiz3 = mis.readShort();
            mis.readBytes(cdafil, cdafil.Length, 0);
            // Four 32-bit and four 16-bit values follow and are read only to keep the stream in
            // step. The select info records start after them.
            mis.readUnsignedInt();
            mis.readUnsignedInt();
            mis.readUnsignedInt();
            mis.readUnsignedInt();
            mis.readUnsignedShort();
            mis.readUnsignedShort();
            mis.readUnsignedShort();
            mis.readUnsignedShort();
            // Called last so that ResultCommandType is already known.
            base.readThis(mis);
        }
   }
}
