/*
 * Builds the schema tables (databases, column and table grants, columns, foreign keys, indexes,
 * primary keys, procedures, tables, views and data types) for the SQLBase provider. Each public
 * Get...SchemaRowset method turns an optional restrictions array into either SQL against the
 * SYSADM/SYSSQL system tables or a "catalog ..." command string, runs it through SQLBaseCommand on
 * the given connection, and copies every reader row into a new DataTable with upper-case column
 * names such as TABLE_SCHEMA. Restrictions are read by a switch on the array's length that falls
 * through from the highest index it handles down to index 1, so the length decides which positions
 * count. GetColumnSchemaRowset is the hub: it combines its own query with type rows from
 * GetTypeSchemaRowset, auto-increment details from GetAutoIncrementInfo and the two GetSQLBaseType
 * converters. Type rows come from SQLBaseCommand.m_DataTypeTable, which is filled once, and the
 * unrestricted type table is cached in the static _sDataTypes.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.ComponentModel;
using Vallara.SQLBase.Data;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.Schema
{
    /// <summary>
    /// Holds only static members and is called with the connection to query, so no state is tied to
    /// an instance; the only shared state is the _sDataTypes cache and
    /// SQLBaseCommand.m_DataTypeTable, both process-wide.
    /// </summary>
    internal class SQLBaseSchema
    {
        /// <summary>
        /// The private constructor blocks instantiation, so every method is reached through the
        /// type name.
        /// </summary>
        private SQLBaseSchema()
        {
        }

        /// <summary>
        /// Doubles every single quote so a restriction value stays inside the quoted literal it is
        /// spliced into; for example it's becomes it''s. A null value throws
        /// NullReferenceException, which is why each caller checks its restriction for null first.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Lists database names from conn.GetDatabaseList() with no query, keeping each name that
        /// contains restriction 0 as a substring. String.Contains is ordinal and case-sensitive, so
        /// a restriction of "DEMO" keeps "DEMODB" and "MYDEMO" but drops "demodb". DESCRIPTION is
        /// always set to an empty string.
        /// </summary>
        public static DataTable GetCatalogSchemaRowset(SQLBaseConnection conn, string[] rgRestrictions)
        {
            List<string> ndb = conn.GetDatabaseList();
            DataTable tdDb = new DataTable("Databases");
            tdDb.Columns.Add(new DataColumn("CATALOG_NAME", typeof(string)));
            tdDb.Columns.Add(new DataColumn("DESCRIPTION", typeof(string)));

            foreach (string dbname in ndb)
            {
                // A null array or a null first entry keeps every name; a non-null array with no
                // elements throws IndexOutOfRangeException here, because index 0 is read without a
                // length check.
                if (rgRestrictions == null || (rgRestrictions[0] == null) || (dbname.Contains(rgRestrictions[0])))
                {
                    DataRow tr = tdDb.NewRow();
                    tr["CATALOG_NAME"] = dbname;
                    tr["DESCRIPTION"] = string.Empty;
                    tdDb.Rows.Add(tr);
                }
            }

            return tdDb;
        }

        /// <summary>
        /// Returns column-level grants by sending a "catalog COLAUTH" command, with filters written
        /// as comma-separated NAME='value' pairs after the keyword rather than as a SQL WHERE
        /// clause. Restriction 5 filters the grantee, 3 the column, 2 the table and 1 the creator;
        /// indexes 0 and 4 are never read.
        /// </summary>
        public static DataTable GetColAuthSchemaRowset(SQLBaseConnection conn, string[] rgRestrictions)
        {
            string sql = "catalog COLAUTH ";

            if (rgRestrictions != null && (rgRestrictions.Length != 0)) 
            {
                bool first = false;

                // The array length picks the entry case and goto falls through to case 2, so lower
                // indexes are always checked. For {null, "SYSADM", "EMP", "SALARY"} (length 4) the
                // command becomes COLNAME='SALARY', then TBNAME='EMP', then CREATOR='SYSADM',
                // joined by commas. A length of 1, or of 7 or more, matches no case, so no filter
                // is written.
                switch (rgRestrictions.Length)
                {
                    case 6:
                        {
                            if (rgRestrictions[5] != null)
                            {
                                // GRANTEE is the first filter the command can get, so it never
                                // needs a leading comma; first records that a pair has been
                                // written so later pairs add ", ".
                                sql += " GRANTEE='" + EscapeLiteral(rgRestrictions[5]) + "'";
                                first = true;
                            }
                        }
                        goto case 5;
                    case 5:
                        goto case 4;
                    case 4:
                        {
                            if (rgRestrictions[3] != null)
                            {
                                if (first)
                                {
                                    sql += ", ";
                                }
                                sql += " COLNAME='" + EscapeLiteral(rgRestrictions[3]) + "'";
                                first = true;
                            }
                        }
                        goto case 3;
                    case 3:
                        {
                            if (rgRestrictions[2] != null)
                            {
                                if (first)
                                {
                                    sql += ", ";
                                }

                                sql += " TBNAME='" + EscapeLiteral(rgRestrictions[2]) + "'";
                                first = true;
                            }
                        }
                        goto case 2;
                    case 2:
                        {
                            if (rgRestrictions[1] != null)
                            {
                                if (first)
                                {
                                    sql += ", ";
                                }
                                sql += " CREATOR='" + EscapeLiteral(rgRestrictions[1]) + "'";
                                first = true;
                            }
                        }
                        break;
                }
            }

            // Unlike the Columns, Index, Tables and Views tables, this table gets no TableName.
            DataTable tdCa = new DataTable();
            tdCa.Columns.Add(new DataColumn("TABLE_CATALOG", typeof(string)));
            tdCa.Columns.Add(new DataColumn("TABLE_SCHEMA", typeof(string)));
            tdCa.Columns.Add(new DataColumn("TABLE_NAME", typeof(string)));
            tdCa.Columns.Add(new DataColumn("COLUMN_NAME", typeof(string)));
            tdCa.Columns.Add(new DataColumn("GRANTEE", typeof(string)));
            using (SQLBaseCommand cmd = new SQLBaseCommand(sql, conn))
            {
                SQLBaseDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    DataRow tr = tdCa.NewRow();
                    tr["TABLE_CATALOG"] = null;
                    // Reader columns are read by position: 0 is the table name, 1 the creator, 3
                    // the grantee and 4 the column name. Column 2 is skipped, and TABLE_CATALOG is
                    // always left empty because no catalog value exists here.
                    tr["TABLE_NAME"] = rd.GetString(0);
                    tr["TABLE_SCHEMA"] = rd.GetString(1);
                    tr["GRANTEE"] = rd.GetString(3);
                    tr["COLUMN_NAME"] = rd.GetString(4);

                    tdCa.Rows.Add(tr);
                }
                rd.Close();
            }
            return tdCa;
        }

        /// <summary>
        /// Builds one row per table column from SYSCOLUMNS joined to the primary- and foreign-key
        /// constraint tables. Restriction 3 filters the column name, 2 the table and 1 the creator;
        /// restriction 0 is ignored. Each row's type name and length are turned into a SQLBaseType,
        /// a DATA_TYPE code and the length and precision columns, with different rules for
        /// character, date/time, long and numeric types.
        /// </summary>
        public static DataTable GetColumnSchemaRowset(SQLBaseConnection conn, string[] rgRestrictions)
        {
            // Both joins are LEFT OUTER, so a column that has no key still yields a row with
            // PKCOLSEQNUM and FKCOLSEQNUM null. A column matched by more than one foreign-key row
            // yields one result row per match. The query has no WHERE clause yet; the restriction
            // switch below adds the first one.
            string sql = "SELECT TBCREATOR, TBNAME, A.NAME, COLNO, COLTYPE, LENGTH, NULLS, SCALE, REMARKS, PKCOLSEQNUM, FKCOLSEQNUM FROM (SYSADM.SYSCOLUMNS A LEFT OUTER JOIN SYSADM.SYSPKCONSTRAINTS B ON A.TBCREATOR = B.CREATOR AND A.TBNAME = B.NAME AND A.NAME = B.COLNAME) LEFT OUTER JOIN SYSADM.SYSFKCONSTRAINTS C ON A.TBCREATOR = C.CREATOR AND A.TBNAME = C.NAME AND A.NAME = C.REFSCOLUMN";

            // The query relies on ANSI join syntax, so a connection without AnsiJoinSyntax is
            // refused with NOT_SUPPORTED before any SQL is built or sent.
            if (!conn.AnsiJoinSyntax)
            {
                throw new SQLBaseException(SQLBaseError.NOT_SUPPORTED, -1);
            }

            if (rgRestrictions != null && (rgRestrictions.Length != 0)) 
            {
                bool first = false;

                // The fall-through writes WHERE before the first filter and AND before each later
                // one. For {null, "SYSADM", "EMP", null} the query gains WHERE TBNAME='EMP' AND
                // TBCREATOR='SYSADM'. A length of 1, or more than 4, adds no filter.
                switch (rgRestrictions.Length)
                {
                    case 4:
                        {
                            if (rgRestrictions[3] != null)
                            {
                                // Restriction 3 is the first filter the query can get, so it
                                // always opens the WHERE clause; the column name is qualified with
                                // A because NAME also exists in the joined constraint tables.
                                sql += " WHERE A.NAME='" + EscapeLiteral(rgRestrictions[3]) + "'";

                                first = true;
                            }
                        }
                        goto case 3;
                    case 3:
                        {
                            if (rgRestrictions[2] != null)
                            {
                                if (first)
                                {
                                    sql += " AND ";
                                }
                                else
                                {
                                    sql += " WHERE ";
                                }
                                sql += " TBNAME='" + EscapeLiteral(rgRestrictions[2]) + "'";

                                first = true;
                            }
                        }
                        goto case 2;
                    case 2:
                        {
                            if (rgRestrictions[1] != null)
                            {
                                if (first)
                                {
                                    sql += " AND ";
                                }
                                else
                                {
                                    sql += " WHERE ";
                                }
                                sql += " TBCREATOR='" + EscapeLiteral(rgRestrictions[1]) + "'";

                                first = true;
                            }
                        }
                        break;
                }
            }

            DataTable tdCo = new DataTable();
            tdCo.TableName = "Columns";
            tdCo.Columns.Add(new DataColumn("TABLE_CATALOG", typeof(string)));
            tdCo.Columns.Add(new DataColumn("TABLE_SCHEMA", typeof(string)));
            tdCo.Columns.Add(new DataColumn("TABLE_NAME", typeof(string)));
            tdCo.Columns.Add(new DataColumn("COLUMN_NAME", typeof(string)));
            tdCo.Columns.Add(new DataColumn("COLUMN_GUID", typeof(Guid)));
            tdCo.Columns.Add(new DataColumn("COLUMN_PROPID", typeof(int)));
            tdCo.Columns.Add(new DataColumn("ORDINAL_POSITION", typeof(int)));
            tdCo.Columns.Add(new DataColumn("COLUMN_HASDEFAULT", typeof(bool)));
            tdCo.Columns.Add(new DataColumn("COLUMN_DEFAULT", typeof(string)));
            tdCo.Columns.Add(new DataColumn("COLUMN_FLAGS", typeof(int)));            
            tdCo.Columns.Add(new DataColumn("IS_NULLABLE", typeof(bool)));
            tdCo.Columns.Add(new DataColumn("DATA_TYPE", typeof(ushort)));
            tdCo.Columns.Add(new DataColumn("TYPE_GUID", typeof(Guid)));
            tdCo.Columns.Add(new DataColumn("CHARACTER_MAXIMUM_LENGTH", typeof(int)));
            tdCo.Columns.Add(new DataColumn("CHARACTER_OCTET_LENGTH", typeof(int)));
            tdCo.Columns.Add(new DataColumn("NUMERIC_PRECISION", typeof(Int16)));
            tdCo.Columns.Add(new DataColumn("NUMERIC_SCALE", typeof(Int16)));
            tdCo.Columns.Add(new DataColumn("DATETIME_PRECISION", typeof(int)));
            tdCo.Columns.Add(new DataColumn("CHARACTER_SET_CATALOG", typeof(string)));
            tdCo.Columns.Add(new DataColumn("CHARACTER_SET_SCHEMA", typeof(string)));
            tdCo.Columns.Add(new DataColumn("CHARACTER_SET_NAME", typeof(string)));
            tdCo.Columns.Add(new DataColumn("DOMAIN_CATALOG", typeof(string)));
            tdCo.Columns.Add(new DataColumn("DOMAIN_NAME", typeof(string)));
            tdCo.Columns.Add(new DataColumn("DESCRIPTION", typeof(string)));

            // These eight columns follow the standard set and are filled by this method from
            // SQLBase catalog values: the provider type, key role and sequence, auto-increment
            // details and internal length.
            tdCo.Columns.Add(new DataColumn("COLUMN_TYPE", typeof(SQLBaseType)));
            tdCo.Columns.Add(new DataColumn("COLUMN_KEY", typeof(SQLBaseKeyType)));
            tdCo.Columns.Add(new DataColumn("COLUMN_KEY_SEQ", typeof(int)));
            tdCo.Columns.Add(new DataColumn("AUTO_INCREMENT", typeof(bool)));
            tdCo.Columns.Add(new DataColumn("AUTO_INCREMENT_START", typeof(int)));
            tdCo.Columns.Add(new DataColumn("AUTO_INCREMENT_STEP", typeof(int)));
            tdCo.Columns.Add(new DataColumn("AUTO_INCREMENT_NEXT", typeof(int)));
            tdCo.Columns.Add(new DataColumn("INTERNAL_LENGTH", typeof(int)));
            
            

            using (SQLBaseCommand cmd = new SQLBaseCommand(sql, conn))
            {
                SQLBaseDataReader rd = cmd.ExecuteReader();

                // Loads the full type table once before the loop; the two null restrictions filter
                // nothing and return a new table rather than the cached one. It is the fallback
                // used when the per-row lookup by type name below finds no row.
                DataTable types = GetTypeSchemaRowset(conn, new string[2]);
                DataRow matchingType = null;
                while (rd.Read())
                {
                    DataRow tr = tdCo.NewRow();
                    tr["TABLE_CATALOG"] = null;
                    tr["TABLE_SCHEMA"] = rd.GetString(0);
                    tr["TABLE_NAME"] = rd.GetString(1);
                    tr["COLUMN_NAME"] = rd.GetString(2);
                    tr["ORDINAL_POSITION"]= rd.GetInt32(3);


                    // Index 4 is the SYSCOLUMNS type name and 5 its length. The name and length
                    // give a SQLBaseType, the enum's description text gives the type name used in
                    // the type table, and that name gives the DATA_TYPE code. An unknown type name
                    // throws from GetSQLBaseType and ends the whole call.
                    string type = rd.GetString(4);
                    int size = rd.GetInt32(5);

                    SQLBaseType stype = GetSQLBaseType(type, size);

                    string textType = GetSQLBaseType(stype);

                    tr["DATA_TYPE"] = GetDbTypeForSQLBaseType(textType);
                    tr["CHARACTER_MAXIMUM_LENGTH"] = size;
                    // Every length-like column starts as the raw catalog length; the type-category
                    // branches below then replace or clear the ones that do not apply, so this
                    // only survives for cases a branch leaves alone.
                    tr["NUMERIC_PRECISION"] = tr["CHARACTER_OCTET_LENGTH"] = tr["CHARACTER_MAXIMUM_LENGTH"];
                    tr["INTERNAL_LENGTH"] = tr["CHARACTER_MAXIMUM_LENGTH"];
                    tr["COLUMN_TYPE"] = stype;
                    tr["AUTO_INCREMENT"] = false;

                    string nulls = rd.GetString(6);
                    if (nulls.CompareTo("Y") == 0)
                    {
                        tr["IS_NULLABLE"] = true;
                        tr["COLUMN_HASDEFAULT"] = false;
                    }
                    else 
                    {
                        tr["COLUMN_HASDEFAULT"] = false;
                        tr["IS_NULLABLE"] = false;

                        if (nulls.CompareTo("I") == 0)
                        {
                            tr["AUTO_INCREMENT"] = true;                            
                            int seed, step, next;
                            string table_schema = tr["TABLE_SCHEMA"].ToString(),
                                    table_name = tr["TABLE_NAME"].ToString();
                            try
                            {
                                // Asks the server for the column's seed, step and next value by
                                // table schema and name. If the reply carries an error code, all
                                // three come back as 0 rather than as an exception.
                                GetAutoIncrementInfo(conn, table_schema, table_name, out seed, out step, out next);
                                tr["AUTO_INCREMENT_START"] = seed;
                                tr["AUTO_INCREMENT_STEP"] = step;
                                tr["AUTO_INCREMENT_NEXT"] = next;
                            }
                            catch (SQLBaseException)
                            {
                                // A SQLBaseException from the lookup propagates only when the
                                // server version number is above 12100. At or below that number it
                                // is swallowed and AUTO_INCREMENT_START, STEP and NEXT stay empty,
                                // while AUTO_INCREMENT is still true.
                                if (conn.Version.VersionNumber > 12100)
                                {                                      
                                    throw;
                                }
                            }
                        }
                        else if (nulls.CompareTo("D") == 0)
                        {
                            tr["COLUMN_HASDEFAULT"] = true;
                        }
                    }

                    // Primary-key membership is checked first, so a column that has both a primary
                    // and a foreign key sequence number is reported as Primary with its
                    // primary-key position. COLUMN_KEY_SEQ stays empty for key type None.
                    tr["COLUMN_KEY"] = SQLBaseKeyType.None;

                    if (!rd.IsDBNull(9))
                    {
                        tr["COLUMN_KEY"] = SQLBaseKeyType.Primary;
                        tr["COLUMN_KEY_SEQ"] = rd.GetInt16(9);
                    }
                    else if (!rd.IsDBNull(10))
                    {
                        tr["COLUMN_KEY"] = SQLBaseKeyType.Foreign;
                        tr["COLUMN_KEY_SEQ"] = rd.GetInt16(10);
                    }

                    // SCALE is written for every column here, and the character and date/time
                    // branches below clear it again.
                    tr["NUMERIC_SCALE"] = rd.GetInt16(7);
                    if (!rd.IsDBNull(8))
                    {
                        tr["DESCRIPTION"] = rd.GetString(8);
                    }

                    try
                    {
                        // Looks up the type-table row whose TYPE_NAME matches this column's type
                        // description. When no row matches, Rows[0] throws and the catch instead
                        // scans the preloaded types table for the first row with the same
                        // COLUMN_TYPE. The row found supplies COLUMN_SIZE for the date/time and
                        // numeric branches.
                        matchingType = GetTypeSchemaRowset(conn, new string[] { null, null, GetSQLBaseType((SQLBaseType)tr["COLUMN_TYPE"]) }).Rows[0];
                    }
                    catch { 
                        foreach (DataRow typerow in types.Rows)
                        {
                            if (((SQLBaseType)typerow["COLUMN_TYPE"]) == ((SQLBaseType)tr["COLUMN_TYPE"]))
                            {
                                matchingType = typerow;
                                break;
                            }
                        }
                    }

                    // Character types keep only length columns: precision, scale, datetime
                    // precision and internal length are cleared, and both length columns take the
                    // declared length.
                    if (((SQLBaseType)tr["COLUMN_TYPE"]).Equals(SQLBaseType.Char) ||
                        ((SQLBaseType)tr["COLUMN_TYPE"]).Equals(SQLBaseType.Varchar) ||
                        ((SQLBaseType)tr["COLUMN_TYPE"]).Equals(SQLBaseType.NChar) ||
                        ((SQLBaseType)tr["COLUMN_TYPE"]).Equals(SQLBaseType.NVarchar))
                    {

                        tr["NUMERIC_PRECISION"] = DBNull.Value;
                        tr["NUMERIC_SCALE"] = DBNull.Value;
                        tr["DATETIME_PRECISION"] = DBNull.Value;
                        tr["INTERNAL_LENGTH"] = DBNull.Value;

                        // The length is read again from reader column 5 as Int16 and becomes both
                        // the character count and the byte count.
                        tr["CHARACTER_MAXIMUM_LENGTH"] = tr["CHARACTER_OCTET_LENGTH"] = rd.GetInt16(5);

                        if (((SQLBaseType)tr["COLUMN_TYPE"]).Equals(SQLBaseType.NChar) || ((SQLBaseType)tr["COLUMN_TYPE"]).Equals(SQLBaseType.NVarchar))
                        {
                            // National character types count two bytes per character, so an
                            // NCHAR(20) column reports CHARACTER_MAXIMUM_LENGTH 20 and
                            // CHARACTER_OCTET_LENGTH 40.
                            tr["CHARACTER_OCTET_LENGTH"] = (int)tr["CHARACTER_OCTET_LENGTH"] * 2;
                        }
                    }
                    else if (((SQLBaseType)tr["COLUMN_TYPE"]).Equals((SQLBaseType.Date)) ||
                        ((SQLBaseType)tr["COLUMN_TYPE"]).Equals((SQLBaseType.Time)) ||
                        ((SQLBaseType)tr["COLUMN_TYPE"]).Equals((SQLBaseType.Timestamp)))
                    {
                        tr["NUMERIC_PRECISION"] = DBNull.Value;
                        tr["NUMERIC_SCALE"] = DBNull.Value;
                        // Date and time types take their display length from the matched type
                        // row's COLUMN_SIZE rather than from the catalog length, and every one of
                        // them, including DATE and TIME, gets a datetime precision of 26.
                        tr["CHARACTER_MAXIMUM_LENGTH"] = matchingType["COLUMN_SIZE"];
                        tr["CHARACTER_OCTET_LENGTH"] = matchingType["COLUMN_SIZE"];
                        tr["DATETIME_PRECISION"] = 26; //Precision of TimeStamp
                    }
                    else if (((SQLBaseType)tr["COLUMN_TYPE"]).Equals(SQLBaseType.LongVarbinary) ||
                        ((SQLBaseType)tr["COLUMN_TYPE"]).Equals(SQLBaseType.LongVarchar) ||
                        ((SQLBaseType)tr["COLUMN_TYPE"]).Equals(SQLBaseType.LongNVarchar))
                    {
                        // Long types report 0 for both length columns and no precision or scale.
                        // INTERNAL_LENGTH keeps the raw catalog length written earlier.
                        tr["NUMERIC_PRECISION"] = DBNull.Value;
                        tr["NUMERIC_SCALE"] = DBNull.Value;
                        tr["CHARACTER_MAXIMUM_LENGTH"] = 0;
                        tr["CHARACTER_OCTET_LENGTH"] = 0;
                        tr["DATETIME_PRECISION"] = DBNull.Value;

                    }
                    else
                    {
                        // Numeric and every other remaining type have no character lengths or
                        // datetime precision.
                        tr["CHARACTER_MAXIMUM_LENGTH"] = DBNull.Value;
                        tr["CHARACTER_OCTET_LENGTH"] = DBNull.Value;
                        tr["DATETIME_PRECISION"] = DBNull.Value;

                        // DECIMAL keeps the catalog length as NUMERIC_PRECISION and drops
                        // INTERNAL_LENGTH. Every other numeric type keeps the catalog length as
                        // INTERNAL_LENGTH and takes its precision from the type row's COLUMN_SIZE,
                        // so an INTEGER column reports the type's precision rather than its stored
                        // length.
                        if (((SQLBaseType)tr["COLUMN_TYPE"]).Equals(SQLBaseType.Decimal))
                        {
                            tr["INTERNAL_LENGTH"] = DBNull.Value;
                        }
                        else
                        {
                            tr["NUMERIC_PRECISION"] = matchingType["COLUMN_SIZE"];
                        }
                    }


                    tdCo.Rows.Add(tr);
                }
                rd.Close();
            }
            return tdCo;
        }

        /// <summary>
        /// Lists foreign-key columns by joining SYSFKCONSTRAINTS to SYSTABCONSTRAINTS on constraint
        /// and table name. Each row pairs one referencing column (the FK side) with the column it
        /// references (the PK side). Restrictions 1 and 2 filter the referenced table's creator and
        /// name, and 4 and 5 filter the referencing table's creator and name; 0 and 3 are ignored.
        /// </summary>
        public static DataTable GetForeignKeySchemaRowset(SQLBaseConnection conn, string[] rgRestrictions)
        {
            // The base query already has a WHERE clause, so every restriction below is appended
            // with AND and no first flag is needed.
            string sql = " select a.creator as creator, a.name as name, fkcolseqnum, refscolumn, refdtbcreator, refdtbname, refdcolumn, a.constraint as constraint, deleterule from sysadm.sysfkconstraints a, sysadm.systabconstraints b where a.constraint = b.constraint and a.name = b.name";

            if (rgRestrictions != null && (rgRestrictions.Length != 0)) 
            {
                // For {null, "SYSADM", "DEPT", null, null, "EMP"} the query gains A.NAME='EMP',
                // REFDTBNAME='DEPT' and REFDTBCREATOR='SYSADM', which finds the keys in EMP that
                // reference SYSADM.DEPT. Lengths 1 and 7 or more add no filter.
                switch (rgRestrictions.Length)
                {
                    case 6:
                        {
                            if (rgRestrictions[5] != null)
                            {
                                sql += " AND A.NAME='" + EscapeLiteral(rgRestrictions[5]) + "'";
                            }
                        }
                        goto case 5;
                    case 5:
                        {
                            if (rgRestrictions[4] != null)
                            {
                                sql += " AND ";
                                sql += " A.CREATOR='" + EscapeLiteral(rgRestrictions[4]) + "'";
                            }
                        }
                        goto case 4;
                    // Index 3 has no filter, so case 4 goes straight to case 3.
                    case 4:
                        goto case 3;
                    case 3:
                        {
                            if (rgRestrictions[2] != null)
                            {
                                sql += " AND ";
                                sql += " REFDTBNAME='" + EscapeLiteral(rgRestrictions[2]) + "'";
                            }
                        }
                        goto case 2;
                    case 2:
                        {
                            if (rgRestrictions[1] != null)
                            {
                                sql += " AND ";
                                sql += " REFDTBCREATOR='" + EscapeLiteral(rgRestrictions[1]) + "'";
                            }

                        }
                        break;
                }
            }

            DataTable tdFk = new DataTable();
            tdFk.Columns.Add(new DataColumn("PK_TABLE_CATALOG", typeof(string)));
            tdFk.Columns.Add(new DataColumn("PK_TABLE_SCHEMA", typeof(string)));
            tdFk.Columns.Add(new DataColumn("PK_TABLE_NAME", typeof(string)));
            tdFk.Columns.Add(new DataColumn("PK_COLUMN_NAME", typeof(string)));
            tdFk.Columns.Add(new DataColumn("PK_COLUMN_GUID", typeof(Guid)));
            tdFk.Columns.Add(new DataColumn("PK_COLUMN_PROPID", typeof(int)));
            tdFk.Columns.Add(new DataColumn("FK_TABLE_CATALOG", typeof(string)));
            tdFk.Columns.Add(new DataColumn("FK_TABLE_SCHEMA", typeof(string)));
            tdFk.Columns.Add(new DataColumn("FK_TABLE_NAME", typeof(string)));
            tdFk.Columns.Add(new DataColumn("FK_COLUMN_NAME", typeof(string)));
            tdFk.Columns.Add(new DataColumn("FK_COLUMN_GUID", typeof(Guid)));
            tdFk.Columns.Add(new DataColumn("FK_COLUMN_PROPID", typeof(int)));
            tdFk.Columns.Add(new DataColumn("ORDINAL", typeof(int)));
            tdFk.Columns.Add(new DataColumn("UPDATE", typeof(string)));
            tdFk.Columns.Add(new DataColumn("DELETE_RULE", typeof(string)));
            tdFk.Columns.Add(new DataColumn("PK_NAME", typeof(string)));
            tdFk.Columns.Add(new DataColumn("FK_NAME", typeof(string)));
            tdFk.Columns.Add(new DataColumn("DEFERRABILITY", typeof(Int16)));

            using (SQLBaseCommand cmd = new SQLBaseCommand(sql, conn))
            {
                SQLBaseDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    // Reader column 8 holds a one-letter delete rule: C becomes CASCADE, N becomes
                    // SET NULL and R becomes NO ACTION. Any other code is copied unchanged.
                    string delrule = rd.GetString(8);
                    if (delrule.CompareTo("C") == 0)
                    {
                        delrule = "CASCADE";
                    }
                    else if (delrule.CompareTo("N") == 0)
                    {
                        delrule = "SET NULL";
                    }
                    else if (delrule.CompareTo("R") == 0)
                    {
                        delrule = "NO ACTION";
                    }

                    // Reader columns 0, 1 and 3 describe the referencing table and column, and 4,
                    // 5 and 6 the referenced one. FKCOLSEQNUM becomes ORDINAL and the constraint
                    // name becomes FK_NAME. PK_NAME is set to null, and UPDATE, DEFERRABILITY and
                    // the GUID and PROPID columns are never written.
                    DataRow tr = tdFk.NewRow();
                    tr["PK_TABLE_CATALOG"] = null;
                    tr["FK_TABLE_CATALOG"] = null;
                    tr["PK_NAME"] = null;
                    tr["FK_TABLE_SCHEMA"] = rd.GetString(0);
                    tr["FK_TABLE_NAME"] = rd.GetString(1);
                    tr["ORDINAL"] = rd.GetInt32(2);
                    tr["FK_COLUMN_NAME"] = rd.GetString(3);
                    tr["PK_TABLE_SCHEMA"] = rd.GetString(4);
                    tr["PK_TABLE_NAME"] = rd.GetString(5);
                    tr["PK_COLUMN_NAME"] = rd.GetString(6);
                    tr["DELETE_RULE"] = delrule;
                    tr["FK_NAME"] = rd.GetString(7);

                    tdFk.Rows.Add(tr);
                }
                rd.Close();
            }
            return tdFk;
        }

        /// <summary>
        /// Lists one row per index column, taken from SYSINDEXES joined to SYSKEYS and to the
        /// primary-key constraints. Only rows with SYSTEM='N' are read. Restriction 4 filters the
        /// table name, 2 the index name and 1 the table creator; 0 and 3 are ignored.
        /// </summary>
        public static DataTable GetIndexSchemaRowset(SQLBaseConnection conn, string[] rgRestrictions)
        {
            // The join to SYSPKCONSTRAINTS matches on table, column and creator, so its
            // PKCOLSEQNUM is non-null only for index columns that belong to the table's primary
            // key. The WHERE clause repeats the index-to-key match, so the AND filters below can
            // be appended directly.
            string sql = "SELECT tbcreator,tbname,ixcreator,ixname,ixtype,uniquerule,b.colname,ordering,colseq,colcount,clusterrule,pkcolseqnum FROM (syssql.sysindexes a left outer join syssql.syskeys b ON a.name=b.ixname AND a.creator=b.ixcreator AND system='N' left outer join sysadm.syspkconstraints c on a.tbname = c.name and b.colname = c.colname and a.creator = c.creator) WHERE a.name=ixname AND a.creator=ixcreator AND system='N' ";

            // Like the column rowset, this query needs ANSI join syntax and refuses other
            // connections before running any SQL.
            if (!conn.AnsiJoinSyntax)
            {
                throw new SQLBaseException(SQLBaseError.NOT_SUPPORTED, -1);
            }            

            if (rgRestrictions != null && (rgRestrictions.Length != 0)) 
            {
                // Lengths 1 and 6 or more add no filter; case 4 only passes through because index
                // 3 has no filter.
                switch (rgRestrictions.Length)
                {
                    case 5:
                        {
                            if (rgRestrictions[4] != null)
                            {
                                sql += " AND TBNAME='" + EscapeLiteral(rgRestrictions[4]) + "'";
                            }
                        }
                        goto case 4;
                    case 4:
                        goto case 3;
                    case 3:
                        {
                            if (rgRestrictions[2] != null)
                            {
                                sql += " AND IXNAME='" + EscapeLiteral(rgRestrictions[2]) + "'";
                            }
                        }
                        goto case 2;
                    case 2:
                        {
                            if (rgRestrictions[1] != null)
                            {
                                sql += " AND TBCREATOR='" + EscapeLiteral(rgRestrictions[1]) + "'";
                            }
                        }
                        break;
                }
            }

            // ORDER BY comes after every filter because it must close the statement. It sorts by
            // the first, second and sixth selected columns: table creator, table name and unique
            // rule.
            sql += " ORDER BY 1, 2, 6";

            DataTable tdIx = new DataTable();
            tdIx.TableName = "Index";
            tdIx.Columns.Add(new DataColumn("TABLE_CATALOG", typeof(string)));
            tdIx.Columns.Add(new DataColumn("TABLE_SCHEMA", typeof(string)));
            tdIx.Columns.Add(new DataColumn("TABLE_NAME", typeof(string)));
            tdIx.Columns.Add(new DataColumn("INDEX_CATALOG", typeof(string)));
            tdIx.Columns.Add(new DataColumn("INDEX_SCHEMA", typeof(string)));
            tdIx.Columns.Add(new DataColumn("INDEX_NAME", typeof(string)));
            tdIx.Columns.Add(new DataColumn("PRIMARY_KEY", typeof(bool)));
            tdIx.Columns.Add(new DataColumn("UNIQUE", typeof(bool)));
            tdIx.Columns.Add(new DataColumn("CLUSTERED", typeof(bool)));
            tdIx.Columns.Add(new DataColumn("TYPE", typeof(int)));
            tdIx.Columns.Add(new DataColumn("ORDINAL_POSITION", typeof(long)));
            tdIx.Columns.Add(new DataColumn("COLUMN_NAME", typeof(string)));
            tdIx.Columns.Add(new DataColumn("COLLATION", typeof(Int16)));
            tdIx.Columns.Add(new DataColumn("CARDINALITY", typeof(long)));

            using (SQLBaseCommand cmd = new SQLBaseCommand(sql, conn))
            {
                SQLBaseDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    DataRow tr = tdIx.NewRow();
                    tr["TABLE_CATALOG"] = null;
                    tr["TABLE_SCHEMA"] = rd.GetString(0);
                    tr["TABLE_NAME"] = rd.GetString(1);
                    tr["INDEX_CATALOG"] = null;
                    tr["INDEX_SCHEMA"] = rd.GetString(2);
                    tr["INDEX_NAME"] = rd.GetString(3);
                    
                    // Index type B becomes the B-tree constant and H the hash constant; any other
                    // code becomes OTHER.
                    string type = rd.GetString(4);
                    if (type == "B")
                    {
                        tr["TYPE"] = DBConstant.DBPROPVAL_IT.BTREE;
                    }
                    else if (type == "H")
                    {
                        tr["TYPE"] = DBConstant.DBPROPVAL_IT.HASH;
                    }
                    else
                    {
                        tr["TYPE"] = DBConstant.DBPROPVAL_IT.OTHER;
                    }

                    // UNIQUE is true only for the unique rule U; CLUSTERED, below, is true only
                    // for the cluster rule C.
                    tr["UNIQUE"] = (rd.GetString(5) == "U");
                    tr["COLUMN_NAME"] = rd.GetString(6);
                    
                    // Ordering A or D becomes an ascending or descending collation; any other code
                    // leaves COLLATION empty.
                    string collation = rd.GetString(7);
                    if (collation == "A")
                    {
                        tr["COLLATION"] = DBConstant.DB_COLLATION.ASC;
                    }
                    else if (collation == "D")
                    {
                        tr["COLLATION"] = DBConstant.DB_COLLATION.DESC;
                    }
                    // The key's column sequence becomes ORDINAL_POSITION, and the index's column
                    // count is what fills CARDINALITY.
                    tr["ORDINAL_POSITION"] = rd.GetInt64(8);
                    tr["CARDINALITY"] = rd.GetInt64(9);
                    tr["CLUSTERED"] = (rd.GetString(10) == "C");
                    // PRIMARY_KEY is decided per row, so it is true exactly when this index column
                    // also appears in the table's primary-key constraint.
                    tr["PRIMARY_KEY"] = !rd.IsDBNull(11);
                    tdIx.Rows.Add(tr);
                }
                rd.Close();
            }
            return tdIx;
        }

        /// <summary>
        /// Lists primary-key columns from SYSPKCONSTRAINTS with their position in the key.
        /// Restriction 2 filters the table name and 1 the creator; restriction 0 is ignored.
        /// </summary>
        public static DataTable GetPrimaryKeySchemaRowset(SQLBaseConnection conn, string[] rgRestrictions)
        {
            string sql = " select creator, name, colname, pkcolseqnum from sysadm.syspkconstraints ";

            if (rgRestrictions != null && (rgRestrictions.Length != 0)) 
            {
                bool first = false;

                // For {null, "SYSADM", "EMP"} the query ends with WHERE NAME='EMP' AND
                // CREATOR='SYSADM'. Lengths 1 and 4 or more match no case, so every primary key is
                // returned.
                switch (rgRestrictions.Length)
                {
                    case 3:
                        {
                            if (rgRestrictions[2] != null)
                            {
                                sql += " WHERE NAME='" + EscapeLiteral(rgRestrictions[2]) + "'";

                                first = true;
                            }
                        }
                        goto case 2;
                    case 2:
                        {
                            if (rgRestrictions[1] != null)
                            {
                                if (first)
                                {
                                    sql += " AND ";
                                }
                                else
                                {
                                    sql += " WHERE ";
                                }
                                sql += " CREATOR='" + EscapeLiteral(rgRestrictions[1]) + "'";
                            }
                        }
                        break;
                }
            }

            // Reader columns map in order: creator to TABLE_SCHEMA, name to TABLE_NAME, column
            // name to COLUMN_NAME and the key sequence to ORDINAL.
            DataTable tdPk = new DataTable();
            tdPk.Columns.Add(new DataColumn("TABLE_CATALOG", typeof(string)));
            tdPk.Columns.Add(new DataColumn("TABLE_SCHEMA", typeof(string)));
            tdPk.Columns.Add(new DataColumn("TABLE_NAME", typeof(string)));
            tdPk.Columns.Add(new DataColumn("COLUMN_NAME", typeof(string)));
            tdPk.Columns.Add(new DataColumn("ORDINAL", typeof(int)));

            using (SQLBaseCommand cmd = new SQLBaseCommand(sql, conn))
            {
                SQLBaseDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    DataRow tr = tdPk.NewRow();
                    tr["TABLE_CATALOG"] = null;
                    tr["TABLE_SCHEMA"] = rd.GetString(0);
                    tr["TABLE_NAME"] = rd.GetString(1);
                    tr["COLUMN_NAME"] = rd.GetString(2);
                    tr["ORDINAL"] = rd.GetInt32(3);

                    tdPk.Rows.Add(tr);
                }
                rd.Close();
            }
            return tdPk;
        }

        /// <summary>
        /// Lists stored procedures from SYSCOMMANDS rows of type P, including each procedure's full
        /// text. Restriction 2 filters the name and 1 the creator; 0 and 3 are ignored.
        /// </summary>
        public static DataTable GetProcedureSchemaRowset(SQLBaseConnection conn, string[] rgRestrictions)
        {
            // The base query already filters on TYPE='P', so each restriction is added with AND.
            string sql = " SELECT NAME, CREATOR, TEXT FROM SYSSQL.SYSCOMMANDS WHERE TYPE='P' ";

            if (rgRestrictions != null && (rgRestrictions.Length != 0)) 
            {
                // Case 4 only passes through to case 3, and lengths 1 and 5 or more add no filter.
                switch (rgRestrictions.Length)
                {
                    case 4:
                        goto case 3;
                    case 3:
                        {
                            if (rgRestrictions[2] != null)
                            {
                                sql += " AND NAME='" + EscapeLiteral(rgRestrictions[2]) + "'";
                            }
                        }
                        goto case 2;
                    case 2:
                        {
                            if (rgRestrictions[1] != null)
                            {
                                sql += " AND CREATOR='" + EscapeLiteral(rgRestrictions[1]) + "'";
                            }
                        }
                        break;
                }
            }

            DataTable tdPr = new DataTable();
            tdPr.Columns.Add(new DataColumn("PROCEDURE_CATALOG", typeof(string)));  
            tdPr.Columns.Add(new DataColumn("PROCEDURE_SCHEMA", typeof(string)));
            tdPr.Columns.Add(new DataColumn("PROCEDURE_NAME", typeof(string)));
            tdPr.Columns.Add(new DataColumn("PROCEDURE_DEFINITION", typeof(string)));
            tdPr.Columns.Add(new DataColumn("PROCEDURE_TYPE", typeof(Int16)));

            using (SQLBaseCommand cmd = new SQLBaseCommand(sql, conn))
            {
                SQLBaseDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    DataRow tr = tdPr.NewRow();
                    tr["PROCEDURE_CATALOG"] = null;
                    tr["PROCEDURE_NAME"] = rd.GetString(0);
                    tr["PROCEDURE_SCHEMA"] = rd.GetString(1);

                    // Reads the TEXT column in two steps: following the ADO.NET GetChars
                    // convention, calling it with a null buffer returns the total length, which
                    // sizes the array for the second call that copies the whole text from offset
                    // 0.
                    Int64 totChars = rd.GetChars(2, 0, null, 0, 0);
                    char[] charbuf = new char[totChars];
                    totChars = rd.GetChars(2, 0, charbuf, 0, (int)totChars);

                    StringBuilder sb = new StringBuilder();
                    sb.Append(charbuf);

                    tr["PROCEDURE_DEFINITION"] = sb.ToString();
                    // Every row is reported with the same procedure type value, 2, since the query
                    // only reads type P commands.
                    tr["PROCEDURE_TYPE"] = 2;
                    tdPr.Rows.Add(tr);               
                }
                rd.Close();
            }
            return tdPr;
        }

        /// <summary>
        /// Returns table-level grants through a "catalog tabauth" command whose filters are
        /// comma-separated pairs. Restriction 4 filters the grantee, 2 the table and 1 the creator;
        /// 0 and 3 are ignored.
        /// </summary>
        public static DataTable GetTabAuthSchemaRowset(SQLBaseConnection conn, string[] rgRestrictions)
        {
            string sql = "catalog tabauth ";

            if (rgRestrictions != null && (rgRestrictions.Length != 0)) 
            {
                bool first = false;

                // GRANTEE is written first with no leading comma; each later pair adds ", " once
                // first is set. Lengths 1 and 6 or more write no filter.
                switch (rgRestrictions.Length)
                {
                    case 5:
                        if (rgRestrictions[4] != null)
                        {
                            sql += " GRANTEE='" + EscapeLiteral(rgRestrictions[4]) + "'";

                            first = true;
                        }
                        goto case 4;
                    case 4:
                        goto case 3;

                    case 3:
                        if (rgRestrictions[2] != null)
                        {
                            if (first)
                            {
                                sql += ", ";
                            }

                            sql += " TBNAME='" + EscapeLiteral(rgRestrictions[2]) + "'";
                            first = true;
                        }
                        goto case 2;

                    case 2:
                        if (rgRestrictions[1] != null)
                        {
                            if (first)
                            {
                                sql += ", ";
                            }
                            
                            sql += " CREATOR='" + EscapeLiteral(rgRestrictions[1]) + "'";
                            first = true;
                        }
                        break;
                }
            }

            DataTable tdTa = new DataTable();
            tdTa.Columns.Add(new DataColumn("TABLE_CATALOG", typeof(string)));
            tdTa.Columns.Add(new DataColumn("TABLE_SCHEMA", typeof(string)));
            tdTa.Columns.Add(new DataColumn("TABLE_NAME", typeof(string)));
            tdTa.Columns.Add(new DataColumn("GRANTEE", typeof(string)));

            using (SQLBaseCommand cmd = new SQLBaseCommand(sql, conn))
            {
                SQLBaseDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    DataRow tr = tdTa.NewRow();
                    tr["TABLE_CATALOG"] = null;
                    // The reply's columns are table name, creator and grantee, in that order.
                    tr["TABLE_NAME"] = rd.GetString(0);
                    tr["TABLE_SCHEMA"] = rd.GetString(1);
                    tr["GRANTEE"] = rd.GetString(2);
                    tdTa.Rows.Add(tr);
                }
                rd.Close();
            }
            return tdTa;
        }

        /// <summary>
        /// Lists tables and views through a "catalog table" command, ending the command with a
        /// select list that names the catalog columns to return. Restriction 3 filters the type, 2
        /// the table name and 1 the creator.
        /// </summary>
        public static DataTable GetTableInfoSchemaRowset(SQLBaseConnection conn, string[] rgRestrictions)
        {
            string sql = "";

            if (rgRestrictions != null && (rgRestrictions.Length != 0))
            {
                // The command keyword is written only once the restriction array is known to be
                // non-empty; the else branch below writes its own complete command.
                sql += " catalog table ";

                bool first = false;

                // For {null, "SYSADM", "EMP", "TABLE"} the command becomes catalog table TYPE='T',
                // TBNAME='EMP', CREATOR='SYSADM' followed by the select list. A length of 1, or
                // more than 4, reaches default, which appends only the select list and so adds no
                // filter.
                switch (rgRestrictions.Length)
                {
                    case 4:
                        if (rgRestrictions[3] != null)
                        {
                            // Only TABLE, SYSTEM TABLE and VIEW are translated. Any other non-null
                            // value writes no TYPE filter and leaves first unset.
                            if (rgRestrictions[3].CompareTo("TABLE") == 0)
                            {
                                sql += " TYPE='T' ";
                                first = true;
                            }
                            else if (rgRestrictions[3].CompareTo("SYSTEM TABLE") == 0)
                            {
                                sql += " TYPE='S' ";
                                first = true;
                            }
                            else if (rgRestrictions[3].CompareTo("VIEW") == 0)
                            {
                                sql += " TYPE='V'";
                                first = true;
                            }
                        }
                        goto case 3;
                    case 3:
                        if (rgRestrictions[2] != null)
                        {
                            if (first)
                            {
                                sql += ", ";
                            }

                            sql += " TBNAME='" + EscapeLiteral(rgRestrictions[2]) + "'";

                            first = true;
                        }
                        goto case 2;
                    case 2:
                        if (rgRestrictions[1] != null)
                        {
                            if (first)
                            {
                                sql += ", ";
                            }

                            sql += " CREATOR='" + EscapeLiteral(rgRestrictions[1]) + "'";

                            first = true;
                        }
                        // Every path ends in case 0, so the select list is appended last whatever
                        // the length.
                        goto case 1;
                    case 1:
                    default:
                        goto case 0;
                    case 0:
                        {
                            sql += " select CREATOR, TBNAME, TYPE, COLCOUNT, REMARKS ";
                        }
                        break;
                }
            }
            else
            {
                // With no restrictions, or an empty array, the command uses TYPE='TSV' instead of
                // any type filter.
                sql += " catalog table TYPE='TSV' select CREATOR, TBNAME, TYPE, COLCOUNT, REMARKS ";
            }

            DataTable tdTa = new DataTable();
            tdTa.Columns.Add(new DataColumn("TABLE_CATALOG", typeof(string)));
            tdTa.Columns.Add(new DataColumn("TABLE_SCHEMA", typeof(string)));
            tdTa.Columns.Add(new DataColumn("TABLE_NAME", typeof(string)));
            tdTa.Columns.Add(new DataColumn("TABLE_TYPE", typeof(string)));
            tdTa.Columns.Add(new DataColumn("CARDINALITY", typeof(long)));
            tdTa.Columns.Add(new DataColumn("DESCRIPTION", typeof(string)));

            using (SQLBaseCommand cmd = new SQLBaseCommand(sql, conn))
            {
                SQLBaseDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    DataRow tr = tdTa.NewRow();
                    tr["TABLE_CATALOG"] = null;
                    tr["TABLE_SCHEMA"] = rd.GetString(0);
                    tr["TABLE_NAME"] = rd.GetString(1);
                    // Type codes V, T and S become VIEW, TABLE and SYSTEM TABLE; any other code
                    // leaves TABLE_TYPE empty.
                    string type = rd.GetString(2);
                    if (type.CompareTo("V") == 0)
                    {
                        tr["TABLE_TYPE"] = "VIEW";
                    }
                    else if (type.CompareTo("T") == 0)
                    {
                        tr["TABLE_TYPE"] = "TABLE";
                    }
                    else if (type.CompareTo("S") == 0)
                    {
                        tr["TABLE_TYPE"] = "SYSTEM TABLE";
                    }
                    // The COLCOUNT value is what fills CARDINALITY, and a null REMARKS leaves
                    // DESCRIPTION empty.
                    tr["CARDINALITY"] = rd.GetInt64(3);
                    if (!rd.IsDBNull(4))
                    {
                        tr["DESCRIPTION"] = rd.GetString(4);
                    }
                    tdTa.Rows.Add(tr);
                }
                rd.Close();
            }
            return tdTa;
        }

        /// <summary>
        /// Lists tables, views and synonyms with two queries: one on SYSTABLES, the other on
        /// SYSSYNONYMS. Their rows are added to one table, table and view rows first. Restriction 3
        /// picks the object type, and restrictions 2 and 1 (name and creator) filter both queries;
        /// restriction 0 is ignored.
        /// </summary>
        public static DataTable GetTableSchemaRowset(SQLBaseConnection conn, string[] rgRestrictions)
        {
            // These flags decide which of the two queries run. A type restriction of TABLE, USER
            // TABLE, SYSTEM TABLE or VIEW turns off the synonym query; SYNONYM turns off the table
            // query.
            bool bSynonyms = true, bTabViews = true;
            string sql = "select creator, name, type, system, remarks from syssql.systables ";
            // The synonym query gets its own WHERE bookkeeping through synFirst, since the type
            // filter never applies to it.
            string synsql = "select creator, name from syssql.syssynonyms ";

            if (rgRestrictions != null && (rgRestrictions.Length != 0)) 
            {
                bool first = false, synFirst = false;

                switch (rgRestrictions.Length)
                {
                    case 4:
                        if (rgRestrictions[3] != null)
                        {
                            // TABLE keeps every type T row, system or not, while USER TABLE and
                            // SYSTEM TABLE narrow on the SYSTEM flag. The rows themselves are
                            // labelled by that flag below, so a TABLE request can return rows
                            // labelled SYSTEM TABLE.
                            if (rgRestrictions[3].CompareTo("TABLE") == 0)
                            {
                                sql += " WHERE TYPE='T' ";
                                bSynonyms = false;
                                first = true;
                            }
                            else if (rgRestrictions[3].CompareTo("USER TABLE") == 0)
                            {
                                sql += " WHERE TYPE='T' AND SYSTEM='N' ";
                                bSynonyms = false;
                                first = true;
                            }
                            else if (rgRestrictions[3].CompareTo("SYSTEM TABLE") == 0)
                            {
                                sql += " WHERE TYPE='T' AND SYSTEM='Y' ";
                                bSynonyms = false;
                                first = true;
                            }
                            else if (rgRestrictions[3].CompareTo("VIEW") == 0)
                            {
                                sql += " WHERE TYPE='V'";
                                bSynonyms = false;
                                first = true;
                            }
                            else if (rgRestrictions[3].CompareTo("SYNONYM") == 0)
                            {
                                bTabViews = false;
                            }

                            // first is set only when a WHERE was written, so SYNONYM or an
                            // unknown type lets the next filter start the WHERE clause.
                        }
                        goto case 3;
                    case 3:
                        if (rgRestrictions[2] != null)
                        {
                            // The clause opens with WHERE unless a type filter already did. For
                            // {null, "SYSADM", "EMP", "VIEW"} the table query ends with WHERE
                            // TYPE='V' AND NAME='EMP' AND CREATOR='SYSADM'.
                            sql += first ? " AND" : " WHERE";
                            sql += " NAME='" + EscapeLiteral(rgRestrictions[2]) + "'";
                            first = true;

                            // The name is always the first filter the synonym query can get, so it
                            // opens that query's WHERE directly.
                            synsql += " WHERE NAME='" + EscapeLiteral(rgRestrictions[2]) + "'";
                            synFirst = true;
                        }
                        goto case 2;
                    case 2:
                        if (rgRestrictions[1] != null)
                        {
                            sql += first ? " AND" : " WHERE";
                            sql += " CREATOR='" + EscapeLiteral(rgRestrictions[1]) + "'";

                            synsql += synFirst ? " AND" : " WHERE";
                            synsql += " CREATOR='" + EscapeLiteral(rgRestrictions[1]) + "'";
                        }
                        break;
                }
            }

            DataTable tdTa = new DataTable();
            tdTa.TableName = "Tables";
            tdTa.Columns.Add(new DataColumn("TABLE_CATALOG", typeof(string)));
            tdTa.Columns.Add(new DataColumn("TABLE_SCHEMA", typeof(string)));
            tdTa.Columns.Add(new DataColumn("TABLE_NAME", typeof(string)));
            tdTa.Columns.Add(new DataColumn("TABLE_TYPE", typeof(string)));
            tdTa.Columns.Add(new DataColumn("DESCRIPTION", typeof(string)));
            // For SYNONYM, bTabViews is false and only the synonym query below runs.
            if (bTabViews)
            {
                using (SQLBaseCommand cmd = new SQLBaseCommand(sql, conn))
                {
                    SQLBaseDataReader rd = cmd.ExecuteReader();
                    while (rd.Read())
                    {
                        DataRow tr = tdTa.NewRow();
                        tr["TABLE_CATALOG"] = null;
                        tr["TABLE_SCHEMA"] = rd.GetString(0);
                        tr["TABLE_NAME"] = rd.GetString(1);
                        // A type V row becomes VIEW. A type T row becomes TABLE or SYSTEM TABLE by
                        // its SYSTEM flag N or Y. Any other type or flag leaves TABLE_TYPE empty.
                        string type = rd.GetString(2);
                        string system = rd.GetString(3);
                        if (type.CompareTo("V") == 0)
                        {
                            tr["TABLE_TYPE"] = "VIEW";
                        }
                        else if (type.CompareTo("T") == 0)
                        {
                            if (system.CompareTo("N") == 0)
                            {
                                tr["TABLE_TYPE"] = "TABLE";
                            }
                            else if (system.CompareTo("Y") == 0)
                            {
                                tr["TABLE_TYPE"] = "SYSTEM TABLE";
                            }
                        }

                        if (!rd.IsDBNull(4))
                        {
                            tr["DESCRIPTION"] = rd.GetString(4);
                        }
                        tdTa.Rows.Add(tr);
                    }
                    rd.Close();
                }
            }

            // Synonym rows are appended after the table rows in the same DataTable, labelled
            // SYNONYM with an empty description.
            if (bSynonyms)
            {
                using (SQLBaseCommand cmd = new SQLBaseCommand(synsql, conn))
                {
                    SQLBaseDataReader rd = cmd.ExecuteReader();
                    while (rd.Read())
                    {
                        DataRow tr = tdTa.NewRow();
                        tr["TABLE_CATALOG"] = null;
                        tr["TABLE_SCHEMA"] = rd.GetString(0);
                        tr["TABLE_NAME"] = rd.GetString(1);
                        tr["TABLE_TYPE"] = "SYNONYM";
                        tr["DESCRIPTION"] = "";
                        tdTa.Rows.Add(tr);
                    }
                    rd.Close();
                }
            }


            return tdTa;
        }

        /// <summary>
        /// The unrestricted type table, built on the first call that passes null restrictions and
        /// returned to every later such call, whatever the connection.
        /// </summary>
        static DataTable _sDataTypes = null;

        /// <summary>
        /// Builds the data type table by copying each row of SQLBaseCommand.m_DataTypeTable into
        /// new column names and deriving DATA_TYPE and SEARCHABLE. Restriction 2 matches the type
        /// name case-insensitively, 1 is read as a boolean, and 0 matches the DBTYPEENUM code. The
        /// conn argument is never read, which lets GetDbTypeForSQLBaseType pass null.
        /// </summary>
        public static DataTable GetTypeSchemaRowset(SQLBaseConnection conn, string[] rgRestrictions)
        {
            // Only a null restrictions argument uses the cache; an empty or all-null array still
            // builds a fresh, unfiltered table and does not store it.
            if (_sDataTypes != null && rgRestrictions == null)
            {
                return _sDataTypes;
            }

            // The source table is filled once per process through GetSchema("DataTypes") on a
            // newly constructed connection, then reused while the static field stays non-null.
            if (SQLBaseCommand.m_DataTypeTable == null)
            {
                SQLBaseConnection connection = new SQLBaseConnection();
                SQLBaseCommand.m_DataTypeTable = connection.GetSchema("DataTypes", null);
            }

            DataTable tdTa = new DataTable();
            tdTa.Columns.Add(new DataColumn("TYPE_NAME", typeof(string)));
            tdTa.Columns.Add(new DataColumn("DATA_TYPE", typeof(ushort)));
            tdTa.Columns.Add(new DataColumn("COLUMN_SIZE", typeof(int)));
            tdTa.Columns.Add(new DataColumn("LITERAL_PREFIX", typeof(string)));
            tdTa.Columns.Add(new DataColumn("LITERAL_SUFFIX", typeof(string)));
            tdTa.Columns.Add(new DataColumn("CREATE_PARAMS", typeof(string)));
            tdTa.Columns.Add(new DataColumn("IS_NULLABLE", typeof(bool)));
            tdTa.Columns.Add(new DataColumn("CASE_SENSITIVE", typeof(bool)));
            tdTa.Columns.Add(new DataColumn("SEARCHABLE", typeof(int)));
            tdTa.Columns.Add(new DataColumn("UNSIGNED_ATTRIBUTE", typeof(bool)));
            tdTa.Columns.Add(new DataColumn("FIXED_PREC_SCALE", typeof(bool)));
            tdTa.Columns.Add(new DataColumn("AUTO_UNIQUE_VALUE", typeof(bool)));
            tdTa.Columns.Add(new DataColumn("LOCAL_TYPE_NAME", typeof(string)));
            tdTa.Columns.Add(new DataColumn("MINIMUM_SCALE", typeof(Int16)));
            tdTa.Columns.Add(new DataColumn("MAXIMUM_SCALE", typeof(Int16)));

            tdTa.Columns.Add(new DataColumn("IS_LONG", typeof(bool)));
            tdTa.Columns.Add(new DataColumn("BEST_MATCH", typeof(bool)));
            tdTa.Columns.Add(new DataColumn("IS_FIXEDLENGTH", typeof(bool)));
            tdTa.Columns.Add(new DataColumn("INTERNAL_LENGTH", typeof(int)));
            tdTa.Columns.Add(new DataColumn("COLUMN_TYPE", typeof(SQLBaseType)));

            foreach (DataRow typerow in SQLBaseCommand.m_DataTypeTable.Rows)
            {
                DBTYPEENUM etype = DBTYPEENUM.DBTYPE_NULL;
                try
                {
                    // The native type name is parsed case-insensitively into DBTYPEENUM. A name
                    // that does not parse, or a missing one, leaves DBTYPE_NULL, which then
                    // becomes the row's DATA_TYPE.
                    etype = (DBTYPEENUM)Enum.Parse(typeof(DBTYPEENUM), (typerow["NativeDataType"]) as string, true);
                }
                catch { }

                // Each failed check skips the row with continue, and a length of 4 or more falls
                // to default, so no filter applies.
                if (rgRestrictions != null && (rgRestrictions.Length != 0))
                {
                    int maxRes = rgRestrictions.Length;
                    switch (maxRes)
                    {
                        // An empty or null name restriction matches every row. Otherwise the
                        // compare ignores case, so "varchar" matches a VARCHAR row.
                        case 3:
                                if (!string.IsNullOrEmpty(rgRestrictions[2]) &&
                                     string.Compare(rgRestrictions[2], typerow["TypeName"] as string, true) != 0)
                                    continue;
                                goto case 2;
                        case 2:
                                // bool.Parse means a restriction of "false" skips every row and
                                // returns an empty table, "true" filters nothing, and any other
                                // non-empty text throws FormatException to the caller.
                                if (!string.IsNullOrEmpty(rgRestrictions[1]) &&
                                    !bool.Parse(rgRestrictions[1]))
                                    continue;
                                goto case 1;
                        // A code that does not parse leaves rtype at DBTYPE_NULL, which is treated
                        // as no filter; a parsed code keeps only rows whose own code is equal.
                        case 1:
                                DBTYPEENUM rtype = DBTYPEENUM.DBTYPE_NULL;
                                if (rgRestrictions[0] != null)
                                {
                                    try
                                    {
                                        rtype = (DBTYPEENUM)Enum.Parse(typeof(DBTYPEENUM), rgRestrictions[0], true);
                                    }
                                    catch { }

                                    if (!string.IsNullOrEmpty(rgRestrictions[0]) && rtype != DBTYPEENUM.DBTYPE_NULL && rtype != etype)
                                        continue;
                                }
                                break;
                        default:
                            break;
                    }
                }
                DataRow tr = tdTa.NewRow();
                tr["TYPE_NAME"] = typerow["TypeName"];
                tr["DATA_TYPE"] = etype;
                tr["COLUMN_SIZE"] = typerow["ColumnSize"];
                tr["LITERAL_PREFIX"] = typerow["LiteralPrefix"];
                tr["LITERAL_SUFFIX"] = typerow["LiteralSuffix"];
                tr["CREATE_PARAMS"] = typerow["CreateParameters"];

                tr["IS_NULLABLE"] = typerow["IsNullable"];
                tr["CASE_SENSITIVE"] = typerow["IsCaseSensitive"];              
                tr["UNSIGNED_ATTRIBUTE"] = typerow["IsUnsigned"];
                tr["FIXED_PREC_SCALE"] = typerow["IsFixedPrecisionScale"];
                tr["AUTO_UNIQUE_VALUE"] = typerow["IsAutoIncrementable"];
                tr["LOCAL_TYPE_NAME"] = DBNull.Value;
                tr["MINIMUM_SCALE"] = typerow["MinimumScale"];
                tr["MAXIMUM_SCALE"] = typerow["MaximumScale"];
                tr["IS_LONG"] = typerow["IsLong"];
                tr["BEST_MATCH"] = typerow["IsBestMatch"];
                tr["IS_FIXEDLENGTH"] = typerow["IsFixedLength"];
                tr["INTERNAL_LENGTH"] = typerow["InternalLength"];
                // ProviderDbType gives COLUMN_TYPE, the SQLBaseType that GetColumnSchemaRowset's
                // fallback lookup compares against.
                tr["COLUMN_TYPE"] = typerow["ProviderDbType"];
                // The two nullable flags pick the SEARCHABLE constant: both true gives SEARCHABLE,
                // searchable without LIKE gives ALL_EXCEPT_LIKE, LIKE alone gives LIKE_ONLY, and
                // neither gives UNSEARCHABLE. A DBNull flag becomes a null bool?, so it counts as
                // false.
                bool? s = typerow["IsSearchable"] as bool?, sw = typerow["IsSearchableWithLike"] as bool?;
                DBConstant.DB_SEARCHABLE val;
                if (s.HasValue && s.Value)
                {
                    if (sw.HasValue && sw.Value)
                        val = DBConstant.DB_SEARCHABLE.SEARCHABLE;
                    else
                        val = DBConstant.DB_SEARCHABLE.ALL_EXCEPT_LIKE;
                }
                else if (sw.HasValue && sw.Value)
                {
                    val = DBConstant.DB_SEARCHABLE.LIKE_ONLY;
                }
                else
                    val = DBConstant.DB_SEARCHABLE.UNSEARCHABLE;
                tr["SEARCHABLE"] = val;

                tdTa.Rows.Add(tr);
            }

            // Only the unrestricted table is stored in _sDataTypes; a restricted one is returned
            // without being cached.
            if (rgRestrictions == null)
                _sDataTypes = tdTa;
            else
                return tdTa;

            return _sDataTypes;
        }

        /// <summary>
        /// Lists views through a "catalog table TYPE='V'" command. Restriction 2 filters the view
        /// name and 1 the creator, both written as comma-separated pairs after the type filter.
        /// </summary>
        public static DataTable GetViewSchemaRowset(SQLBaseConnection conn, string[] rgRestrictions)
        {
            string sql = "catalog table TYPE='V' ";

            if (rgRestrictions != null && (rgRestrictions.Length != 0)) 
            {
                bool first = false;

                switch (rgRestrictions.Length)
                {
                    case 3:
                        if (rgRestrictions[2] != null)
                        {
                            // The view-name pair starts with its own comma because the TYPE='V'
                            // filter always comes before it. With both restrictions, {null,
                            // "SYSADM", "V1"} writes TYPE='V', then TBNAME='V1', then
                            // CREATOR='SYSADM'. Lengths 1 and 4 or more write no extra filter.
                            sql += ", TBNAME='" + EscapeLiteral(rgRestrictions[2]) + "'";
                            first = true;
                        }
                        goto case 2;
                    case 2:
                        if (rgRestrictions[1] != null)
                        {
                            if (first)
                            {
                                sql += ", ";
                            }

                            sql += " CREATOR='" + EscapeLiteral(rgRestrictions[1]) + "'";

                            first = true;
                        }
                        break;
                }
            }

            // The select list must follow every filter, so it is appended only after the switch.
            sql += " select CREATOR, TBNAME, REMARKS ";
            DataTable tdTa = new DataTable();
            tdTa.TableName = "Views";
            tdTa.Columns.Add(new DataColumn("TABLE_CATALOG", typeof(string)));
            tdTa.Columns.Add(new DataColumn("TABLE_SCHEMA", typeof(string)));
            tdTa.Columns.Add(new DataColumn("TABLE_NAME", typeof(string)));
            tdTa.Columns.Add(new DataColumn("DESCRIPTION", typeof(string)));

            using (SQLBaseCommand cmd = new SQLBaseCommand(sql, conn))
            {
                SQLBaseDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    DataRow tr = tdTa.NewRow();
                    tr["TABLE_CATALOG"] = null;
                    tr["TABLE_SCHEMA"] = rd.GetString(0);
                    tr["TABLE_NAME"] = rd.GetString(1);

                    if (!rd.IsDBNull(2))
                    {
                        tr["DESCRIPTION"] = rd.GetString(2);
                    }
                    tdTa.Rows.Add(tr);
                }
                rd.Close();
            }
            return tdTa;
        }

        /// <summary>
        /// Gets a table's auto-increment seed, step and next value through a message exchange on
        /// the connection rather than through SQL. A non-zero error code in the reply sets all
        /// three outputs to 0 instead of throwing; exceptions raised by the message call itself
        /// reach the caller.
        /// </summary>
        internal static void GetAutoIncrementInfo(SQLBaseConnection conn,
                                                   string table_schema, string table_name, out int seed, out int step, out int next)
        {
            MessageGetAutoIncrementInfo msg = new MessageGetAutoIncrementInfo();
            MessageAutoIncrementIn msgIn = new MessageAutoIncrementIn();

            // The input message is prepared by the connection before the schema and table names
            // are set on it.
            conn.SetupMessageInput(msgIn, 0);

            msgIn.schema_name = table_schema;
            msgIn.table_name = table_name;

            MessageAutoIncrementOut msgOut = msg.GetAutoIncrementInfo(conn, msgIn);

            // The reply's values are used only when its error code is 0; the inner block just
            // returns once the outputs are assigned.
            if (msgOut.errorCode == 0)
            {
                seed = msgOut.seed;
                step = msgOut.step;
                next = msgOut.next;
                {
                    return;
                }
            }

            // Every out parameter must be assigned on every path, so the error path gives 0 for
            // all three.
            seed = step = next = 0;
        }

        /// <summary>
        /// Maps a SQLBase type name to its DBTYPEENUM code through the type table, filtered by
        /// name. The null connection is never read by GetTypeSchemaRowset. Because that filter
        /// ignores case, the loop checks again with exact string equality, so a row matching only
        /// in case is skipped. DBTYPE_EMPTY is returned when no row matches.
        /// </summary>
        internal static DBTYPEENUM GetDbTypeForSQLBaseType(string type)
        {
            DataRowCollection types = GetTypeSchemaRowset(null, new string[] { null, null, type }).Rows;

            foreach (DataRow drType in types)
            {
                if ((string)drType["TYPE_NAME"] == type)
                {
                    return (DBTYPEENUM)drType["DATA_TYPE"];
                }
            }

            return DBTYPEENUM.DBTYPE_EMPTY;
        }

        /// <summary>
        /// Maps a SYSCOLUMNS type name to SQLBaseType by exact, case-sensitive comparison,
        /// accepting the listed alternate spellings. An unknown name throws SQLBaseException with
        /// the name in its message.
        /// </summary>
        private static SQLBaseType GetSQLBaseType(string typestr, int size)
        {
            if (typestr.CompareTo("INTEGER") == 0 || typestr.CompareTo("INT") == 0)
            {
                return SQLBaseType.Integer;
            }
            else if (typestr.CompareTo("SMALLINT") == 0)
            {
                return SQLBaseType.Smallint;
            }
            else if (typestr.CompareTo("FLOAT") == 0)
            {
                // FLOAT depends on its stored length: 8 bytes gives Double, any other length gives
                // Float; for example FLOAT with length 4 gives Float.
                if (size == 8)
                {
                    return SQLBaseType.Double;
                }
                else
                {
                    return SQLBaseType.Float;
                }
            }
            else if (typestr.CompareTo("CHAR") == 0 || typestr.CompareTo("CHARACTER") == 0)
            {
                return SQLBaseType.Char;
            }
            else if (typestr.CompareTo("VARCHAR") == 0)
            {
                return SQLBaseType.Varchar;
            }
            else if (typestr.CompareTo("NCHAR") == 0 || typestr.CompareTo("NCHARACTER") == 0)
            {
                return SQLBaseType.NChar;
            }
            else if (typestr.CompareTo("NVARCHAR") == 0)
            {
                return SQLBaseType.NVarchar;
            }
            else if (typestr.CompareTo("DECIMAL") == 0)
            {
                return SQLBaseType.Decimal;
            }
            else if (typestr.CompareTo("DATE") == 0)
            {
                return SQLBaseType.Date;
            }
            else if (typestr.CompareTo("TIME") == 0)
            {
                return SQLBaseType.Time;
            }
            else if (typestr.CompareTo("TIMESTMP") == 0 || typestr.CompareTo("DATETIME") == 0)
            {
                return SQLBaseType.Timestamp;
            }
            else if (typestr.CompareTo("DOUBLE PRECISION") == 0 || typestr.CompareTo("DOUBLE") == 0)
            {
                return SQLBaseType.Double;
            }
            else if (typestr.CompareTo("LONG") == 0 || typestr.CompareTo("LONGVAR") == 0)
            {
                return SQLBaseType.LongVarchar;
            }
            else if (typestr.CompareTo("LONGNCHR") == 0)
            {
                return SQLBaseType.LongNVarchar;
            }
            else if (typestr.CompareTo("LONGBIN") == 0)
            {
                return SQLBaseType.LongVarbinary;
            }
            else
            {
                throw new SQLBaseException("Invalid datatype supplied: " + typestr);
            }
        }

        /// <summary>
        /// Returns the text of the enum member's DescriptionAttribute, read through reflection.
        /// That text is the type name used in the type table lookups.
        /// </summary>
        internal static string GetSQLBaseType(SQLBaseType sbtype, bool includeNoDescription = true)
        {
            // A value with no named member, such as a cast number, formats as digits, so GetMember
            // returns an empty array and the fallback below is used.
            MemberInfo[] memInfo = sbtype.GetType().GetMember(sbtype.ToString());
            if (memInfo != null && memInfo.Length != 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attrs != null && attrs.Length != 0)
                {
                    return ((DescriptionAttribute)attrs[0]).Description;
                }
            }

            // With no description, the enum name is returned by default, or null when
            // includeNoDescription is false.
            return includeNoDescription ? sbtype.ToString() : null;            
        }
    }
}
