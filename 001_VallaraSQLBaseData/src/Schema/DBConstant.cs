namespace Vallara.SQLBase.Data.Schema
{
    /// <summary>
    /// Values of the schema rowsets' index type, collation and searchability columns, as the
    /// OLE DB schema rowsets define them.
    /// </summary>
    internal static class DBConstant
    {
        internal enum DBPROPVAL_IT
        {
            BTREE = 1,
            HASH = 2,
            CONTENT = 3,
            OTHER = 4
        }

        internal enum DB_COLLATION
        {
            ASC = 1,
            DESC = 2
        }

        internal enum DB_SEARCHABLE
        {
            UNSEARCHABLE = 1,
            LIKE_ONLY = 2,
            ALL_EXCEPT_LIKE = 3,
            SEARCHABLE = 4
        }
    }
}
