using System;

using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// SQLBase Message Layer compile select info object for CDM Version 6
    /// A description of the message class stored here can be found within the SQLBase Network Design
    /// document.
    /// </summary>
    internal class MessageCompileSelectInfoMLI6
        : MessageCompileSelectInfo, SQLBaseMessageReadable
    {
        internal Int16 csicho;	// Unsigned Short Column Header Offset (where to find it in the stream)
        internal Int16 csilbo;	// Unsigned Short Label Info Offset
        /// <summary>
        /// A single unsigned byte, so the buffer size is limited to 0 to 255 in this layout.
        /// </summary>
        internal byte csibfs;		// Unsigned Byte The buffer size
        internal byte csiedl;		// Unsigned Byte The external (prog) data length
        internal byte csipre;		// UByte The precision for decimals
        internal byte csisca;		// UByte The scale for decimals
        internal byte csichl;		// Column header length
        internal byte csilbl;		// Label Info header length
        internal byte csiddt;       // UByte SQLBase data type
        internal byte csiedt;		// UByte The program (external) data type.
        internal CsiFlags csiflg;	// UByte The flags which tell who wrote the data and if it is nullable.
        internal byte[] csifil;	// UByte Filler

        public virtual CsiFlags Flags
        {
            get
            {
                return this.csiflg;
            }
        }
        public virtual Int16 ColumnHeaderOffset
        {
            get
            {
                return (Int16)((Int16)this.csicho & 0xFFFF);
            }
        }
        public virtual Int16 LabelInfoOffset
        {
            get
            {
                return (Int16)((Int16)this.csilbo & 0xFFFF);
            }
        }
        public virtual int ColumnSize
        {
            get
            {
                // Converting the byte to int is already unsigned, so the mask has no effect.
                return (int)((int)this.csibfs & (int)0xFFFF);
            }
        }
        public virtual int ExternalDataLength
        {
            get
            {
                return (int)((int)this.csiedl & (int)0xFFFF);
            }
        }
        public virtual int DecimalPrecision
        {
            get
            {
                return (int)((int)this.csipre & (int)0xFF);
            }
        }
        public virtual int UnsignedDecimalScale
        {
            get
            {
                return (int)((int)this.csisca & (int)0xFF);
            }
        }
        public virtual int ColumnHeaderLength
        {
            get
            {
                return (int)((int)this.csichl & (int)0xFF);
            }
        }
        public virtual int LabelInfoLength
        {
            get
            {
                return (int)((int)this.csilbl & (int)0xFF);
            }
        }
        public virtual SQLBaseDbType DatabaseDataType
        {
            get
            {
                return (SQLBaseDbType)((byte)this.csiddt & (byte)0xFF);
            }
        }
        public virtual SQLBaseType ExternalDataType
        {
            get
            {
                return (SQLBaseType)((byte)this.csiedt & (byte)0xFF);
            }
        }

        /**
         * Constructor for SQLBaseMessageCompileSelectInfoMLI6
         */
        public MessageCompileSelectInfoMLI6() : base()
        {
            csifil = new byte[3];
        }

        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            // The record is 16 bytes: two shorts, nine bytes, a short and a byte. The select info
            // loop needs it to consume exactly that much.
            csicho = mis.readShort();
            csilbo = mis.readShort();
            csibfs = mis.readByte();
            csiedl = mis.readByte();
            csipre = mis.readByte();
            csisca = mis.readByte();
            csichl = mis.readByte();
            csilbl = mis.readByte();
            csiddt = mis.readByte();
            csiedt = mis.readByte();
            csiflg = (CsiFlags)mis.readByte();
            mis.readUnsignedShort(); // This was always filled with "0"
            mis.readByte(); // This was always filled with "1"
        }
    }
}
