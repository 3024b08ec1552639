using System;

using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// SQLBase Message Layer compile select info object for CDM Version 8
    /// A description of the message class stored here can be found within the SQLBase Network Design
    /// document.
    /// </summary>
    internal class MessageCompileSelectInfoMLI8
        : MessageCompileSelectInfo, SQLBaseMessageReadable
    {
        internal Int16 csicho;	// Unsigned Short Column Header Offset (where to find it in the stream)
        internal Int16 csilbo;	// Unsigned Short Label Info Offset
        internal Int16 csibfs;	// Unsigned Short The buffer size
        /// <summary>
        /// The stored 16 bits are read as unsigned through the int getters, so up to 65535.
        /// </summary>
        internal Int16 csiedl;	// Unsigned Short The external (prog) data length
        internal byte csipre;	// UByte The precision for decimals
        internal byte csisca;	// UByte The scale for decimals
        /// <summary>
        /// Read as 16 bits on the wire, and the column header and label length getters read them unsigned, up to 65535.
        /// </summary>
        internal Int16 csichl;	// Unsigned Short Column Header Length
        internal Int16 csilbl;	// Unsigned Short Label Info Length
        internal byte csiddt;  // UByte SQLBase data type
        internal byte csiedt;	// UByte The program (external) data type.
        internal CsiFlags csiflg;	// byte The flags which tell who wrote the data and if it is nullable.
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
                // The mask is 0xFFFF, so a header length of 300 reads as 300, and all its
                // bytes are then read from the stream.
                return (int)((int)this.csichl & (int)0xFFFF);
            }
        }
        public virtual int LabelInfoLength
        {
            get
            {
                return (int)((int)this.csilbl & (int)0xFFFF);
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
         * Constructor for SQLBaseMessageCompileSelectInfoMLI8
         */
        public MessageCompileSelectInfoMLI8() : base()
        {
            csifil = new byte[3];
        }

        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            // The record is 16 bytes: four shorts, two bytes, two shorts, three bytes, then 3
            // filler bytes. BuildSelectDescriptors depends on every byte of it being consumed.
            csicho = mis.readShort();
            csilbo = mis.readShort();
            csibfs = mis.readShort();
            csiedl = mis.readShort();
            csipre = mis.readByte();
            csisca = mis.readByte();
            csichl = mis.readShort();
            csilbl = mis.readShort();
            csiddt = mis.readByte();
            csiedt = mis.readByte();
            csiflg = (CsiFlags)mis.readByte();
            // mli 8 default alignment is 4 bytes, because we have a short at the beginning we need to
            // fill out the final 3 bytes of the csifil
            mis.readByte(); 
            mis.readByte();
            mis.readByte();
        }
    }
}
