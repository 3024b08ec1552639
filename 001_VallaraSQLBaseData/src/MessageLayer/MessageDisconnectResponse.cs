/*
 * Reads the disconnect reply body, a single short return code, which MessageCommandDisconnect
 * copies into its output.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class MessageDisconnectResponse : SQLBaseMessageReadable
    {
        #region Fields (1) 

        internal short drmrcd;

        #endregion Fields 

        #region Properties (1) 

        /// <summary>
        /// The mask and cast give back the stored short unchanged, including negative codes.
        /// </summary>
        public virtual short UnsignedReturnCode
        {
            get
            {
                return (short)(drmrcd & 0xffff);
            }
        }

        #endregion Properties 

        #region Constructors (1) 

        public MessageDisconnectResponse()
        {
        }

        #endregion Constructors 

        #region Methods (1) 

        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            drmrcd = mis.readShort();
        }

        #endregion Methods 
    }
}
