/*
 * Contract for types that serialize themselves into a message output stream.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    interface SQLBaseMessageWritable
    {
        void writeThis(SQLBaseMessageOutputStream mos);
    }
}
