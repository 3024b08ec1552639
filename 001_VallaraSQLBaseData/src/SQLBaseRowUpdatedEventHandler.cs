/*
 * Delegate type for row-updated handlers, taking a sender and SQLBaseRowUpdatedEventArgs.
 */
namespace Vallara.SQLBase.Data
{
    public delegate void SQLBaseRowUpdatedEventHandler(object sender, SQLBaseRowUpdatedEventArgs e);
}
