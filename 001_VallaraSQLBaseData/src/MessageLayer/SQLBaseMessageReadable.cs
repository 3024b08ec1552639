/*
 * Contract for types that fill themselves from a message input stream.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    interface SQLBaseMessageReadable
    {
        void readThis(SQLBaseMessageInputStream mis);
    }
}
