namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specify the values that need to be returned from Commit/Rollback.
    /// </summary>
    struct MessageCommitRollbackOut
    {
        /// <summary>
        /// As a struct, a new value starts with errorCode zero.
        /// </summary>
        public int errorCode;
    }
}
