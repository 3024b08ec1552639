/*
 * Commit is 0, so the default value of this enum means Commit.
 */
namespace Vallara.SQLBase.Data.Enums
{
    enum TransactionAction
    {
        Commit = 0,
        Rollback = 1
    }
}
