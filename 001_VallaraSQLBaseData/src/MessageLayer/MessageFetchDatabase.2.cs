/*
 * Read-only select item count, filled from an input stream.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    interface MessageFetchDatabase : SQLBaseMessageReadable
    {
        short UnsignedNumberOfSelectItem { get; }
        void readThis(SQLBaseMessageInputStream mis);
    }
}
