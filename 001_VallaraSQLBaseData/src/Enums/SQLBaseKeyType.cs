namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines the column value data types in the SQL schema.
    /// </summary>
    enum SQLBaseKeyType
    {
        /// <summary>
        /// None is zero, so a default value means no key.
        /// </summary>
        None = 0x00,
        Primary = 0x01,
        Foreign = 0x02
    }
}
