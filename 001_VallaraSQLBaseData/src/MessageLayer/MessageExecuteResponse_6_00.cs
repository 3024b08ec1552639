/*
 * Two readers used when parsing replies. MessageDescription reads a message type and a filler as
 * unsigned shorts, and MessageExecuteResponse reads one int row count. MessageCommandExecute and
 * MessageCommandFetch read a MessageDescription after the response header, and the execute path
 * uses its type to decide what follows.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class MessageDescription : SQLBaseMessageReadable
    {
        #region Fields (2) 

        private ushort messageType;
        private ushort fill;
        #endregion Fields 

        #region Properties (1) 

        public ushort MessageType
        {
            get { return messageType; }
        }

        #endregion Properties 

        #region Methods (1) 

        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            messageType = mis.readUnsignedShort();
            fill = mis.readUnsignedShort();
        }

        #endregion Methods 

        #region Constructors (1) 

        public MessageDescription()
        {
        } 

        #endregion Constructors 
    }

    internal class MessageExecuteResponse : SQLBaseMessageReadable
    {
        #region Fields (1) 

        internal int ermrow;
        #endregion Fields 

        #region Properties (1) 

        public virtual int NumberOfRows
        {
            get
            {
                // Masking with 0xffffffff and casting back returns the stored int unchanged, so a
                // negative count stays negative.
                return (int)(ermrow & 0xffffffff);
            }
        }

        #endregion Properties 

        #region Constructors (1) 

        public MessageExecuteResponse()
        {
            ermrow = 0;
        }

        #endregion Constructors 

        #region Methods (1) 

        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            ermrow = mis.readInt();
        }

        #endregion Methods 
    }
}
