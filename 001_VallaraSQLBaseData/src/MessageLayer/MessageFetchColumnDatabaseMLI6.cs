/*
 * Reads the four-byte column descriptor used for message versions 0 to 6: data type, length, flag
 * and a filler, one byte each, so a column length can be at most 255.
 */
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class MessageFetchColumnDatabaseMLI6 : MessageFetchColumnDatabase, SQLBaseMessageReadable
    {
        #region Fields (4) 

        internal SQLBaseConstant DF = null;
        private byte fcddty;
        private byte fcdlen;
        private byte fcdflg;
        private byte fcdfil;
        #endregion Fields 

        #region Constructors (1) 

        public MessageFetchColumnDatabaseMLI6() { }

        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            fcddty = mis.readByte();
            fcdlen = mis.readByte();
            fcdflg = mis.readByte();
            fcdfil = mis.readByte();
        }

        #endregion Constructors 

        #region Properties (3) 

        public virtual int UnsignedFlag
        {
            get { return fcdflg & 0xff; }
            set { fcdflg = (byte)value; }
        }

        /// <summary>
        /// The getter converts the stored byte to SQLBaseDbType. The setters keep only the low byte
        /// of their value, e.g. a length of 300 is stored and read back as 44.
        /// </summary>
        public virtual SQLBaseDbType UnsignedDataType
        {
            get { return (SQLBaseDbType)(byte)(fcddty & 0xff); }
            set { fcddty = (byte)value; }
        }

        public virtual int UnsignedDataLength
        {
            get { return fcdlen & 0xff; }
            set { fcdlen = (byte)value; }
        }

        #endregion Properties 
    }
}
