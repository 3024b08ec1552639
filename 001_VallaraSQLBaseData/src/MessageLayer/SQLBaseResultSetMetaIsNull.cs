/*
 * Immutable pairing of a column name with whether that column allows nulls, both fixed in the
 * constructor and exposed only through getters.
 */
using System;
namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class SQLBaseResultSetMetaIsNull
    {
        public virtual bool Nullable
        {
            get
            {
                return isNullable;
            }

        }
        public virtual string ColumnName
        {
            get
            {
                return columnName;
            }

        }
        private string columnName;
        private bool isNullable;
        public SQLBaseResultSetMetaIsNull(string colName,bool isNull)
        {
            columnName = colName;
            isNullable = isNull;
        }
    }
}
