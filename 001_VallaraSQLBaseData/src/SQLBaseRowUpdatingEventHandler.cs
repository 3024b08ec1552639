/*
 * Delegate type for row-updating handlers, taking a sender and SQLBaseRowUpdatingEventArgs.
 */
namespace Vallara.SQLBase.Data
{
    public delegate void SQLBaseRowUpdatingEventHandler(object sender, SQLBaseRowUpdatingEventArgs e);
}
