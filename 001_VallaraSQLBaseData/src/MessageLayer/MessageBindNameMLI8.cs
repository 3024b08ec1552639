using System;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// SQLBase Message layer bind by name.  Bind by name for unnamed bind variables is required
    /// when using SQLBase older than 6.5 as well as SQLBase 7.X and higher after informix tables.
    /// A description of the message data can be found within the SQLBase Network Design document.
    /// </summary>
    internal class MessageBindNameMLI8
        : MessageBindName, SQLBaseMessageWritable
    {
        internal byte mbnnum;
        /// <summary>
        /// This layout has a full 16-bit length, unlike the single byte in MLI6.
        /// </summary>
        internal Int16 mbnlon;
        internal byte mbnpdt;
        internal byte[] abdvnp;

        /// <summary>
        /// Get/Set Bind Var Name type
        /// </summary>
        public byte BindByNumberFlag
        {
            set
            {
                mbnnum = value;
            }
            get
            {
                return mbnnum;
            }
        }

        /// <summary>
        /// Set program data type
        /// </summary>
        public byte ProgramDataType
        {
            set
            {
                mbnpdt = (byte)value;
            }
        }

        /// <summary>
        /// Get/Set Bind Var Name
        /// </summary>
        public virtual byte[] Name
        {
            set
            {
                this.abdvnp = value;
            }
            get
            {
                return this.abdvnp;
            }
        }

        /// <summary>
        /// Get/Set unsigned name length when binding by column number
        /// </summary>
        public virtual Int16 UnsignedLengthOrNumber
        {
            set
            {
                mbnlon = value;
            }
            get
            {
                Int16 returnValue;

                // The getter masks to the low byte, so a stored length of 300 reads back as 44,
                // even though writeThis sends all 16 bits.
                returnValue = (Int16)((Int16)mbnlon & (Int16)0x00FF);

                return returnValue;
            }
        }

        /// <summary>
        /// MessageBindNameMLI8
        /// </summary>
        public MessageBindNameMLI8()
        {
            mbnpdt = (byte)0;
        }

        /// <summary>
        /// Initialize the bind data fields
        /// </summary>
        private void initMessageBindData()
        {
            // This is never called in the shown code and repeats what the constructor does.
            mbnpdt = (byte)0;
        }

        /// <summary>
        ///  writeThis
        /// </summary>
        /// <param name="mos">SQLBaseMessageOutputStream</param>
        public virtual void writeThis(SQLBaseMessageOutputStream mos)
        {
            try
            {
                mos.writeByte(mbnnum);
                // The order on the wire is flag byte, 16-bit length, data type byte, then the name
                // only when the flag is BBN_NOT_BN. There is no filler in this layout.
                mos.writeShort(mbnlon);
                mos.writeByte(mbnpdt);

                if (mbnnum == (int)BndType.BBN_NOT_BN)
                {
                    if ((abdvnp != null) && (abdvnp.Length != 0))
                    {
                        mos.writeBytes(abdvnp);
                    }
                }
            }
            catch (System.IO.IOException ioe)
            {
                throw new SQLBaseException("SQLBaseMessageBindName.writeThis(): " + ioe.Message);
            }
        }

        /// <summary>
        /// DisplayFields
        /// </summary>
        public virtual void DisplayFields()
        {
            System.Console.Out.WriteLine("mbnnum : " + mbnnum);
            System.Console.Out.WriteLine("mbnlon : " + mbnlon);
        }
    }
}
