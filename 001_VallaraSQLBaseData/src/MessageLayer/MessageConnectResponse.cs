/*
 * Parses the connect reply body that MessageCommandConnect reads after the response header.
 * readThis pulls a fixed sequence of ints, shorts and bytes from the stream. It then hands the
 * same stream, with the parsed version number and the stored endianness, to
 * SQLBaseStaticSystemAttributes, so those attributes must follow the fixed fields. The properties
 * expose the parsed values, several of them through masks.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class MessageConnectResponse : SQLBaseMessageReadable
    {
        #region Fields (11) 

        /// <summary>
        /// Used only when building the static system attributes; set by the int constructor or the
        /// Endianness setter.
        /// </summary>
        internal int endianness = 0;
        internal static SQLBaseConstant DF = null;
        internal byte[] inBuf;
        internal int bufOffSet = 0;

        internal int cdmoub = 0;
        internal int cdmver = 0;
        internal short cdmflg = 0;
        internal ushort cdmcur = 0;
        internal byte cdmdbn = 0;
        internal byte cdmpnm1 = 0;
        internal byte cdmsws = 0;
        internal byte cdmssn = 0;
        internal byte cdmatr = 0;
        internal byte[] cdmfil;
        internal short cdmpnm = 0;
        internal int cdmbev = 0;
        internal short cdmcap = 0;
        internal short cdmsiz = 0;
        internal SQLBaseStaticSystemAttributes cdmssa = null;

        #endregion Fields 

        #region Properties (12) 

        public virtual int Endianness
        {
            set { endianness = value; }
        }

        public virtual int OutputPointer
        {
            get
            {
                return cdmoub;
            }
        }

        /// <summary>
        /// The masks in these getters leave the stored bits unchanged: an int masked with
        /// 0xffffffff, or a short masked with 0xffff, and cast back gives the original value, so a
        /// negative stored value stays negative.
        /// </summary>
        public virtual int UnsignedVersionNumber
        {
            get
            {
                return (int)(cdmver & 0xffffffff);
            }
        }

        public virtual short UnsignedFlags
        {
            get
            {
                return (short)(cdmflg & 0xffff);
            }
        }

        public virtual ushort UnsignedCursorNumber
        {
            get
            {
                return (ushort)(cdmcur & 0xffff);
            }
        }

        public virtual byte UnsignedNumberOfDatabases
        {
            get
            {
                return (byte)(cdmdbn & 0xff);
            }
        }

        public virtual byte Unsigned5XProcessNumber
        {
            get
            {
                return (byte)(cdmpnm1 & 0xff);
            }
        }

        public virtual byte UnsignedSwitchSessionNumber
        {
            get
            {
                return (byte)(cdmsws & 0xff);
            }
        }

        public virtual byte UnsignedSessionNumber
        {
            get
            {
                return (byte)(cdmssn & 0xff);
            }
        }

        public virtual byte UnsignedBackEndAtributes
        {
            get
            {
                return (byte)(cdmatr & 0xff);
            }
        }

        public virtual short Unsigned6XProcessNumber
        {
            get
            {
                return (short)(cdmpnm & 0xffff);
            }
        }

        public virtual int UnsignedBackndVersion
        {
            get
            {
                return (int)(cdmbev & 0xffffffff);
            }
        }

        public virtual short UnsignedBackEndCapabilityLevel
        {
            get
            {
                return (short)(cdmcap & 0xffff);
            }
        }

        public virtual short UnsignedSizeOfThisMessage
        {
            get
            {
                return (short)(cdmsiz & 0xffff);
            }
        }

        public virtual SQLBaseStaticSystemAttributes StaticSystemAttributes
        {
            get
            {
                return cdmssa;
            }
        }

        #endregion Properties 

        #region Constructors (2) 

        public MessageConnectResponse(int endian)
        {
            this.endianness = endian;
        }

        public MessageConnectResponse()
        {
            this.endianness = 0;
        }

        #endregion Constructors 

        #region Methods (1) 

        /// <summary>
        /// Reads in this exact order: two ints, a short, an unsigned short, five bytes, one filler
        /// byte, a short, an int and two shorts. This order is the wire layout of the reply.
        /// </summary>
        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            cdmoub = mis.readInt();
            cdmver = mis.readInt();
            cdmflg = mis.readShort();
            cdmcur = mis.readUnsignedShort();
            cdmdbn = mis.readByte();
            cdmpnm1 = mis.readByte();
            cdmsws = mis.readByte();
            cdmssn = mis.readByte();
            cdmatr = mis.readByte();
            cdmfil = new byte[1];
            cdmfil[0] = mis.readByte();
            cdmpnm = mis.readShort();
            cdmbev = mis.readInt();
            cdmcap = mis.readShort();
            cdmsiz = mis.readShort();

            // The static system attributes are parsed last, from the bytes after the fixed fields,
            // using the version just read.
            int ver = this.UnsignedVersionNumber;
            this.cdmssa = new SQLBaseStaticSystemAttributes(mis, ver, endianness);
        }

        #endregion Methods 
    }
}
