namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines the type of SQL statement.
    /// </summary>
    enum SQLType
    {
        /// <summary>
        /// Numbering is implicit: Unset is 0 and is the default value, and reordering changes every
        /// later number.
        /// </summary>
        Unset,
        DDL,
        DML,
        Procedure,
        Store,
        Query,
        Transact,
        Erase,
        Cursor,
        Comment,
        SQLTalk,
        LoadUnload
    }
}
