/*
 * Reads the rows of one SQLBase result set forward-only and turns fetched column bytes into .NET
 * values. On construction each reader registers a weak reference to itself in the command
 * connection's reader list and removes it on Close; a reader built with its own connection also
 * closes that connection. Read advances the result set inside the connection's Fetching state,
 * then pulls each long column's data through GetBytes. The typed getters check for null and the
 * column index, then either cast the column's numeric value or parse its text, while GetValue
 * hands the raw bytes to a DataConverter with format options from a connection. GetSchemaTable
 * builds schema rows from the result-set metadata and looks up keys and unique indexes through the
 * connection.
 */
namespace Vallara.SQLBase.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;
    using System.Runtime.InteropServices;

    using Vallara.SQLBase.Data.Enums;
    using Vallara.SQLBase.Data.Extensions;
    using Vallara.SQLBase.Data.MessageLayer;
    using SQLBaseConstants = Vallara.SQLBase.Data.MessageLayer.SQLBaseConstant;

    [ComVisible( false )]
    public class SQLBaseDataReader : DbDataReader
    {
        /// <summary>
        /// Set only by the second constructor; when present, Close closes it and GetValue takes its
        /// format options ahead of the command's connection.
        /// </summary>
        private SQLBaseConnection              m_connection;
        private bool                           m_disposed = false;
        /// <summary>
        /// Source of the metadata and current row; FieldCount, HasRows and Close test it for null,
        /// while the getters use it directly.
        /// </summary>
        private SQLBaseResultSet               m_resultset;
        /// <summary>
        /// Cache from a requested column name to its ordinal, filled by GetOrdinal with the name
        /// exactly as asked.
        /// </summary>
        private Dictionary<string, int>        m_ColumnMap = new Dictionary< string, int >();
        /// <summary>
        /// Starts true and is cleared only by Close; IsClosed reports its negation.
        /// </summary>
        private bool                           m_fOpen = true;
        
        internal SQLBaseDataReader( SQLBaseResultSet resultset )
        {
            m_resultset = resultset;

            // The weak reference lets the connection track open readers without keeping them
            // alive; Close removes this entry again.
            resultset.Command.Connection.m_dataReaderList.Add( new System.WeakReference( this ) );
        }

        internal SQLBaseDataReader( SQLBaseResultSet resultset, SQLBaseConnection connection )
        {
            m_resultset = resultset;
            // A reader given a connection here closes it in Close, which ties the connection's
            // lifetime to this reader.
            m_connection = connection;

            resultset.Command.Connection.m_dataReaderList.Add( new System.WeakReference( this ) );
        }

        public override int Depth
        {
            get
            {
                // Nested results are not produced, so the depth is always zero.
                return 0;
            }
        }

        public override int FieldCount
        {
            get
            {
                // Gives 0 without a result set or metadata, so every index check in this class
                // then rejects any column.
                if (m_resultset != null && m_resultset.MetaData != null)
                    return m_resultset.MetaData.Length;
                else
                    return 0;
            }
        }

        public override bool HasRows
        {
            get
            {
                if (m_resultset == null)
                    return false;
                else
                    return m_resultset.HasRows();
            }
        }

        public override bool IsClosed
        {
            get
            {
                return !m_fOpen;
            }
        }

        public override int RecordsAffected
        {
            get
            {
                // Read from the result set with no null check, unlike FieldCount and HasRows.
                return m_resultset.RecordsAffected;
            }
        }

        public override object this[int i]
        {
            get
            {
                return GetValue(i);
            }
        }

        public override object this[string name]
        {
            get
            {
                // Resolves through GetOrdinal, so an unknown name throws SQLBaseException rather
                // than returning null.
                return this[GetOrdinal(name)];
            }
        }

        public override void Close()
        {
            // The flag is cleared first, so IsClosed reports true even if closing the owned
            // connection then throws.
            m_fOpen = false;

            if (m_resultset != null)
            {
                RemoveThisFromDataReaderList(m_resultset.Command.Connection);
            }

            if (m_connection != null)
            {
                m_connection.Close();
            }
        }

        public override bool GetBoolean(int i)
        {
            // IsDBNull goes through GetColumn, which checks the index, so an out-of-range column
            // throws IndexOutOfRangeException here before the range check below is reached; the
            // other typed getters behave the same way.
            if (IsDBNull(i))
            {
                throw new SQLBaseException("Data is Null. This method or property cannot be called on Null values.");
            }

            if (i < 0 || i >= FieldCount) 
            {
                throw new System.IndexOutOfRangeException("Column number is not valid");
            }

            string   trueValues  = "0 false no n";

            // Split with no arguments breaks the list on whitespace into four words. The column
            // text is compared case-insensitively against each word: "N", "False" or "0" give
            // false, while "1", "yes" or any other text give true.
            string   v = _rowValueToString(i);

            foreach (string s in trueValues.Split())
            {
                if (string.Compare(s, v, true) == 0)
                    return false;
            }

            return true;
        }

        public override byte GetByte(int i)
        {
            if (IsDBNull(i))
            {
                throw new SQLBaseException("Data is Null. This method or property cannot be called on Null values.");
            }

            if (i < 0 || i >= FieldCount) 
            {
                throw new System.IndexOutOfRangeException("Column number is not valid");
            }

            throw new System.NotImplementedException("SQLBaseDataReader::GetByte is not implemented");
        }

        public override long GetBytes(int i, long fieldOffset, byte[] buf, int bufOffset, int bytesToRead)
        {
            if (i < 0 || i >= FieldCount) 
            {
                throw new System.IndexOutOfRangeException("Column number is not valid."); 
            }

            // With a buffer, a zero-length request returns 0 before any reading. With no buffer,
            // these checks are skipped and the call goes to ReadLong unchanged.
            if ( buf != null && bytesToRead == 0 )
            {
                return 0;
            }

            if ( buf != null && (bufOffset < 0 || bufOffset >= buf.Length) )
            {
                throw new SQLBaseException("Buffer offset is is not valid.");
            }

            if ( buf != null && bytesToRead < 0 )
            {
                throw new SQLBaseException("Number of bytes to read is not valid.");
            }

            // The request is clamped to the space left after the offset: a 10-byte buffer, offset
            // 4 and 8 requested gives 6 bytes.
            if ( buf != null && bytesToRead > (buf.Length - bufOffset) )
            {
                bytesToRead = buf.Length - bufOffset;
            }

            long bytesRead = 0;

            // LongNVarchar columns are read with the SQLPLNC data type; every other column uses
            // ReadLong's default.
            if (GetDataTypeID(i) == SQLBaseType.LongNVarchar)
            {
                bytesRead = m_resultset.ReadLong(i, fieldOffset, buf, bufOffset, bytesToRead, SQLBasePDType.SQLPLNC);
            }
            else
            {
                bytesRead = m_resultset.ReadLong(i, fieldOffset, buf, bufOffset, bytesToRead);
            }

            return bytesRead;
        }

        public override char GetChar(int i)
        {
            if (IsDBNull(i))
            {
                throw new SQLBaseException("Data is Null. This method or property cannot be called on Null values.");
            }

            throw new System.NotImplementedException("Reimplement!");
        }

        public override long GetChars(int i, long fieldOffset, char[] buf, int bufOffset, int charsToRead)
        {
            if (i < 0 || i >= FieldCount)
            {
                throw new System.IndexOutOfRangeException("Column number is not valid.");
            }

            // Only LongNVarchar is treated as two bytes per char; every other column maps one byte
            // to one char.
            bool isWide = false;

            if (GetDataTypeID(i) == SQLBaseType.LongNVarchar)
            {
                isWide = true;
            }


            byte[] bytes = null;

            if (buf != null)
            {
                // The byte buffer is sized from the whole char buffer. bufOffset is scaled the
                // same way to give the byte offset.
                bytes = new byte[buf.Length * (isWide ? 2 : 1)];
            }

            // Offset and count are scaled to bytes: for a wide column, bufOffset 3 and 5 chars
            // become byte offset 6 and 10 bytes. The count returned is halved back to chars below.
            long bytesRead = GetBytes(i, fieldOffset, bytes, bufOffset * (isWide ? 2 : 1), charsToRead * (isWide ? 2 : 1));

            if (isWide)
                bytesRead /= 2;

            if ( buf != null )
            {
                // Byte index for the wide loop; it starts at twice bufOffset, matching the scaled
                // offset passed to GetBytes.
                int l = bufOffset * 2;

                if (isWide)
                {
                    for (int k = bufOffset; k < bufOffset + bytesRead; k++)
                    {
                        // Builds each char with the low byte first: bytes {0x41, 0x00} give 'A'.
                        // Only the chars just read are written to buf.
                        buf[k] = System.Convert.ToChar((char)((bytes[l + 1] << 8) + bytes[l]));
                        l += 2;
                    }
                }
                else
                {
                    for (int k = bufOffset; k < bufOffset + bytesRead; k++)
                    {
                        // In the single-byte case the char and byte indexes coincide, because the
                        // byte offset passed to GetBytes equals bufOffset.
                        buf[k] = System.Convert.ToChar(bytes[k]);
                    }
                }
            }

            return bytesRead;
        }

        public SQLBaseType GetDataTypeID(int i)
        {
            if (i < 0 || i >= FieldCount)
            {
                throw new System.IndexOutOfRangeException("Column number is not valid.");
            }

            // Taken from the result-set metadata, so it does not depend on the current row's
            // value.
            return m_resultset.MetaData[i].eNativeTypeID;
        }

        public override string GetDataTypeName(int i)
        {
            if (i < 0 || i >= FieldCount)
            {
                throw new System.IndexOutOfRangeException("Column number is not valid.");
            }

            return m_resultset.MetaData[i].nativeTypeName;
        }

        public override DateTime GetDateTime(int i)
        {
            if (IsDBNull(i))
            {
                throw new SQLBaseException("Data is Null. This method or property cannot be called on Null values.");
            }

            DateTime res;

            try
            {
                // Numeric columns are converted by an explicit cast of the column's DataAsNumber
                // value.
                if ( m_resultset.MetaData[i].eNativeTypeID.IsNumeric() == true )
                {   // Get time for numeric value
                    res = (System.DateTime)m_resultset.CurrentRow.Column(i).DataAsNumber;
                }
                else
                {   // Convert day count to a date
                    // Other columns are parsed as a decimal day count and added to DATETIME_START:
                    // 1.5 gives that start plus one day and twelve hours.
                    decimal d = _rowValueToDecimal(i);
                    res = SQLBaseConstants.DATETIME_START.AddDays((double) d);
                }
            }
            catch (Exception e)
            {
                // Any failure, including a cast or parse error, is rethrown as SQLBaseException
                // naming the column index and the original message.
                throw new SQLBaseException(String.Format("Data for column {0} could not be "+
                                                         "converted to a date time, conversion error: {1}",
                                                         i, e.Message));
            }

            return res;
        }

        public override decimal GetDecimal( int i )
        {
            if ( IsDBNull( i ) )
            {
                throw new SQLBaseException( "Data is Null. This method or property cannot be called on Null values." );
            }

            // No separate index check is made here; _rowValueToDecimal casts numeric columns and
            // parses the text of others.
            return _rowValueToDecimal( i );
        }

        public override double GetDouble( int i )
        {
            if ( IsDBNull( i ) )
            {
                throw new SQLBaseException( "Data is Null. This method or property cannot be called on Null values." );
            }

            if ( i < 0 || i >= FieldCount )
            {
                throw new System.IndexOutOfRangeException( "Column number is not valid" );
            }

            // Numeric columns are cast straight from DataAsNumber; other columns go through
            // _rowValueToDecimal and are then converted to double.
            if ( m_resultset.MetaData[ i ].eNativeTypeID.IsNumeric() == true )
            {
                return (System.Double)( m_resultset.CurrentRow.Column( i ).DataAsNumber );
            }
            else
            {
                return (System.Double) _rowValueToDecimal( i );
            }
        }

        public override IEnumerator GetEnumerator()
        {
            // Enumeration is handed to the result-set enumerator wrapping this reader.
            return new ResultSet.SQLBaseDataReaderEnumerator( this );
        }

        public override Type GetFieldType(int i)
        {
            if (i < 0 || i >= FieldCount)
                throw new System.IndexOutOfRangeException("Column number is not valid.");

            // Passes the metadata entry by reference to GetCoercedType, which may report Int16 as
            // Int32.
            return GetCoercedType(ref m_resultset.MetaData[i]);
        }

        public override float GetFloat(int i)
        {
            if (IsDBNull(i))
            {
                throw new SQLBaseException("Data is Null. This method or property cannot be called on Null values.");
            }

            if (i < 0 || i >= FieldCount) 
            {
                throw new System.IndexOutOfRangeException("Column number is not valid");
            }

            if (m_resultset.MetaData[i].eNativeTypeID.IsNumeric() == true)
            {
                return (float)(m_resultset.CurrentRow.Column(i).DataAsNumber);
            }
            else
            {
                return (float)_rowValueToDecimal(i);
            }
        }

        public override Guid GetGuid(int i)
        {
            if (IsDBNull(i))
            {
                throw new SQLBaseException("Data is Null. This method or property cannot be called on Null values.");
            }
            string   v = _rowValueToString(i);
            try
            {
                // The column text must be in a format the Guid constructor accepts; otherwise its
                // FormatException reaches the caller.
                return new System.Guid(v);
            }
            catch
            {
                throw;
            }
        }

        public override short GetInt16(int i)
        {
            if (IsDBNull(i))
            {
                throw new SQLBaseException("Data is Null. This method or property cannot be called on Null values.");
            }

            if (i < 0 || i >= FieldCount) 
            {
                throw new System.IndexOutOfRangeException("Column number is not valid");
            }

            // For both branches the explicit narrowing cast throws OverflowException when the
            // value is outside the Int16 range, for example 40000.
            if (m_resultset.MetaData[i].eNativeTypeID.IsNumeric() == true) 
            {
                return (System.Int16)(m_resultset.CurrentRow.Column(i).DataAsNumber);
            }
            else
            {
                return (System.Int16) _rowValueToDecimal(i);
            }
        }

        public override Int32 GetInt32(int i)
        {
            if ( IsDBNull( i ) )
            {
                throw new SQLBaseException( "Data is Null. This method or property cannot be called on Null values." );
            }

            if ( i < 0 || i >= FieldCount )
            {
                throw new System.IndexOutOfRangeException( "Column number is not valid" );
            }

            if ( m_resultset.MetaData[ i ].eNativeTypeID.IsNumeric() == true )
            {
                return (System.Int32)( m_resultset.CurrentRow.Column( i ).DataAsNumber );
            }
            else
            {
                return (System.Int32) _rowValueToDecimal( i );
            }
        }

        public override Int64 GetInt64(int i)
        {
            if (IsDBNull(i))
            {
                throw new SQLBaseException("Data is Null. This method or property cannot be called on Null values.");
            }

            if (i < 0 || i >= FieldCount)
            {
                throw new System.IndexOutOfRangeException("Column number is not valid");
            }

            if (m_resultset.MetaData[i].eNativeTypeID.IsNumeric() == true)
            {
                return (System.Int64)(m_resultset.CurrentRow.Column(i).DataAsNumber);
            }
            else
            {
                return (System.Int64)_rowValueToDecimal(i);
            }
        }

        public override string GetName(int i)
        {
            if (i < 0 || i >= FieldCount)
            {
                throw new System.IndexOutOfRangeException("Column number is not valid.");
            }

            return m_resultset.MetaData[i].name;
        }

        public override int GetOrdinal(string name)
        {
            // A name is found in the cache only when it is asked with exactly the same text as
            // before.
            if ( m_ColumnMap.ContainsKey( name ) 	== true )
            {
                return m_ColumnMap[ name ];
            }

            for (int i = 0; i < m_resultset.MetaData.Length; i++)
            {
                // The first column whose name matches under the culture-aware comparison wins, so
                // with duplicate names the lowest ordinal is returned and cached.
                if (util.cultureAwareCompare(name, m_resultset.MetaData[i].name) == 0)
                {
                    m_ColumnMap.Add( name, i );
                    return i;
                }

            }

            throw new SQLBaseException("Could not find specified column in results.");
        }

        public override DataTable GetSchemaTable()
        {
            DataTable newTable = new DataTable();

            newTable.Columns.Add(new DataColumn("ColumnName", typeof(System.String)));
            newTable.Columns.Add(new DataColumn("ColumnOrdinal", typeof(System.Int32)));
            newTable.Columns.Add(new DataColumn("ColumnSize", typeof(System.Int32)));
            newTable.Columns.Add(new DataColumn("NumericPrecision", typeof(System.Int32)));
            newTable.Columns.Add(new DataColumn("NumericScale", typeof(System.Int32)));
            newTable.Columns.Add(new DataColumn("DataType", typeof(System.Object)));
            newTable.Columns.Add(new DataColumn("ProviderType", typeof(SQLBaseType)));
            newTable.Columns.Add(new DataColumn("IsLong", typeof(System.Boolean)));
            newTable.Columns.Add(new DataColumn("AllowDBNull", typeof(System.Boolean)));
            newTable.Columns.Add(new DataColumn("IsReadOnly", typeof(System.Boolean)));
            newTable.Columns.Add(new DataColumn("IsRowVersion", typeof(System.Boolean)));
            newTable.Columns.Add(new DataColumn("IsUnique", typeof(System.Boolean)));
            newTable.Columns.Add(new DataColumn("IsKey", typeof(System.Boolean)));
            newTable.Columns.Add(new DataColumn("IsAutoIncrement", typeof(System.Boolean)));
            newTable.Columns.Add(new DataColumn("BaseSchemaName", typeof(System.String)));
            newTable.Columns.Add(new DataColumn("BaseTableName", typeof(System.String)));
            newTable.Columns.Add(new DataColumn("BaseColumnName", typeof(System.String)));

            SQLBaseCommand origCmd = m_resultset.Command;
            // A second command on the original connection receives the same text and is prepared
            // only when its text differs; it is disposed before returning.
            SQLBaseCommand command = new SQLBaseCommand(origCmd.Connection);

            if (command.CommandText != origCmd.CommandText)
            {
                command.CommandText = origCmd.CommandText;
                command.Prepare();
            }

            if (m_resultset != null && m_resultset.MetaData != null)
            {
                DataTable pkDataTable = null;
                DataTable indexDataTable = null;

                // One schema row per result column, in ordinal order.
                for (int i = 0; i < FieldCount; i++)
                {
                    DataRow row = newTable.NewRow();
                    row["ColumnName"] = m_resultset.MetaData[i].name;
                    row["ColumnOrdinal"] = i;
                    row["ColumnSize"] = m_resultset.MetaData[i].maxLength;
                    row["NumericPrecision"] = m_resultset.MetaData[i].precision;
                    row["NumericScale"] = m_resultset.MetaData[i].scale;
                    row["DataType"] = GetCoercedType(ref m_resultset.MetaData[i]);
                    row["ProviderType"] = m_resultset.MetaData[i].eNativeTypeID;
                    row["AllowDBNull"] = m_resultset.MetaData[i].isNullable;
                    row["IsLong"] = m_resultset.MetaData[i].isLong;
                    row["BaseTableName"] = m_resultset.MetaData[i].fqTable;
                    row["BaseSchemaName"] = m_resultset.MetaData[i].fqSchema;
                    row["BaseColumnName"] = m_resultset.MetaData[i].fqName;
                    // Key and unique flags start false and are set only from the primary-key and
                    // index tables below.
                    row["IsKey"] = false;
                    row["IsUnique"] = false;

                    // Both lookup tables are fetched again when none are loaded yet, when the
                    // primary-key table is empty, or when its first row names a different schema
                    // or table than this column. Otherwise the previous column's tables are
                    // reused, so the columns of one table that has a primary key cause a single
                    // lookup.
                    if ((pkDataTable == null) || 
                        ((pkDataTable.Rows.Count == 0)) ||
                        ((string) pkDataTable.Rows[0]["TABLE_SCHEMA"] != m_resultset.MetaData[i].fqSchema) ||
                        ((string) pkDataTable.Rows[0]["TABLE_NAME"] != m_resultset.MetaData[i].fqTable))
                    {
                        indexDataTable = command.Connection.GetSQLBaseSchemaTable(
                                               SQLBaseSchemaGuid.Indexes, 
                                               new String[] {null, m_resultset.MetaData[i].fqSchema, null, null, m_resultset.MetaData[i].fqTable});

                        pkDataTable = command.Connection.GetSQLBaseSchemaTable(
                                            SQLBaseSchemaGuid.Primary_Keys, 
                                            new String[] {null, m_resultset.MetaData[i].fqSchema, m_resultset.MetaData[i].fqTable});
                    }

                    foreach (DataRow iRow in indexDataTable.Rows)
                    {
                        // A column is unique when any index row for the same base column name has
                        // UNIQUE set; the first such row ends the search.
                        if ((string)iRow["COLUMN_NAME"] == m_resultset.MetaData[i].fqName)
                        {
                            if ((bool)iRow["UNIQUE"])
                            {
                                row["IsUnique"] = true;
                                break;
                            }
                        }
                    }
                 

                    foreach (DataRow pkRow in pkDataTable.Rows)
                    {
                        // A column is a key when its base column name appears in any primary-key
                        // row.
                        if ((string)pkRow["COLUMN_NAME"] == m_resultset.MetaData[i].fqName)
                        {
                            row["IsKey"] = true;
                            break;
                        }
                    }

                    newTable.Rows.Add(row);
                }
            }

            command.Dispose();

            return newTable;
        }

        public override string GetString(int i)
        {
            if (IsDBNull(i))
            {
                // Unlike the other typed getters, a null column gives null here instead of an
                // exception.
                return null;
            }
            return GetColumn(i).ToString();
        }

        public System.TimeSpan GetTime( int i )
        {
            if ( IsDBNull( i ) )
            {
                throw new SQLBaseException( "Data is Null. This method or property cannot be called on Null values." );
            }

            // Numeric columns are cast from DataAsNumber. Other columns are read as text with
            // hours, minutes and seconds at character positions 0, 3 and 6, so "13:45:30" gives 13
            // hours, 45 minutes and 30 seconds.
            if ( m_resultset.MetaData[ i ].eNativeTypeID.IsNumeric() == true )
            {
                return (System.TimeSpan)( m_resultset.CurrentRow.Column( i ).DataAsNumber );
            }
            string   v = _rowValueToString(i);
            try
            {
                // Parsing uses the fixed en-US culture; text shorter than eight characters makes
                // Substring throw ArgumentOutOfRangeException.
                int hours = System.Int32.Parse( v.Substring( 0, 2 ), USCultureInfo );
                int mins  = System.Int32.Parse( v.Substring( 3, 2 ), USCultureInfo );
                int secs  = System.Int32.Parse( v.Substring( 6, 2 ), USCultureInfo );
                return new System.TimeSpan( hours, mins, secs );
            }
            catch
            {
                throw;
            }
        }

        public override object GetValue(int i) 
        {
            // Null raw bytes mean a database null, which is checked before any conversion is set
            // up.
            byte[]	currentValue = m_resultset.CurrentRow.Column(i)._data;
            SQLBaseType eType = m_resultset.MetaData[i].eNativeTypeID;
            DataConverter dataConverter = new DataConverter();

            if (currentValue == null)
            {
				return DBNull.Value;
            }
            
            //  the float and LVC format options come from the connection
			FloatOption				floatOption = FloatOption.Decimal;
			LongVarcharOption		lvcOption   = LongVarcharOption.Default;
			// The reader's own connection takes precedence; with neither connection, the Decimal
			// and Default options stay in force.
			if (m_connection != null)
			{
				// first, try to apply the connection's properties
				floatOption = m_connection.FloatFormat;
				lvcOption	= m_connection.LongVarcharFormat;
			}
			else if (m_resultset.Command.Connection != null)
			{
				// fallback on command's connection
				floatOption = m_resultset.Command.Connection.FloatFormat;
				lvcOption	= m_resultset.Command.Connection.LongVarcharFormat;
			}

            return dataConverter.GetObjectForBytes(eType, currentValue, floatOption, lvcOption);
        }

        public override int GetValues(object[] values)
        {
            int i = 0;

            // Fills at most the shorter of the array and the column list: a 3-slot array over 5
            // columns fills 3 slots and returns 3.
            for ( ; i < values.Length && i < m_resultset.MetaData.Length; i++)
            {
                values[i] = GetValue(i);
            }

            return i;
        }

        public override bool IsDBNull(int i)
        {
            return GetColumn(i).IsDBNull();
        }

        public override bool NextResult()
        {
            // Only one result set is exposed, so there is never a next one.
            return false;
        }

        
        public override bool Read()
        {
            // The connection is marked Fetching for the whole fetch, and the finally block clears
            // the mark even when NextRow or the long reads throw.
            m_resultset.Command.Connection.ChangeState(ConnectionState.Fetching, true);

            try
            {

                bool nextRow = m_resultset.NextRow();

                if (nextRow == true)
                {
                    // Long column data is pulled for each new row as soon as that row is fetched.
                    ReadLongs();
                }

                return nextRow;
            }
            finally
            {
                m_resultset.Command.Connection.ChangeState(ConnectionState.Fetching, false);
            }
        }

        internal void RemoveThisFromDataReaderList(SQLBaseConnection conn)
        {
                // Removes only the first entry pointing at this reader; the break also leaves the
                // loop before the changed list would be enumerated again.
                foreach (System.WeakReference wr in conn.m_dataReaderList)
                {
                    if (wr.Target == this)
                    {
                        conn.m_dataReaderList.Remove(wr);
                        break;
                    }
                }
        }

        internal void Reset()
        {
            m_resultset.Execute();
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Close runs only on the first explicit dispose, and any exception it throws is
            // swallowed so Dispose itself does not throw.
            if (!m_disposed)
            {
                if (disposing)
                {
                    try
                    {
                        Close();
                    }
                    catch (Exception)
                    {
                    }
                }

                m_disposed = true;
            }
        }
        #endregion

        protected override DbDataReader GetDbDataReader(int ordinal)
        {
            throw new NotSupportedException("Nested data are not supported.");
        }

        #region Private methods

        private Type GetCoercedType(ref SQLBaseResultSet.MetaDataDef mdd)
        {
            // Int16 columns whose metadata length is 4 are reported as Int32; every other type
            // passes through unchanged.
            if ((mdd.type == typeof(System.Int16)) && (mdd.maxLength == 4))
            {
                return typeof(System.Int32);
            }
            return mdd.type;
        }

        private string _rowValueToString(int index)
        {
            return m_resultset.CurrentRow.Column(index).ToString();
        }

        internal decimal _rowValueToDecimal(int index)
        {
            try
            {
                // Numeric columns are first cast from DataAsNumber.
                if ( m_resultset.MetaData[ index ].eNativeTypeID.IsNumeric() == true )
                {
                    return (System.Decimal)( m_resultset.CurrentRow.Column( index ).DataAsNumber );
                }
            }
            catch ( System.OverflowException )
            {
                // After logging, the method goes on to parse the column's text instead of
                // rethrowing.
                Log.Warning(Log.Facility.DRIVER, "Overflow converting value from column " + m_resultset.MetaData[index].name + " to a decimal.");
            }

            // A numeric column's text is written in the current culture; the stored text of any
            // other column is parsed in en-US, as GetTime does.
            return System.Decimal.Parse(this._rowValueToString(index), m_resultset.MetaData[index].eNativeTypeID.IsNumeric() ? System.Globalization.CultureInfo.CurrentCulture : USCultureInfo);
        }

    	#endregion

        #region Column access

        /// <summary>
        /// Shared index check for IsDBNull, GetString and ReadLongs; an invalid index throws
        /// IndexOutOfRangeException.
        /// </summary>
        private ResultSet.FetchedColumn GetColumn(int i)
        {
            if (i < 0 || i >= FieldCount)
            {
                throw new System.IndexOutOfRangeException("Column number is not valid.");
            }

            return m_resultset.CurrentRow.Column(i);
        }

        private bool IsLong(int i)
        {
            return m_resultset.MetaData[i].isLong;
        }

        private void ReadLongs()
        {
            // Runs over every column after each successful Read.
            for (int i = 0; i < FieldCount; i++)
            {
                if (IsLong(i))
                {
                    ResultSet.FetchedColumn c = GetColumn(i);
                    SQLBaseType	eType = this.GetDataTypeID(i);

                    // The buffer is sized from the column's long data size, and the whole value is
                    // read from offset 0 through GetBytes.
                    uint lSize = c.LongDataSize;
                    byte[] bytes = new byte[lSize];

                    GetBytes(i, 0, bytes, 0, (int) lSize);
                }
            }
        }
        #endregion
        
        #region Private  members

        /// <summary>
        /// useUserOverride is false, so user-changed regional settings do not affect the en-US
        /// parsing in GetTime and _rowValueToDecimal.
        /// </summary>
        private static System.Globalization.CultureInfo USCultureInfo = 
            new System.Globalization.CultureInfo("en-US", false);

        #endregion

    }
}
