/*
 * Plain value struct holding one select item's types, sizes, nullability and names;
 * MessageCompileOut keeps a List of them, and because the List indexer returns a copy,
 * list[i].field = x does not compile.
 */
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Represents the information associated with a server Select Item.
    /// </summary>
    struct SelectItemDescriptor
    {
        public int programDataType;
        /// <summary>
        /// SQLBaseType starts at 1, so an unassigned field holds 0, which matches no member.
        /// </summary>
        public SQLBaseType externalDataType;
        public SQLBaseDbType databaseDataType;
        public int externalDataLength;
        public int bufSize;
        public int precision;
        public int scale;
        public bool isNullable;
        public string columnHeader;
        public string labelInfo;
        public string fqColumnSchema;
        public string fqColumnTable;
        public string fqColumnName;
    }
}
