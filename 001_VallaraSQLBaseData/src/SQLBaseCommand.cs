using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data.Parser;
using Vallara.SQLBase.Data.Properties;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// Represents a Transact-SQL statement or stored procedure to execute against a SQLBase database.
    /// </summary>
    [DesignerCategory("Code")]
    [ComVisible(false)]
    public class SQLBaseCommand : DbCommand, ICloneable, IDbCommand
    {
        private const string SourceFilePath = @"C:\BuildAgent\work\b6cbfceb331a22a\src\Drivers\ManagedProvider\SQLBaseCommand.cs";

        internal ushort m_backend_cursor;
        internal StateChangeEventHandler m_stateHandler;
        private bool m_bAutoCommit = true;
        private bool m_bAutoCommitLast = true;
        private byte[] m_cachedValue = new byte[1024];
        private bool m_bIsPrepared;
        private bool m_bPreserveContext;
        private string m_commandText;
        private CommandType m_commandType = CommandType.Text;
        private SQLBaseConnection m_connection;
        private SQLBaseTransaction m_currentTxn;
        private bool m_disposed;
        private SQLBaseParameterCollection m_parameters;
        private List<string> m_ParsedBinds;
        private List<string> m_ParsedIntos;
        private string m_ParsedStatement = string.Empty;
        private SQLType m_ParsedType;
        private List<string> m_ParsedParameterNames;
        private SQLBaseResultSet m_resultset;
        private UpdateRowSource m_updatedRowSource;
        private bool designTimeVisible = true;
        private SQLBaseParameter queryParam = null;

        /// <overloads>
        /// Initializes a new instance of the SQLBaseCommand class.
        /// </overloads>
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SQLBaseCommand()
        {
            m_parameters = new SQLBaseParameterCollection(this);
            m_resultset = new SQLBaseResultSet(this);
        }

        /// <summary>
        /// Initializes a new instance of the SQLBaseCommand class when given a
        /// database connection.
        /// </summary>
        /// <param name="connection">A SQLBaseConnection class.</param>
        public SQLBaseCommand(SQLBaseConnection connection)
            : this(null, connection, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SQLBaseCommand class when given the
        /// text of the query.
        /// </summary>
        /// <param name="cmdText">Text of the Transact-SQL statement or stored procedure</param>
        public SQLBaseCommand(string cmdText)
            : this()
        {
            m_commandText = cmdText;
        }

        /// <summary>
        /// Initializes a new instance of the SQLBaseCommand class when given the
        /// text of the query and a database connection.
        /// </summary>
        /// <param name="cmdText">Text of the Transact-SQL statement or stored procedure.</param>
        /// <param name="connection">A SQLBaseConnection class.</param>
        public SQLBaseCommand(string cmdText, SQLBaseConnection connection)
            : this(cmdText, connection, (SQLBaseTransaction)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SQLBaseCommand class when given the
        /// text of the query, database connection, and transaction.
        /// </summary>
        /// <param name="cmdText">Text of the Transact-SQL statement or stored procedure.</param>
        /// <param name="connection">A SQLBaseConnection class.</param>
        /// <param name="txn">A SQLBaseTransaction class.</param>
        public SQLBaseCommand(string cmdText, SQLBaseConnection connection, SQLBaseTransaction txn)
            : this()
        {
            // The connection may be null. It is only waited on and registered with when present.
            using (connection != null ? connection.WaitForLongToComplete(false) : (IDisposable)null)
            {
                designTimeVisible = true;
                m_commandText = cmdText;
                m_connection = connection;
                // A weak reference is registered so the connection can track its commands without
                // keeping them alive. Dispose removes the entry.
                if (m_connection != null)
                    m_connection.m_referencedCommands.Add(new WeakReference(this));

                // An explicit transaction takes precedence. Otherwise the connection's current
                // transaction, if any, is used.
                m_currentTxn = txn != null ? txn : (connection != null ? connection.Transaction : null);

                // This opens the server cursor right away when the connection is open. Otherwise
                // it only subscribes to the connection's state changes, and the open happens
                // later.
                OpenCursor();
            }
        }

        /// <summary>
        /// Gets whether the connection uses ANSI join syntax.
        /// </summary>
        public bool AnsiJoinSyntax
        {
            get
            {
                return m_connection != null ? m_connection.AnsiJoinSyntax : false;
            }
        }

        /// <summary>
        /// Gets or sets the Transact-SQL statement, table name or stored procedure to execute at the data source.
        /// </summary>
        public override string CommandText
        {
            get
            {
                return m_commandText;
            }
            set
            {
                m_commandText = value;
                Unprepare();
            }
        }

        /// <summary>
        /// Gets or sets the time to wait while trying to execute a command
        /// before terminating the attempt and generating an error.
        /// </summary>
        public override int CommandTimeout
        {
            get
            {
                if (m_connection != null)
                {
                    return m_connection.GetCommandTimeout();
                }

                return 0;
            }
            set
            {
                if (m_connection == null)
                {
                    throw new System.InvalidOperationException("Cannot Set a command timeout on command object without a database connection.");
                }

                // On a server connection the timeout set here is silently ignored.
                if (!(m_connection is SQLBaseServerConnection))
                {
                    m_connection.SetCommandTimeout(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Transact-SQL statement, table name or stored procedure to execute at the data source.
        /// </summary>
        public override CommandType CommandType
        {
            get
            {
                return m_commandType;
            }
            set
            {
                if (value != CommandType.Text
                   && value != CommandType.StoredProcedure
                   && value != CommandType.TableDirect)
                {
                    throw new System.NotSupportedException("Unsupported command type: " + value
                        + ".");
                }

                m_commandType = value;
                Unprepare();
            }
        }

        /// <summary>
        /// Gets or sets the database connection.
        /// </summary>
        public SQLBaseConnection Connection
        {
            get
            {
                return m_connection;
            }
            set
            {
                if (m_connection != value)
                {
                    Unprepare();
                    CloseCursor();
                    m_connection = value;

                    if (m_connection != null)
                    {
                        m_currentTxn = m_connection.Transaction;
                    }
                    else
                    {
                        m_currentTxn = null;
                    }

                    OpenCursor();
                }
            }
        }

        /// <summary>
        /// Gets the cursor handle to use for calls to the server.
        /// </summary>
        public ushort Cursor
        {
            get
            {
                // The handle is opened lazily. A second zero after OpenCursor means the server
                // handed back no usable cursor, which is reported as cursor-busy.
                if (0 == m_backend_cursor)
                {
                    OpenCursor();
                    if (0 == m_backend_cursor)
                    {
                        throw new SQLBaseException(SQLBaseError.SERVER_ERROR_CURSORBUSY, -1, null, null, null, SourceFilePath, 238);
                    }
                }
                return m_backend_cursor;
            }
        }

        System.Data.IDbConnection System.Data.IDbCommand.Connection
        {
            get { return this.Connection; }
            set { this.Connection = (SQLBaseConnection)value; }
        }

        System.Data.IDataParameterCollection System.Data.IDbCommand.Parameters
        {
            get { return this.m_parameters; }
        }

        System.Data.IDbTransaction System.Data.IDbCommand.Transaction
        {
            get { return this.Transaction; }
            set { this.Transaction = (SQLBaseTransaction)value; }
        }

        /// <summary>
        /// Returns the isolation level of the connection.
        /// </summary>
        public string IsolationLevel
        {
            get
            {
                if (m_connection != null)
                {
                    if (!String.IsNullOrEmpty(m_connection.IsolationLevel))
                    {
                        return m_connection.IsolationLevel;
                    }
                    return m_connection.DefaultIsolationLevel;
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the time to wait while trying to get the lock.
        /// </summary>
        public int LockTimeout
        {
            get
            {
                // -2 is returned when there is no connection.
                return m_connection != null ? m_connection.LockTimeout : -2;
            }
            set
            {
                if (m_connection == null)
                {
                    throw new System.InvalidOperationException("Cannot Set a command timeout on command object without a database connection.");
                }

                m_connection.LockTimeout = value;
            }
        }

        /// <summary>
        /// Gets the SQLBaseParameterCollection.
        /// </summary>
        public SQLBaseParameterCollection Parameters
        {
            get
            {
                return m_parameters;
            }
            internal set
            {
                m_parameters = value;
            }
        }

        /// <summary>
        /// Gets the flag to create a new CursorHandle ( sets the m_bBeginTxn flag in the protocol to 0)
        /// This flag is configured via SetPreserveContext.
        /// </summary>
        public bool PreserveContext
        {
            get
            {
                return m_bPreserveContext;
            }
            set
            {
                SetPreserveContext(value);
            }
        }

        /// <summary>
        /// Gets or sets the SQLBaseTransaction within which the command executes.
        /// </summary>
        public SQLBaseTransaction Transaction
        {
            get
            {
                if (m_connection == null)
                {
                    return null;
                }

                return m_connection.Transaction;
            }
            set
            {
                //if current txn wasn't commited or rolled back, this push of autocommit will be lost;
                // we have no choice here except to assume that the txn was committed or rolled back...
                if (DbTransaction != value)
                {
                    //remove existing handlers (could be 'myself' update, or we could be setting NULL to "go back to normal")
                    if (Transaction != null)
                    {
                        Transaction.TransactionCommitted -= TransactionCommittedOrRolledBack;
                        Transaction.TransactionRolledBack -= TransactionCommittedOrRolledBack;
                    }

                    // The handlers are attached to value, the transaction being assigned.
                    if (value != null)
                    {
                        //enter a transaction; stamp out autocommit, but record what it was before it changed
                        //await commit OR rollback to reinstate autocommit
                        value.TransactionCommitted += TransactionCommittedOrRolledBack;
                        value.TransactionRolledBack += TransactionCommittedOrRolledBack;
                        // The autocommit state in force before the transaction is remembered, so a
                        // commit, rollback or detach can restore it.
                        m_bAutoCommitLast = m_bAutoCommit;
                        if (m_connection != null)
                        {
                            // A command can join only the transaction already current on its
                            // connection, or set one when the connection has none.
                            if (m_connection.Transaction != null && m_connection.Transaction != value)
                            {
                                throw new NotSupportedException("Cannot apply a transaction from a different SQLBaseConnection to this SQLBaseCommand");
                            }

                            m_connection.Transaction = value;
                        }

                        SetAutoCommit(false);
                    }
                    else
                    {
                        //if we were removing a Transaction - behave the way we did if it has been committed, or rolledback
                        SetAutoCommit(m_bAutoCommitLast);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets how command results are applied to the DataRow when used by the Update method of a DbDataAdapter.
        /// </summary>
        public override UpdateRowSource UpdatedRowSource
        {
            get
            {
                return m_updatedRowSource;
            }
            set
            {
                m_updatedRowSource = value;
            }
        }

        /// <summary>
        /// Used internally for processing the SQL statement.
        /// </summary>
        internal List<string> BindList
        {
            get { return m_ParsedBinds; }
        }

        /// <summary>
        /// Gets the indexes for parsed parameters.
        /// Used internally for search the parameter index based on parameter name.
        /// </summary>
        internal List<string> ParsedParameterNames
        {
            get
            {
                return m_ParsedParameterNames;
            }
        }

        /// <summary>
        /// Used internally for parsing the SQL statement.
        /// </summary>
        internal string ParsedStatement
        {
            get
            {
                if (m_ParsedStatement == null)
                {
                    m_ParsedStatement = string.Empty;
                }
                return m_ParsedStatement;
            }
        }

        /// <summary>
        /// Attempts to cancel the execution of a SQLBaseCommand object.
        /// </summary>
        public override void Cancel()
        {
            Vallara.SQLBase.Data.SQLBaseConnection.SendCancelCommand(Connection.ConnectionString, this.Cursor);
        }

        /// <summary>
        /// Creates a new instance of a SQLBaseCommand class.
        /// </summary>
        /// <returns></returns>
        public SQLBaseCommand Clone()
        {
            SQLBaseCommand cmd = new SQLBaseCommand(m_commandText, m_connection, m_currentTxn);
            // The clone's constructor has already opened a cursor. Setting CommandType then
            // unprepares it, and setting CommandTimeout throws if there is no connection.
            cmd.CommandType = CommandType;
            cmd.CommandTimeout = CommandTimeout;
            cmd.LockTimeout = LockTimeout;
            cmd.Site = Site;
            foreach (SQLBaseParameter param in Parameters)
            {
                cmd.Parameters.Add(param.Clone());
            }
            return cmd;
        }

        /// <summary>
        /// Creates a new instance of a SQLBaseParameter object.
        /// </summary>
        /// <returns></returns>
        public SQLBaseParameter CreateParameter()
        {
            return new SQLBaseParameter(this);
        }

        /// <summary>
        /// Executes a Transact-SQL statement against the SQLBase data source and
        /// returns the number of rows affected.
        /// </summary>
        /// <returns>The number of rows affected.</returns>
        /// <remarks>
        /// For UPDATE, INSERT, and DELETE statements, the return value is the number
        /// of rows affected by the command. For all other types of statements, the
        /// return value is -1.  If a rollback occurs, the return value is also -1.
        /// </remarks>
        public override int ExecuteNonQuery()
        {
            _checkConnection();
            Prepare();

            Log.Info(Log.Facility.DRIVER,
                string.Format("ExecuteNonQuery, executing {0} on cursor {1}",
                    ParsedStatement.Replace("\r", "").Replace("\n", "\\n"),
                    Cursor));

            switch (m_ParsedType)
            {
                case SQLType.Store:
                    m_resultset.Store();
                    return 0;
                case SQLType.Erase:
                    m_resultset.Erase();
                    return 0;
                // The statement itself is run only when there are no parameters. Load may add a
                // parameter while it runs and removes it afterwards.
                case SQLType.LoadUnload:
                    bool isClient;
                    GetSQLBaseParameter(Parameter.SQLBASE_PARM_LOADCLIENTFILE, out isClient);

                    if (m_parameters == null || m_parameters.Count == 0)
                    {
                        // The prefix tests run on the parsed statement, ignoring case. A
                        // LOAD/UNLOAD type with neither prefix does nothing and still returns 0.
                        if (m_ParsedStatement.StartsWith("LOAD", StringComparison.OrdinalIgnoreCase))
                        {
                            Load(isClient);
                        }
                        else if (m_ParsedStatement.StartsWith("UNLOAD", StringComparison.OrdinalIgnoreCase))
                        {
                            Unload(isClient);
                        }
                    }
                    return 0;
                default:
                    m_resultset.Execute();
                    // Store, Erase and Load/Unload return 0, not -1. Other statements return the
                    // result set's affected-row count.
                    return m_resultset.RecordsAffected;
            }
        }

        /// <summary>
        /// Sends the BindValue data to the server and builds a SQLBaseDataReader.
        /// </summary>
        /// <returns>A SQLBaseDataReader object.</returns>
        public SQLBaseDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        /// <summary>
        /// Reads forward-only data from the SQLBase database.
        /// </summary>
        /// <param name="behavior">One of the System.Data.CommandBehavior values.</param>
        /// <returns>A SQLBaseDataReader object.</returns>
        public SQLBaseDataReader ExecuteReader(CommandBehavior behavior)
        {
            this._checkConnection();
            this.Prepare(behavior);

            Log.Info(Log.Facility.DRIVER,
                string.Format("ExecuteReader, executing {0} on cursor {1}",
                    ParsedStatement.Replace("\r", "").Replace("\n", "\\n"),
                    Cursor));

            this.m_resultset.Execute();
            // With CloseConnection, the reader is handed the connection so that closing the reader
            // closes it too.
            if ((behavior & CommandBehavior.CloseConnection) == CommandBehavior.CloseConnection)
            {
                return new SQLBaseDataReader(this.m_resultset, this.m_connection);
            }
            else
            {
                return new SQLBaseDataReader(this.m_resultset);
            }
        }

        /// <summary>
        /// Executes the query and returns the first column of the first row
        /// in the resultset returned by the query.
        /// </summary>
        /// <returns>First column of the first row in the resultset.</returns>
        public override object ExecuteScalar()
        {
            _checkConnection();

            Prepare();

            Log.Info(Log.Facility.DRIVER,
                string.Format("ExecuteScalar, executing {0} on cursor {1}",
                    ParsedStatement.Replace("\r", "").Replace("\n", "\\n"),
                    Cursor));

            m_resultset.Execute();
            // Only the first column of the first row is read. An empty result gives null and not
            // DBNull. The reader is always disposed.
            using (SQLBaseDataReader reader = new SQLBaseDataReader(m_resultset))
            {
                if (reader.Read())
                {
                    return reader.GetValue(0);
                }
            }
            return null;
        }


        /// <summary>
        /// Gets the command extensions object.
        /// </summary>
        /// <returns>the command extensions object for the command.</returns>
        public SQLBaseCommandExtensions GetCommandExtensions()
        {
            return new SQLBaseCommandExtensions(this);
        }

        /// <summary>
        /// Gets parameter information for the specified SQLBase parameter.
        /// </summary>
        /// <param name="parameter">SQLBase parameter name.</param>
        /// <param name="value">Parameter value byte array.</param>
        /// <param name="length">Byte array length.</param>
        /// <b>Example : </b>
        /// <code>
        /// byte[] arrvalue;
        /// int length = 0;
        /// command.GetSQLBaseParameter(SQLBaseConnStrKeyWords.SQLBASE_CONNPOOLINTERVAL, out arrvalue, out length);
        /// </code>	
        public void GetSQLBaseParameter(ushort parameter, ref byte[] value, ref int length)
        {
            // PRESERVECONTEXT is answered from the local flag, with no round trip to the server.
            if (parameter == (ushort)Parameter.SQLBASE_PARM_PRESERVECONTEXT)
            {
                GetPreserveContext(ref value, ref length);
                return;
            }
            Connection.GetSQLBaseParameter(Cursor, parameter, ref value, ref length);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void GetSQLBaseParameter(short parameter, ref byte[] value, ref int length)
        {
            GetSQLBaseParameter((ushort)parameter, ref value, ref length);
        }

        /// <summary>
        /// Gets parameter information for the specified SQLBase parameter.
        /// </summary>
        /// <param name="parameter">SQLBase parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <b>Example : </b>
        /// <code>
        /// bool value;
        /// command.GetSQLBaseParameter( SQLBaseConnStrKeyWords.SQLBASE_ALLOWBIGRANGEClauses, out value );
        /// </code>	
        public void GetSQLBaseParameter(ushort parameter, out bool value)
        {
            int len = 0;
            // All typed getters share m_cachedValue, so the buffer may be replaced by
            // GetPreserveContext's 4-byte array. Calls on one command must not overlap.
            GetSQLBaseParameter(parameter, ref m_cachedValue, ref len);
            value = BitConverter.ToBoolean(m_cachedValue, 0);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void GetSQLBaseParameter(short parameter, out bool value)
        {
            GetSQLBaseParameter((ushort)parameter, out value);
        }

        /// <summary>
        /// Gets parameter information for the specified SQLBase parameter.
        /// </summary>
        /// <param name="parameter">SQLBase parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <b>Example : </b>
        /// <code>
        /// short value;
        /// command.GetSQLBaseParameter( SQLBaseConnStrKeyWords.SQLBASE_CONNPOOLINTERVAL, out value );
        /// </code>	
        public void GetSQLBaseParameter(ushort parameter, out short value)
        {
            int len = 0;
            GetSQLBaseParameter(parameter, ref m_cachedValue, ref len);
            value = BitConverter.ToInt16(m_cachedValue, 0);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void GetSQLBaseParameter(short parameter, out short value)
        {
            GetSQLBaseParameter((ushort)parameter, out value);
        }

        /// <summary>
        /// Gets parameter information for the specified SQLBase parameter.
        /// </summary>
        /// <param name="parameter">SQLBase parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <b>Example : </b>
        /// <code>
        /// int value;
        /// command.GetSQLBaseParameter( SQLBaseConnStrKeyWords.SQLBASE_CONNPOOLINTERVAL, out value );
        /// </code>	
        public void GetSQLBaseParameter(ushort parameter, out int value)
        {
            int len = 0;
            GetSQLBaseParameter(parameter, ref m_cachedValue, ref len);
            value = BitConverter.ToInt32(m_cachedValue, 0);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void GetSQLBaseParameter(short parameter, out int value)
        {
            GetSQLBaseParameter((ushort)parameter, out value);
        }

        /// <summary>
        /// Gets parameter information for the specified SQLBase parameter.
        /// </summary>
        /// <param name="parameter">SQLBase parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <b>Example : </b>
        /// <code>
        /// string value;
        /// command.GetSQLBaseParameter( SQLBaseConnStrKeyWords.SQLBASE_CONNPOOLINTERVAL, out value );
        /// </code>	
        public void GetSQLBaseParameter(ushort parameter, out string value)
        {
            int len = 0;
            GetSQLBaseParameter(parameter, ref m_cachedValue, ref len);
            // Only len bytes are decoded, so any stale bytes left after the value in the shared
            // buffer are ignored.
            value = Vallara.SQLBase.Data.MessageLayer.DataConverter.Encoding.Default.GetString(m_cachedValue, 0, len);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void GetSQLBaseParameter(short parameter, out string value)
        {
            GetSQLBaseParameter((ushort)parameter, out value);
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        internal void GetSQLBaseParameter(Parameter parameter, out Boolean value)
        {
            GetSQLBaseParameter((ushort)parameter, out value);
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        internal void GetSQLBaseParameter(Parameter parameter, out short value)
        {
            GetSQLBaseParameter((ushort)parameter, out value);
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        internal void GetSQLBaseParameter(Parameter parameter, out int value)
        {
            GetSQLBaseParameter((ushort)parameter, out value);
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        internal void GetSQLBaseParameter(Parameter parameter, out string value)
        {
            GetSQLBaseParameter((ushort)parameter, out value);
        }


        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region IDbCommand Members

        IDbDataParameter IDbCommand.CreateParameter()
        {
            return CreateParameter();
        }

        IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }
        #endregion

        /// <summary>
        /// Creates a prepared (or compiled) version of the command on the data source.
        /// </summary>
        public override void Prepare()
        {
            Prepare(CommandBehavior.Default);
        }

        /// <summary>
        /// Creates a prepared (or compiled) version of the command on the data source.
        /// </summary>
        /// <param name="behavior">One of the System.Data.CommandBehavior values.</param>
        public void Prepare(CommandBehavior behavior)
        {
            if (m_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            // Preparation happens only once until Unprepare or a state change clears
            // m_bIsPrepared. Setting CommandText, CommandType or Connection clears it.
            if (m_bIsPrepared == false)
            {
                // Pickup the current transaction.  We might have
                // transaction coming in from the connection
                // object...and it needs to be passed along to the
                // cursor object.
                m_currentTxn = m_connection.Transaction;

                // Any open result set from an earlier execution is closed before the statement is
                // re-parsed.
                m_resultset.Close();
                ParseStatement();

                m_resultset.SetStatementType(m_ParsedType);

                // For StoredProcedure and TableDirect the method returns before m_bIsPrepared is
                // set. Each later call therefore parses again and sends no server prepare.
                if(CommandType == CommandType.StoredProcedure || CommandType == CommandType.TableDirect)
                {
                    return;
                }
                // STORE and ERASE are run straight through the result set and need no server-side
                // prepare.
                if (m_ParsedType != SQLType.Store && m_ParsedType != SQLType.Erase)
                {
                    bool hasChangedKeyInfo = false;

                    // KeyInfo is switched on only for the prepare of a query and is switched off
                    // again afterwards. If the server rejects the setting, the exception is
                    // ignored and prepare continues without key info.
                    if (m_ParsedType == SQLType.Query && (behavior & CommandBehavior.KeyInfo) == CommandBehavior.KeyInfo)
                    {
                        try
                        {
                            SetSQLBaseParameter((ushort)Parameter.SQLBASE_PARM_KEYINFO, 1);
                            hasChangedKeyInfo = true;
                        }
                        catch(SQLBaseException)
                        {}
                    }

                    m_resultset.Prepare();

                    // If m_resultset.Prepare throws, this reset is skipped and KEYINFO stays at 1
                    // on the cursor.
                    if (hasChangedKeyInfo)
                    {
                        SetSQLBaseParameter((ushort)Parameter.SQLBASE_PARM_KEYINFO, 0);
                    }
                }

                m_bIsPrepared = true;
            }
        }

        /// <summary>
        /// Sets parameter information for the specified SQLBase parameter.
        /// </summary>
        /// <param name="parameter">SQLBase parameter name.</param>
        /// <param name="array">Parameter value byte array.</param>
        /// <param name="length">Byte array length.</param>
        /// <b>Example : </b>
        /// <code>
        /// byte[]arrvalue = new byte[2];
        /// int valuelen = 0;
        /// SQLBaseCommand command = new SQLBaseCommand();
        /// command.SetSQLBaseParameter( SQLBaseConnStrKeyWords.SQLBASE_CONNPOOLINTERVAL, arrvalue, valuelen );
        /// </code>	
        [Obsolete("Compatibility only. For new code, use one of the other SetSQLBaseParameter(ushort, object) overloads.")]
        public void SetSQLBaseParameter(int parameter, byte[] array, int length)
        {
            if (!IsValidConnection())
            {
                return;
            }

            // PRESERVECONTEXT is mirrored locally from the first byte, so GetSQLBaseParameter can
            // answer without the server.
            if (parameter == (int)Parameter.SQLBASE_PARM_PRESERVECONTEXT)
            {
                m_bPreserveContext = Convert.ToBoolean(array[0]);
            }

            Connection.SetSQLBaseParameter(Cursor, (ushort)parameter, (object)array);
        }

        /// <summary>
        /// Sets parameter information for the specified SQLBase parameter.
        /// </summary>
        /// <param name="parameter">SQLBase parameter name.</param>
        /// <param name="value">Object specified as String, integer, short or boolean.</param>
        /// <b>Example : </b>
        /// <code>
        /// SQLBaseCommand command = new SQLBaseCommand();
        /// object value = "infobright";
        /// command.SetSQLBaseParameter( SQLBaseConnStrKeyWords.SQLBASE_PASSWORD, value );
        /// </code>	
        public void SetSQLBaseParameter(ushort parameter, object value)
        {
            // With no open connection the setter is a silent no-op and local flags are left
            // unchanged.
            if (!IsValidConnection())
            {
                return;
            }

            if (parameter == (ushort)Parameter.SQLBASE_PARM_PRESERVECONTEXT)
            {
                m_bPreserveContext = Convert.ToBoolean(value);
            }
            else if (parameter == (ushort)Parameter.SQLBASE_PARM_AUTOCOMMIT)
            {
                m_bAutoCommit = Convert.ToBoolean(value);
            }

            m_connection.SetSQLBaseParameter(Cursor, parameter, value);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void SetSQLBaseParameter(short parameter, object value)
        {
            SetSQLBaseParameter((ushort)parameter, value);
        }

        /// <summary>
        /// Sets parameter information for the specified SQLBase parameter.
        /// </summary>
        /// <param name="parameter">SQLBase parameter name.</param>
        /// <param name="value">Object specified as String, integer, short or boolean.</param>
        /// <b>Example : </b>
        /// <code>
        /// SQLBaseCommand command = new SQLBaseCommand();
        /// bool value = false;
        /// command.SetSQLBaseParameter( SQLBaseConnStrKeyWords.SQLBASE_ALLOWBIGRANGEClauses, value );
        /// </code>	
        public void SetSQLBaseParameter(ushort parameter, bool value)
        {
            if (!IsValidConnection())
            {
                return;
            }

            if (parameter == (ushort)Parameter.SQLBASE_PARM_PRESERVECONTEXT)
            {
                m_bPreserveContext = Convert.ToBoolean(value);
            }
            else if (parameter == (ushort)Parameter.SQLBASE_PARM_AUTOCOMMIT)
            {
                m_bAutoCommit = value;
            }

            m_connection.SetSQLBaseParameter(
                Cursor,
                parameter,
                value);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void SetSQLBaseParameter(short parameter, bool value)
        {
            SetSQLBaseParameter((ushort)parameter, value);
        }

        /// <summary>
        /// Sets parameter information for the specified SQLBase parameter.
        /// </summary>
        /// <param name="parameter">SQLBase parameter name.</param>
        /// <param name="value">Object specified as String, integer, short or boolean.</param>
        /// <b>Example : </b>
        /// <code>
        /// SQLBaseCommand command = new SQLBaseCommand();
        /// short value = 60;
        /// command.SetSQLBaseParameter( SQLBaseConnStrKeyWords.SQLBASE_CONNPOOLINTERVAL, value );
        /// </code>	
        public void SetSQLBaseParameter(ushort parameter, short value)
        {
            if (!IsValidConnection())
            {
                return;
            }

            if (parameter == (ushort)Parameter.SQLBASE_PARM_PRESERVECONTEXT)
            {
                m_bPreserveContext = Convert.ToBoolean(value);
            }

            m_connection.SetSQLBaseParameter(
                Cursor,
                parameter,
                (short)value);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void SetSQLBaseParameter(short parameter, short value)
        {
            SetSQLBaseParameter((ushort)parameter, value);
        }

        /// <summary>
        /// Sets parameter information for the specified SQLBase parameter.
        /// </summary>
        /// <param name="parameter">SQLBase parameter name.</param>
        /// <param name="value">Object specified as String, integer, short or boolean.</param>
        /// <b>Example : </b>
        /// <code>
        /// SQLBaseCommand command = new SQLBaseCommand();
        /// int value = 60;
        /// command.SetSQLBaseParameter( SQLBaseConnStrKeyWords.SQLBASE_CONNPOOLINTERVAL, value );
        /// </code>	
        public void SetSQLBaseParameter(ushort parameter, int value)
        {
            if (!IsValidConnection())
            {
                return;
            }

            if (parameter == (ushort)Parameter.SQLBASE_PARM_PRESERVECONTEXT)
            {
                m_bPreserveContext = Convert.ToBoolean(value);
            }

            m_connection.SetSQLBaseParameter(
                Cursor,
                parameter,
                (int)value);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void SetSQLBaseParameter(short parameter, int value)
        {
            SetSQLBaseParameter((ushort)parameter, value);
        }

        /// <summary>
        /// Sets parameter information for the specified SQLBase parameter.
        /// </summary>
        /// <param name="parameter">SQLBase parameter name.</param>
        /// <param name="value">Object specified as String, integer, short or boolean.</param>
        /// <b>Example : </b>
        /// <code>
        /// SQLBaseCommand command = new SQLBaseCommand();
        /// string value = "infobright";
        /// command.SetSQLBaseParameter( SQLBaseConnStrKeyWords.SQLBASE_PASSWORD, value );
        /// </code>	
        public void SetSQLBaseParameter(ushort parameter, string value)
        {
            if (!IsValidConnection())
            {
                return;
            }

            if (parameter == (ushort)Parameter.SQLBASE_PARM_PRESERVECONTEXT)
            {
                m_bPreserveContext = Convert.ToBoolean(value);
            }

            m_connection.SetSQLBaseParameter(
                Cursor,
                parameter,
                value);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void SetSQLBaseParameter(short parameter, string value)
        {
            SetSQLBaseParameter((ushort)parameter, value);
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        internal void SetSQLBaseParameter(Parameter parameter, object value)
        {
            SetSQLBaseParameter((ushort)parameter, value);
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        internal void SetSQLBaseParameter(Parameter parameter, bool value)
        {
            SetSQLBaseParameter((ushort)parameter, value);
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        internal void SetSQLBaseParameter(Parameter parameter, short value)
        {
            SetSQLBaseParameter((ushort)parameter, value);
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        internal void SetSQLBaseParameter(Parameter parameter, int value)
        {
            SetSQLBaseParameter((ushort)parameter, value);
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        internal void SetSQLBaseParameter(Parameter parameter, string value)
        {
            SetSQLBaseParameter((ushort)parameter, value);
        }

        #region Transaction Handlers
        /// <summary>
        /// Fires on either commit or rollback of the attached transaction. Autocommit is restored
        /// first, then Transaction is cleared; clearing it unhooks both handlers and, because the
        /// value is null, applies m_bAutoCommitLast a second time, which leaves the same setting in
        /// place.
        /// </summary>
        void TransactionCommittedOrRolledBack()
        {
            SetAutoCommit(m_bAutoCommitLast);
            Transaction = null;
        }

        #endregion

        /// <summary>
        /// Get the bind position number from the named parameter string.
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        internal int GetBindNumberFromNamePosition(string paramName)
        {
            int nRetVal = -1;

            if (m_ParsedParameterNames != null)
            {
                for (int i = 0; i < m_ParsedParameterNames.Count; i++)
                {
                    if (String.Compare(m_ParsedParameterNames[i], paramName, true) == 0)
                    {
                        // Bind positions are 1-based. The first parsed name gives 1, and an
                        // unknown name or no parse gives -1. Names are compared without regard to
                        // case.
                        nRetVal = i + 1;
                        break;
                    }
                }
            }

            return nRetVal;
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        internal string ParsedParamGetNameForIndex(int nIndex)
        {
            string sRetVal = string.Empty;
            // An index outside 0..Count-1, or no parse at all, returns an empty string instead of
            // throwing.
            if ((m_ParsedParameterNames != null) &&
                (nIndex >= 0) && (nIndex <= m_ParsedParameterNames.Count - 1))
            {
                sRetVal = (string)m_ParsedParameterNames[nIndex];
            }

            return sRetVal;
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        internal void ParseStatement()
        {
            if (m_commandText == null)
            {
                throw new SQLBaseException("CommandText not set.", SourceFilePath, 1092);
            }

            // The parsed results are reset first so that a parse failure does not leave the
            // previous statement in place.
            m_ParsedStatement = string.Empty;
            m_ParsedType = SQLType.Unset;

            string sql = m_commandText;
            string procedureBody = null;

            // A stored-procedure name is turned into an EXECUTE statement unless it already starts
            // with EXECUTE or EXEC followed by a space. For example, "myproc" becomes "EXECUTE
            // myproc".
            if (m_commandType == System.Data.CommandType.StoredProcedure)
            {
                if (!sql.StartsWith("EXECUTE ", StringComparison.InvariantCultureIgnoreCase)
                     && !sql.StartsWith("EXEC ", StringComparison.InvariantCultureIgnoreCase))
                {
                    
                    sql = "EXECUTE " + sql;
                }

                try
                {
                    // The procedure body is looked up by the name as given, then upper-cased. Any
                    // failure leaves procedureBody null and parsing goes ahead without it.
                    procedureBody = util.GetProcedureBody(m_commandText, Connection);
             
                    if (procedureBody == null)
                        procedureBody = util.GetProcedureBody(m_commandText.ToUpper(), Connection);
                }
                catch
                {
                }
            }
 
            Vallara.SQLBase.Data.Parser.SqlParser parser =
                new Vallara.SQLBase.Data.Parser.SqlParser();

            // The parser fills the parsed statement, bind list, into list, parameter names and
            // statement type, all of which the execute paths read.
            parser.Parse(ref sql, ref m_ParsedIntos, ref m_ParsedBinds, ref m_ParsedParameterNames, ref m_ParsedStatement, ref m_ParsedType, procedureBody);
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="input"></param>
        internal void SetupMessageInput(MessageInput input)
        {
            if (Cursor == 0)
            {
                throw new SQLBaseException(SQLBaseError.SERVER_ERROR_NOCURSOR, -1, null, null, null, SourceFilePath, 1130);
            }

            input.SetConnectInfo(Connection.ConnectionHandle, Cursor);
        }

        /// <summary>
        /// Releases the resources used by the SQLBaseCommand.
        /// </summary>
        /// <param name="disposing">Set this to true to also release managed objects.</param>
        protected override void Dispose(bool disposing)
        {
            Count(string.Format("{0}.{1}",
                this.GetType().Name,
                System.Reflection.MethodBase.GetCurrentMethod().Name),
                ref __disposeCount);

            // Dispose is idempotent. A second call, or a finalizer-style call with disposing
            // false, only sets the flag.
            if (!m_disposed)
            {
                if (disposing)
                {
                    if (m_connection != null)
                    {
                        // Entries are removed from m_referencedCommands while it is being
                        // enumerated. Dead weak references and the entry for this command are both
                        // dropped.
                        foreach (WeakReference reference in m_connection.m_referencedCommands)
                        {
                            if (!reference.IsAlive || (reference.IsAlive && reference.Target == this))
                            {
                                m_connection.m_referencedCommands.Remove(reference);
                            }
                        }
                    }

                    // Cursor close failures are swallowed so that Dispose still closes and
                    // releases the result set and sets m_disposed.
                    try
                    {
                        CloseCursor();
                    }
                    catch
                    { }

                    if (m_resultset != null)
                    {
                        m_resultset.Close();
                        m_resultset.Dispose();
                        m_resultset = null;
                    }
                }
                m_disposed = true;
            }
        }

        private void _checkConnection()
        {
            // Execution needs the Open bit, so Open combined with another flag such as Executing
            // also passes.
            if (!(m_connection != null && ((m_connection.State & ConnectionState.Open) == ConnectionState.Open)))
            {
                throw new System.InvalidOperationException("Connection must valid and open.  Check your connection before executing a command.");
            }

            if (m_backend_cursor == 0)
            {
                OpenCursor();
            }

            // The command caches the transaction it last saw. When the connection's transaction
            // has changed since then, the cursor's autocommit is brought in line with the
            // connection and the statement is unprepared, so the next Prepare picks up the new
            // transaction.
            if (m_currentTxn != m_connection.Transaction)
            {
                m_currentTxn = m_connection.Transaction;

                // m_bAutoCommitLast is recorded before SetAutoCommit so that a later detach or
                // transaction end restores this value and not an older one.
                m_bAutoCommitLast = m_connection.AutoCommit;
                SetAutoCommit(m_connection.AutoCommit);

                Unprepare();
            }
        }

        private void CallOpenCursorOnConnectionObject()
        {
            // The argument false asks the connection for a cursor on the current session rather
            // than a new connection.
            MessageConnectOut outdata = m_connection.SendConnectOrOpenCursor(false /* do not get a new connection */);
            if (outdata.errorCode != 0)
            {
                // When the server cannot open a connection, that code is reported as having no
                // cursor available. Every other non-zero code is thrown unchanged.
                if (outdata.errorCode == (short)SQLBaseError.SERVER_ERROR_UNABLEOPENSERVERCONNECTION)
                {
                    throw new SQLBaseException(
                        SQLBaseError.SERVER_ERROR_NOAVAILABLE_CURSOR,
                        -1,
                        null,
                        null,
                        null,
                        SourceFilePath,
                        1220);
                }
                throw new SQLBaseException(
                    outdata.errorCode,
                    -1,
                    null,
                    null,
                    null,
                    SourceFilePath,
                    1222);
            }
            // On success the server cursor number replaces any previous handle. The caller is
            // expected to have closed the old one.
            m_backend_cursor = outdata.serverCursor;
        }

        internal void CloseCursor()
        {
            InternalCloseCursor();

            if (m_connection != null)
            {
                m_connection.StateChange -= m_stateHandler;
            }
        }

        private void Count(string context, ref int counter)
        {
        }

        private void DisconnectCursor()
        {
            try
            {
                MessageDisconnectIn input = new MessageDisconnectIn();
                SetupMessageInput(input);

                MessageCommandDisconnect sender = new MessageCommandDisconnect(Connection.Messager);
                MessageDisconnectOut outdata = sender.Send(input);
                if (outdata.errorCode != 0)
                {
                    throw new SQLBaseException("Error during disconnect", SourceFilePath, 1252);
                }
            }
            catch (Exception)
            {
            }
        }

        private void GetPreserveContext(ref byte[] value, ref int length)
        {
            // The bool is written as one byte at offset 0 and reported as length 4. Readers use
            // BitConverter at offset 0.
            value = new byte[4];
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(new System.IO.MemoryStream(value));
            writer.Write(m_bPreserveContext);
            length = 4;
        }

        private bool GetPreserveContext()
        {
            return m_bPreserveContext;
        }

        private void HandleStateChange(object sender, StateChangeEventArgs e)
        {
            // Only events from the command's own connection are handled. If the command is moved
            // to another connection, this handler is taken off the old one in CloseCursor.
            if (sender == m_connection)
            {
                // On Closed or Broken the server cursor is released and the prepared state is
                // dropped, so the next execute re-parses and prepares on a fresh cursor.
                if (e.CurrentState == ConnectionState.Closed || e.CurrentState == ConnectionState.Broken)
                {
                    InternalCloseCursor();
                    m_bIsPrepared = false;
                }
                else if ((e.CurrentState & ConnectionState.Open) == ConnectionState.Open &&
                    (e.OriginalState & ConnectionState.Open) != ConnectionState.Open)
                {
                    InternalOpenCursor();
                    m_bIsPrepared = false;
                }
            }
        }

        private void InternalCloseCursor()
        {
            if (m_backend_cursor == 0)
            {
                return;
            }

            Count(string.Format("{0}.{1}",
                this.GetType().Name,
                System.Reflection.MethodBase.GetCurrentMethod().Name),
                ref __closeCount);

            if (m_connection == null)
            {
                m_backend_cursor = 0;
                return;
            }

            // When the connection is closed and has no handle, there is no session to send a
            // disconnect to. Only the local handle is cleared.
            if (m_connection.State == ConnectionState.Closed &&
                m_connection.ConnectionHandle == 0)
            {
                m_backend_cursor = 0;
                return;
            }

            // A server connection uses one special cursor handle, so no disconnect message is sent
            // for it and GlobalCursorCount is left unchanged. m_backend_cursor also stays non-zero
            // on this path.
            if (m_connection.IsServerConnection())
            {
                return;
            }

            DisconnectCursor();
            // GlobalCursorCount is decremented only after a disconnect attempt. This matches the
            // increment in InternalOpenCursor, which also skips server connections.
            m_connection.GlobalCursorCount--;

            Log.Info(Log.Facility.CONNECTION,
                string.Format("Cursor # {0} disconnected; Session = {1}, Cursor count = {2}",
                Cursor, m_connection.ConnectionHandle, m_connection.GlobalCursorCount));

            // The handle is zeroed last because the log line above reads Cursor. If it were zeroed
            // earlier, that read would try to open a new cursor.
            m_backend_cursor = 0;
        }

        private void InternalOpenCursor()
        {
            if (!IsValidConnection())
            {
                return;
            }

            Count(string.Format("{0}.{1}",
                this.GetType().Name,
                System.Reflection.MethodBase.GetCurrentMethod().Name),
                ref __openCount);

            // This sets m_backend_cursor. Every SetSQLBaseParameter call below goes through
            // Cursor, so the cursor must exist before them.
            CallOpenCursorOnConnectionObject();

            //This is a special cursor handle
            if (m_connection.IsServerConnection())
            {
                return;
            }

            // Autocommit is pushed to the cursor only when the connection has it on. Otherwise the
            // cursor keeps the server's own setting.
            m_bAutoCommitLast = m_connection.AutoCommit;
            if (m_connection.AutoCommit)
            {
                SetAutoCommit(m_connection.AutoCommit);
            }

            // Preserve-context is always turned on for a new cursor. This also sets
            // m_bPreserveContext through SetSQLBaseParameter.
            SetPreserveContext(true);

            m_connection.SetInputMessageSize(Cursor, null);
            m_connection.SetOutputMessageSize(Cursor, null);

            m_connection.GlobalCursorCount++;

            Log.Info(Log.Facility.CONNECTION,
                string.Format("Cursor # {0} connected; Session = {1}, Cursor count = {2}",
                Cursor, m_connection.ConnectionHandle, m_connection.GlobalCursorCount));
                
            // A new cursor carries no prepared statement from any earlier cursor, so the command
            // must be parsed and prepared again.
            Unprepare();
        }

        private bool IsValidConnection()
        {
            if (!(m_connection != null && ((m_connection.State & ConnectionState.Open) == ConnectionState.Open)))
            {
                return false;
            }

            return true;
        }

        internal void OpenCursor()
        {
            InternalOpenCursor();

            // A single delegate instance is kept so that the same object can later be removed with
            // -= in CloseCursor.
            if (m_stateHandler == null)
            {
                m_stateHandler = new StateChangeEventHandler(this.HandleStateChange);
            }
            
            // This runs even when InternalOpenCursor returned early because the connection was not
            // open. The handler then opens the cursor once the connection reaches Open. With no
            // connection nothing is subscribed.
            if (m_connection != null)
            {
                m_connection.StateChange += m_stateHandler;
            }
        }

        private void SetAutoCommit(bool flag)
        {
            SetSQLBaseParameter(Parameter.SQLBASE_PARM_AUTOCOMMIT, flag);
        }

        private void SetConnectionAutoCommit(byte[] value)
        {
            m_connection.AutoCommit = value[0] != 0;
        }

        private void SetPreserveContext(bool value)
        {
            SetSQLBaseParameter(Parameter.SQLBASE_PARM_PRESERVECONTEXT, value);
        }

        /// <summary>
        /// Clearing the parsed text and the flag makes the next Prepare parse and prepare again on
        /// the server.
        /// </summary>
        private void Unprepare()
        {
            m_ParsedStatement = string.Empty;
            m_bIsPrepared = false;
        }

        /// <summary>
        /// Load data into table
        /// </summary>
        /// <param name="isClient"></param>
        protected void Load(bool isClient)
        {
            bool bBypass = false;
            if (isClient)
            {
                string fileName;
                GetSQLBaseParameter(Parameter.SQLBASE_PARM_LOADFILEPATH, out fileName);
                bool dir;
                GetSQLBaseParameter(Parameter.SQLBASE_PARM_LOADDIR, out dir);
                // Client-side loads from a directory are not supported.
                if (dir)
                {
                    throw new NotSupportedException(Resources.CONTROL_Not_Supported);
                }

                try
                {
                    // The whole file is sent as one AnsiString bind value. Any read failure, such
                    // as a missing file, is reported as a file-path error.
                    string data = System.IO.File.ReadAllText(fileName);
                    SQLBaseParameter param = CreateParameter();
                    param.Value = data;
                    param.DbType = System.Data.DbType.AnsiString;
                    Parameters.Add(param);
                    bBypass = true;
                }
                catch
                {
                    throw new SQLBaseException(
                        SQLBaseError.SERVER_ERROR_SET_FILEPATH,
                        -1,
                        null,
                        null,
                        null,
                        SourceFilePath,
                        1451);
                }
            }
            m_resultset.Execute();
            // The temporary file parameter is removed only after a successful execute. If the
            // execute throws, the parameter stays in the collection.
            if (bBypass)
            {
                m_parameters.Clear();
            }
        }

        /// <summary>
        /// Unload Tabile to File or USD
        /// </summary>
        /// <param name="isClient"></param>
        protected void Unload(bool isClient)
        {
            bool mode = Connection.AutoCommit;
            // Autocommit is turned off for the unload, and the finally block restores the
            // connection's earlier setting even if the unload throws.
            SetSQLBaseParameter(Parameter.SQLBASE_PARM_AUTOCOMMIT, 0);
            try
            {
                if (isClient)
                {
                    string fileName;
                    GetSQLBaseParameter(Parameter.SQLBASE_PARM_LOADFILEPATH, out fileName);
                    bool dir;
                    GetSQLBaseParameter(Parameter.SQLBASE_PARM_LOADDIR, out dir);
                    bool append;
                    GetSQLBaseParameter(Parameter.SQLBASE_PARM_APPEND, out append);

                    if (dir)
                    {
                        throw new NotSupportedException(Resources.CONTROL_Not_Supported);
                    }
                    else if (!append && System.IO.File.Exists(fileName))
                    {
                        throw new SQLBaseException(
                            SQLBaseError.SERVER_ERROR_FILE_EXISTS,
                            -1,
                            null,
                            null,
                            null,
                            SourceFilePath,
                            1493);
                    }
                    else
                    {
                        // The first column of the first row holds the full unloaded text, which is
                        // written to the file. The reader is not disposed here.
                        SQLBaseDataReader reader = ExecuteReader();
                        reader.Read();
                        string data = (string)reader.GetString(0);
                        System.IO.File.WriteAllText(fileName, data);
                    }
                    return;
                }
                ExecuteReader();
            }
            finally
            {
                //bring the command back to original state
                SetSQLBaseParameter(Parameter.SQLBASE_PARM_AUTOCOMMIT, mode);
            }
        }

        /// <summary>
        /// Takes a regex match that begins with queryParam's name. That prefix is replaced by the
        /// value as an N'...' literal and the rest of the match is kept. With no queryParam set,
        /// the match becomes empty.
        /// </summary>
        private string WordScrambler(Match match)
        {
            if (this.queryParam == null)
                return string.Empty;

            string tail = match.Value.Remove(0, this.queryParam.ParameterName.Length);
            return string.Format("N'{0}'{1}", this.queryParam.Value.ToString(), tail);
        }

        #region DbCommand overrides

        /// <summary>
        /// Gets or sets a value indicating whether the System.Data.Common.DbCommand.CreateParameter() method is visible in a control's designer.
        /// </summary>

        [DesignOnly(true)]
        [DefaultValue(true)]
        [Browsable(false)]
        public override bool DesignTimeVisible
        {
            get { return designTimeVisible; }
            set
            {
                designTimeVisible = value;
                // This refresh makes designers pick up the changed visibility.
                TypeDescriptor.Refresh(this);
            }
        }

        /// <summary>
        /// Gets or sets the System.Data.Common.DbConnection this DbCommand uses.
        /// </summary>
        protected override DbConnection DbConnection
        {
            get { return this.Connection; }
            set { this.Connection = (SQLBaseConnection)value; }
        }

        /// <summary>
        /// Gets the collection of System.Data.Common.DbParameter objects.
        /// </summary>
        protected override DbParameterCollection DbParameterCollection
        {
            get { return this.Parameters; }
        }

        /// <summary>
        /// Gets or sets the transaction within which this Command executes.
        /// </summary>
        protected override DbTransaction DbTransaction
        {
            get { return this.Transaction; }
            set { this.Transaction = (SQLBaseTransaction)value; }
        }

        /// <summary>
        /// Creates a new instance of a System.Data.Common.DbParameter object.
        /// </summary>
        /// <returns>A System.Data.Common.DbParameter object</returns>
        protected override System.Data.Common.DbParameter CreateDbParameter()
        {
            return this.CreateParameter();
        }        

        /// <summary>
        /// Executes the System.Data.Common.DbCommand.CommandText against the System.Data.Common.DbCommand.Connection and builds an System.Data.Common.DbDataReader using one of the CommandBehavior values.
        /// </summary>
        /// <param name="behavior">
        /// One of the System.Data.CommandBehavior values, indicating options for statement 
        /// execution and data retrieval. 
        /// </param>
        /// <returns>A System.Data.Common.DbDataReader object.</returns>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return this.ExecuteReader(behavior);
        }        
        

        #endregion
        internal static DataTable m_DataTypeTable = null;
        private static int __closeCount = 1;
        private static int __disposeCount = 1;
        private static int __openCount = 1;
    }
}
