using System;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// SQLBase Message layer bind by name.  Bind by name for unnamed bind variables is required
    /// when using SQLBase older than 6.5 as well as SQLBase 7.X and higher after informix tables.
    /// A description of the message data can be found within the SQLBase Network Design document.
    /// </summary>
    internal class MessageBindNameMLI6
        : MessageBindName, SQLBaseMessageWritable
    {
        /// <summary>
        /// Only a value equal to BBN_NOT_BN makes writeThis append the name bytes. Any other value
        /// sends just the fixed fields.
        /// </summary>
        internal byte mbnnum;
        /// <summary>
        /// Holds a single byte, so a name length or column number above 255 loses its high bits
        /// when it is stored.
        /// </summary>
        internal byte mbnlon;
        internal byte[] mbnfil;
        internal byte mbnpdt;
        internal byte[] abdvnp;

        public virtual byte BindByNumberFlag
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
        public byte ProgramDataType
        {
            set
            {
                // The program data type is stored but never written by writeThis, so it does not
                // reach the server in this layout.
                mbnpdt = (byte)value;
            }
        }
        public virtual short UnsignedLengthOrNumber
        {
            set
            {
                mbnlon = (byte)value;
            }
            get
            {
                short returnValue;

                // Masking with 0xFF reads the byte as unsigned, so a stored 200 comes back as 200
                // and not as -56.
                returnValue = (short)((short)mbnlon & (short)0x00FF);

                return returnValue;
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
        /// MessageBindNameMLI6
        /// </summary>
        public MessageBindNameMLI6()
        {
            mbnfil = new byte[2];

            // Note that the spec calls for the first byte of mbnfil to be a 1.
            mbnfil[0] = (byte)1;
            // Both filler bytes are sent as 1 right after the length byte, and the server reads
            // them as part of the fixed header.
            mbnfil[1] = (byte)1;
        }

        /// <summary>
        ///  writeThis
        /// </summary>
        /// <param name="mos">SQLBaseMessageOutputStream</param>
        public virtual void writeThis(SQLBaseMessageOutputStream mos)
        {
            try
            {
                // The order on the wire is number flag, length, filler, then the optional name. It
                // has to stay in step with the server's layout.
                mos.writeByte(mbnnum);
                mos.writeByte(mbnlon);
                mos.writeBytes(mbnfil);

                if (mbnnum == (int)BndType.BBN_NOT_BN)
                {
                    // A null or empty name is skipped without error, so the message then carries
                    // only the fixed fields.
                    if ((abdvnp != null) && (abdvnp.Length != 0))
                    {
                        mos.writeBytes(abdvnp);
                    }
                }
            }
            catch (System.IO.IOException ioe)
            {
                // The IO failure is rethrown as a SQLBaseException that keeps only the message
                // text, so callers see one exception type.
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
