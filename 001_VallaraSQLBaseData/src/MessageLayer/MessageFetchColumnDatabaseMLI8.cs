/*
 * Reads the column descriptor used for all versions outside 0 to 6: a 16-bit length first, then
 * one byte each for data type and flag, so lengths up to 65535 fit.
 */
using System;
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class MessageFetchColumnDatabaseMLI8 : MessageFetchColumnDatabase, SQLBaseMessageReadable
    {
        #region Fields (4) 

        internal SQLBaseConstant DF = null;

        private Int16 fcdlen = 0;
        private byte fcddty = 0;
        private byte fcdflg = 0;
        #endregion Fields 

        #region Constructors (1) 

        public MessageFetchColumnDatabaseMLI8() { }

        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            fcdlen = mis.readShort();
            fcddty = mis.readByte();
            fcdflg = mis.readByte();
        }

        #endregion Constructors 

        #region Properties (3) 

        public virtual int UnsignedFlag
        {
            get { return fcdflg & 0xff; }
            set { fcdflg = (byte)value; }
        }

        public virtual SQLBaseDbType UnsignedDataType
        {
            get { return (SQLBaseDbType)(byte)(fcddty & 0xff); }
            set { fcddty = (byte)value; }
        }

        /// <summary>
        /// The mask turns the signed stored short back into its unsigned value, e.g. a stored
        /// -25536 reads as 40000. The setter casts to Int16, so 40000 survives the round trip while
        /// values above 65535 lose their high bits.
        /// </summary>
        public virtual int UnsignedDataLength
        {
            get { return fcdlen & 0xffff; }  //val & 0xffff works.
            set { fcdlen = (Int16)value; }
        } 

        #endregion Properties 
    }
}
