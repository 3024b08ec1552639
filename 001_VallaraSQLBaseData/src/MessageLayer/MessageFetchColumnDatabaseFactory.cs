/*
 * Chooses the column descriptor reader from the connect message version. Versions 0 to 6 get the
 * MLI6 layout, and every other value, including 7 and above or a negative number, gets MLI8.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class MessageFetchColumnDatabaseFactory
    {
        #region Methods (1) 

        public static MessageFetchColumnDatabase getObject(int cdmVersion)
        {
            switch (cdmVersion)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    return new MessageFetchColumnDatabaseMLI6();
                default:
                    return new MessageFetchColumnDatabaseMLI8();
            }
        }
        #endregion Methods 
    }
}
