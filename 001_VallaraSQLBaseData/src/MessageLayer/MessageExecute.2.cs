/*
 * Serializes the execute body as the cursor for positioned statements (a short) followed by two
 * zero filler bytes, wrapping IOException in SQLBaseException. MessageCommandExecute.Send writes
 * the same three fields inline rather than through this class.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class MessageExecute : SQLBaseMessageWritable
    {
        #region Fields (2) 

        internal short esmcoc; /* cursor to apply the cmd. for positioned DML err msg */
        internal byte[] esmfil; /* filler */
        #endregion Fields 

        #region Properties (1) 

        /// <summary>
        /// Write-only; the constructor sets it to 0.
        /// </summary>
        public virtual short CurrentOfCursor
        {
            set { esmcoc = value; }
        }

        #endregion Properties 

        #region Constructors (1) 

        public MessageExecute()
        {
            esmcoc = 0;
            esmfil = new byte[2];
        }

        #endregion Constructors 

        #region Methods (1) 

        // Public Methods (1) 

        public virtual void writeThis(SQLBaseMessageOutputStream mos)
        {
            try
            {
                mos.writeShort(esmcoc);
                mos.writeBytes(esmfil);
            }
            catch (System.IO.IOException e)
            {
                throw new SQLBaseException("SQLBaseExecuteMessage.writeThis(): " + e.Message);
            }
        }

        #endregion Methods 
    }
}
