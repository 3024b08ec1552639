/*
 * Declares a message type that has no fields or behaviour.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    class DatabaseMessage
    {
       
    }
}
