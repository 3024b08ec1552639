/*
 * Chooses and decodes the fetch reply layout by protocol version. The factory returns a reader
 * whose select-item count is one byte for versions up to 6 and two bytes otherwise. MessageRowFlag
 * reads the per-row end-of-fetch byte together with its padding.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    class MessageFetchDatabaseFactory
    {        
        public static MessageFetchDatabase getObject(int cdmVersion)
        {
			// Any value outside 0 to 6, negatives included, falls to the two-byte layout; for
			// example, 7 or -1 both give MessageFetchDatabaseMLI8.
			switch (cdmVersion)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
					return new MessageFetchDatabaseMLI6();
				default:
					return new MessageFetchDatabaseMLI8();
			}
		}
    }

    class MessageFetchDatabaseMLI6 : MessageFetchDatabase, SQLBaseMessageReadable
    {
        internal byte fdanse;

        /// <summary>
        /// Masking with 0xff yields 0 to 255, so a raw 0xC8 reads as 200 rather than -56.
        /// </summary>
        public virtual short UnsignedNumberOfSelectItem { get { return (short) (fdanse & 0xff); } }
        
        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            fdanse = (byte) mis.readByte();
        }
    }

    class MessageFetchDatabaseMLI8 : MessageFetchDatabase, SQLBaseMessageReadable
    {
        internal short fdanse;
        /// <summary>
        /// The cast back to short keeps all 16 bits, so 0x00C8 reads as 200 while 0xFFFF still
        /// reads as -1.
        /// </summary>
        public virtual short UnsignedNumberOfSelectItem { get { return (short) (fdanse & 0xffff); } }
        
        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            fdanse = mis.readShort();
        }        
    }

    class MessageRowFlag : SQLBaseMessageReadable
    {
        internal byte mrfeof;
        internal byte[] mrffil;

        public MessageRowFlag()
        {
            mrffil = new byte[3];
        }
        
        public virtual byte EndOfFetch { get { return mrfeof; } }
        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            mrfeof = (byte) mis.readByte();
            // The three padding bytes after the flag are consumed here so the stream stays aligned
            // for whatever is read next.
            mis.readBytes(mrffil, (int) mrffil.Length, (int) 0);
        }        
    }
}
