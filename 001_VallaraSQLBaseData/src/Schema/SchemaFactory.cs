/*
 * Answers ADO.NET GetSchema requests from a metadata DataSet that is read once from an embedded
 * XML resource and shared by all callers. The collection name is looked up in the
 * MetaDataCollections table, and the restriction count is checked against that row's
 * NumberOfRestrictions. The row's PopulationMechanism then chooses how the result is built. Before
 * that step, "Databases" is refreshed from the live connection, and "DataSourceInformation" is
 * filled with join and grouping capabilities and the server version. Both of these changes are
 * made in place in the shared DataSet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Data;
using System.Data.Common;

namespace Vallara.SQLBase.Data.Schema
{
    sealed partial class SchemaFactory
    {
        private SchemaFactory()
        {
        }

        static public DataTable GetSchema(SQLBaseConnection connection, string collectionName, string[] restrictions)
        {
            string r = string.Format("CollectionName = '{0}'", collectionName);
            DataSet schemaDS = SchemaSingleton.Instance.SchemaDataSet;
            DataRow[] _collectionRow = schemaDS.Tables[DbMetaDataCollectionNames.MetaDataCollections].Select(r);

            Log.Verbose(Log.Facility.DDEX, $"GetSchema( SQLBaseConnection, string \"{collectionName}\", string[] restrictions)");

            // Zero matches means the name is unknown, and more than one match would make the entry
            // ambiguous, so only exactly one row is accepted.
            if (_collectionRow.Length != 1)
            {
                throw new NotSupportedException("Unsupported collection name.");
            }

            // Null restrictions skip this check, and passing fewer restrictions than the maximum
            // is allowed.
            if (null != restrictions && restrictions.Length > (int)_collectionRow[0]["NumberOfRestrictions"])
            {
                throw new InvalidOperationException("The number of specified restrictions is not valid.");
            }

            // The comparison ignores case, so "databases" also takes this branch.
            if (0 == string.Compare(collectionName, "Databases", true))
            {

                // The catalog table from an earlier call is dropped, so each request adds a fresh
                // list from the server.
                if (schemaDS.Tables.Contains("Databases"))
                    schemaDS.Tables.Remove("Databases");

                //Using a real connection.
                DataTable databaseDT = connection.GetSQLBaseSchemaTable(SQLBaseSchemaGuid.Catalogs, restrictions);
                schemaDS.Tables.Add(databaseDT);
            } else if (0 == String.Compare(collectionName, "DataSourceInformation", true))
            {
                // Any exception in this block is discarded, so the table is returned with whatever
                // values were set before the failure.
                try
                {
                    var dsiTable = schemaDS.Tables["DataSourceInformation"];
                    // The two columns are added only on the first call, and later calls just
                    // rewrite the version values.
                    if (!dsiTable.Columns.Contains("GroupByBehavior"))
                    {
                        dsiTable.Columns.Add("GroupByBehavior", typeof(GroupByBehavior));
                        dsiTable.Columns.Add("SupportedJoinOperators", typeof(SupportedJoinOperators));
                        dsiTable.Rows[0]["GroupByBehavior"] = GroupByBehavior.Unrelated;

                        dsiTable.Rows[0]["SupportedJoinOperators"] = SupportedJoinOperators.FullOuter | SupportedJoinOperators.Inner | SupportedJoinOperators.LeftOuter | SupportedJoinOperators.RightOuter;
                    }

                    string[] serverVersion = connection.ServerVersion.Split(new string[] { "." }, StringSplitOptions.None);
                    dsiTable.Rows[0]["DataSourceProductVersion"] = connection.ServerVersion;
                    // Each version part is zero-padded to two digits, so "11.7.2" becomes
                    // "11.07.02".
                    dsiTable.Rows[0]["DataSourceProductVersionNormalized"] = $"{int.Parse(serverVersion[0]):D2}.{int.Parse(serverVersion[1]):D2}.{int.Parse(serverVersion[2]):D2}";
                } catch { }
            }

            switch (_collectionRow[0]["PopulationMechanism"].ToString())
            {
                case "PrepareCollection":
                    {
                        return PrepareCollection(connection, collectionName, restrictions);
                    }
                case "DataTable":
                    {
                        // A copy is returned so callers cannot alter the shared DataSet.
                        return schemaDS.Tables[_collectionRow[0]["PopulationString"].ToString()].Copy();
                    }
                case "SQLCommand":
                    {
                        return SqlCommandSchema(connection, collectionName, restrictions);
                    }
            }

            // This is reached when PopulationMechanism holds none of the three handled values.
            throw new NotSupportedException("Unsupported population mechanism");

        }


        /// <summary>
        /// Holds the metadata DataSet, which is created lazily on first access and then reused for
        /// the life of the process.
        /// </summary>
        sealed public class SchemaSingleton : IDisposable
        {
            /// <summary>
            /// The field is volatile so the unlocked null check in Instance sees a fully
            /// constructed object.
            /// </summary>
            static volatile SchemaSingleton instance;      //A static instance of the meta-data.
            static object syncRoot = new Object();        //used for thread synchronization
            DataSet schemaDS;         //a data set representation of the meta data.

            SchemaSingleton()
            {
                Assembly thisExe = Assembly.GetExecutingAssembly();
                string ressourceName = "Vallara.SQLBase.Data.UnifyMetaData.xml";

                using (Stream stream = thisExe.GetManifestResourceStream(ressourceName))
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        schemaDS = new DataSet();
                        schemaDS.ReadXml(streamReader);
                        return;
                    }
                }
            }

            public DataSet SchemaDataSet
            {
                get { return schemaDS; }
            }

            static public SchemaSingleton Instance
            {
                // Double-checked locking takes the lock only while no instance exists, so two
                // threads cannot both build the DataSet.
                get
                {
                    // if instance is null...
                    if (instance == null)
                    {
                        //use a lock to prevent another thread getting in after after the null check
                        lock (syncRoot)
                        {
                            //Make sure its still null and not already created
                            if (instance == null)
                            {
                                //create a new instance of the singleton
                                instance = new SchemaSingleton();
                            }
                        }
                    }
                    return instance;
                }

            }

            public void Dispose()
            {
                Dispose(true);
            }


            /// <summary>
            /// The field is set to null so repeated calls do nothing, but after disposal
            /// SchemaDataSet returns null while Instance keeps the same object.
            /// </summary>
            void Dispose(bool disposing)
            {
                if (schemaDS != null)
                {
                    schemaDS.Dispose();
                    schemaDS = null;
                }
            }
        }
    
  }

}
