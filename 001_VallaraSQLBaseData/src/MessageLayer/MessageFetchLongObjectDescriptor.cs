/*
 * Reads a long-object descriptor of three unsigned ints in the order lodfpg, lodlpg, lodsiz, and
 * exposes only lodsiz, as UnsignedDataLength.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class MessageFetchLongObjectDescriptor : SQLBaseMessageReadable
    {
        #region Fields (3) 

        internal uint lodfpg;
        internal uint lodlpg;
        internal uint lodsiz;
        #endregion Fields 

        #region Properties (1) 

        public virtual uint UnsignedDataLength
        {
            get { return lodsiz; }
            set { lodsiz = value; }
        }

        #endregion Properties 

        #region Constructors (1) 

        public MessageFetchLongObjectDescriptor() { }

        /// <summary>
        /// The read order is the wire order, and each call replaces all three fields.
        /// </summary>
        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            lodfpg = mis.readUnsignedInt();
            lodlpg = mis.readUnsignedInt();
            lodsiz = mis.readUnsignedInt();
        }

        #endregion Constructors 
    }
}
