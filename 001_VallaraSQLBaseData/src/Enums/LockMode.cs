namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Specifies the lock mode used during a transaction.
    /// </summary>
    /// <remarks>
    /// For more information on using the transaction lock mode, refer to the <link SQLBase .NET\Master Foldering ADO.NET Lock Management.htm, SQLBase ADO.NET Developer's Guide>.
    /// </remarks>
    public enum LockMode : byte
    {
        /// <summary>
        /// Stored as a byte. Each temporary mode sits one below its full mode, for example
        /// TemporaryShare 1 and Share 2. None is the zero default.
        /// </summary>
        None = 0,
        TemporaryShare = 1,
        Share = 2,
        TemporaryUpdate = 3,
        Update = 4,
        TemporaryExclusive = 5,
        Exclusive = 6,
        Increment = 7,
        ShareConditionalFree = 8
    }
}
