/*
 * Serializes the disconnect request body as a flag short followed by two zero filler bytes,
 * wrapping any IOException in SQLBaseException.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class MessageDisconnectRequest : SQLBaseMessageWritable
    {
        #region Fields (2) 

        internal short dsmflg;
        internal byte[] dsmfil;

        #endregion Fields 

        #region Properties (1) 

        /// <summary>
        /// The setter ORs into the existing flag, so it can only add bits. Assigning 0, as
        /// MessageCommandDisconnect does, leaves the flag at the 0 set by the constructor.
        /// </summary>
        public virtual short Flag
        {
            set { dsmflg |= value; }
        }

        #endregion Properties 

        #region Constructors (1) 

        public MessageDisconnectRequest()
        {
            dsmflg = 0;
            dsmfil = new byte[2];
        }

        #endregion Constructors 

        #region Methods (1) 

        // Public Methods (1) 

        public virtual void writeThis(SQLBaseMessageOutputStream mos)
        {
            try
            {
                mos.writeShort(dsmflg);
                mos.writeBytes(dsmfil);
            }
            catch (System.IO.IOException e)
            {
                throw new SQLBaseException("SQLBaseMessageHeader.flat(): " + e.Message);
            }
        }
        #endregion Methods 
    }
}
