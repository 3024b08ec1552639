using System;
using System.Data;

namespace Vallara.SQLBase.Data.Schema
{
    sealed partial class SchemaFactory
    {
        /// <summary>
        /// A collection under its common ADO.NET name (ForeignKeys, PrimaryKeys, ProviderTypes,
        /// TablesInfo, ColumnPrivileges, TablePrivileges): the rowset of the SQLBaseSchemaGuid of
        /// that name less its underscore.
        /// </summary>
        static DataTable PrepareCollection(SQLBaseConnection connection, string collectionName, string[] restrictions)
        {
            foreach (SQLBaseSchemaGuid guid in Enum.GetValues(typeof(SQLBaseSchemaGuid)))
            {
                if (String.Equals(guid.ToString().Replace("_", ""), collectionName, StringComparison.OrdinalIgnoreCase))
                {
                    return connection.GetSQLBaseSchemaTable(guid, restrictions);
                }
            }
            throw new NotSupportedException("Unsupported collection name.");
        }

        /// <summary>
        /// A collection read by the SELECT in its PopulationString; the restrictions are bound to
        /// :1, :2 ... in order, a missing one as NULL.
        /// </summary>
        static DataTable SqlCommandSchema(SQLBaseConnection connection, string collectionName, string[] restrictions)
        {
            DataRow collection = SchemaSingleton.Instance.SchemaDataSet.Tables["MetaDataCollections"]
                                     .Select(string.Format("CollectionName = '{0}'", collectionName))[0];
            using (var command = new SQLBaseCommand(collection["PopulationString"].ToString(), connection))
            {
                for (int i = 0; i < (int)collection["NumberOfRestrictions"]; i++)
                {
                    object value = restrictions != null && i < restrictions.Length && restrictions[i] != null ? restrictions[i] : (object)DBNull.Value;
                    command.Parameters.Add(new SQLBaseParameter((i + 1).ToString(), DbType.AnsiString, value));
                }
                var table = new DataTable(collectionName);
                using (var reader = command.ExecuteReader())
                {
                    table.Load(reader);
                }
                return table;
            }
        }
    }
}
