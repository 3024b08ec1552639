using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /** BACKUP DATABASE Response from server;
	*
    */
    internal class MessageBackupDatabaseResponse : SQLBaseMessageReadable
    {
        /** Constructor.
        */
        public MessageBackupDatabaseResponse()
            : base()
        {
        } // ctor

        /** The response carries no data beyond the error information.
        */
        public virtual void readThis(SQLBaseMessageInputStream mis)
        {

        } // readThis


    } // class MessageBackupDatabaseResponse
}
