using System;
using System.Threading;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Vallara.SQLBase.Data.Collections;
using Vallara.SQLBase.Data.ConnectionPooling;
using Vallara.SQLBase.Data.Extensions;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data.Schema;
using Vallara.SQLBase.Data.Security;
using Vallara.SQLBase.Data.Utilities;
using SQLBParameter = Vallara.SQLBase.Data.Parameter;

namespace Vallara.SQLBase.Data
{
	/// <summary>
	/// SQLBaseConnection represents a connection to
	/// a SQLBase database.
	/// </summary>
	[System.ComponentModel.DesignerCategory("Code")]
	[System.Runtime.InteropServices.ComVisible(false)]
    [System.ComponentModel.DisplayName("SQLBase Connection")]
	public class SQLBaseConnection : DbConnection
	{
        #region Internal Variables

        internal  SQLBaseConnectionStringBuilder m_ConnectionString = new SQLBaseConnectionStringBuilder();        
        internal IList<WeakReference> m_dataReaderList = new ConcurrentList<WeakReference>();
        internal IList<WeakReference> m_referencedCommands = new ConcurrentList<WeakReference>();

        #endregion //Internal Variables

        #region Private Properties

        private readonly ReaderWriterLockSlim m_longOperationLock = new ReaderWriterLockSlim();
		private long gCursorCount;
        static int __closeCount = 1;
        static int __disconnect = 1;
        static int __dispose = 1;
        static int __getNonPooledConnection = 1;
        static int __getPooledConnection = 1;
        static int __openCount = 1;

        private byte[] m_cachedValue = new byte[1024];
        private readonly object m_threadLock = new Object();
        private bool m_longOperationInProgress = false;

		private bool m_autoCommit = true;
		private bool m_autoCommitLast = true; 
		private int m_CommandTimeout = -2;
        private string m_defaultIsoLevel = "";
        private static readonly Hashtable gTxnConnectionMap = new Hashtable();

        private bool m_bIsAnsiJoinSyntax = false;
		private bool m_bRecovery = true;
		protected bool m_bServerConnection = false;
		private int m_LockTimeout = -2;
		private byte m_byteMessageVersion;

        internal ConnectionInfo     m_connectionInfo;
        /* Only available after a connection has been successfully established. */
        internal MessageConnectOut? m_connectMessage;
        internal Connector m_connector;

		private string m_defaultSchema;
		private bool m_disposed = false;
        private static readonly SessionNumberAllocator m_sessionAllocator = new SessionNumberAllocator();
        private System.Security.SecureString m_cachedPassword;

        /* The connection handle */
        protected int m_handle;

		private string m_isoLevel = "";

		private Hashtable m_isoLevelMappings;
		private SQLBaseTransaction m_localCurrentTransaction;
		private byte[] m_parameterBuffer = new byte[128];
        private byte m_executeStateCount = 0;
        private byte m_fetchStateCount = 0;
		private string m_serverVersion;
		private string m_serverVersionShort;
		private ConnectionState m_state = ConnectionState.Closed;
		private byte[] m_threadID;
		private VersionHelper m_versionHelper;
        private SQLBaseClientCodePage m_codePage;
        private SQLBaseServerConnection m_cachedServerConnection;
        private bool m_backupInProgress;


        private static readonly System.Diagnostics.TraceSwitch m_traceSwitch = new System.Diagnostics.TraceSwitch("SQLBase Switch", "SQLBase trace switch");

        #endregion //Private Properties

        #region Constructors

        /// <summary>
        ///  This overload of the constructor is used to create
        ///  an instance of the SQLBaseConnection class and initializes
        ///  the attribute values to the Principal static values.
        /// </summary>
        public SQLBaseConnection()
		{
			m_isoLevelMappings = new Hashtable(7);
		}

		/// <summary>
		/// Recommended method of obtaining a database connection programmatically
        /// is to use the SQLBaseConnection class' constructor. 
		/// </summary>
		/// <param name="sConnString">A String that contains the connection string.</param>
        public SQLBaseConnection(string sConnString)
		{
            m_ConnectionString.ConnectionString = sConnString;
			m_isoLevelMappings = new Hashtable(7);
		}

        public SQLBaseConnection(DbConnectionStringBuilder sConnString)
        {
            m_ConnectionString.Clear();
            m_ConnectionString.Merge(sConnString);
            m_isoLevelMappings = new Hashtable(7);

            var builder = sConnString as SQLBaseConnectionStringBuilder;
            if (builder != null)
            {
                // The password is copied, so disposing the caller's builder leaves this
                // connection's password intact.
                m_ConnectionString.SecurePassword = builder.SecurePassword?.Copy();
            }
        }

        #endregion //Constructors

        #region Public Properties

        internal long GlobalCursorCount
        {
            get { return gCursorCount; }
            // Writes are atomic. Reads go through the plain field.
            set { Interlocked.Exchange(ref gCursorCount, value); }
        }

        /// <summary>True if the connected server supports the ANSI SQL99 join syntax</summary>
        [System.ComponentModel.DisplayName("ANSI Join Syntax")]
        [System.ComponentModel.Description("If true, the connected server supports the SQL99 ANSI JOIN syntax.")]
        public virtual bool AnsiJoinSyntax
        {
            get { return m_bIsAnsiJoinSyntax; }
        }

		/// <summary>
		/// Gets or sets the connection used to open the SQLBase database.
		/// When setting the connection string, the connection
		/// must be closed prior.
		/// </summary>
		[System.ComponentModel.DisplayName("Connection String")]
		[System.ComponentModel.Description("The connection string for connecting to the server or database.")]
		public override string ConnectionString
		{
			get { return m_ConnectionString.ConnectionString; }
			set
			{
			    if (m_ConnectionString.ConnectionString != value)
			    {
                    var pool = ConnectionPoolManager.Instance.GetPoolForConnection(this);
                    m_ConnectionString.ConnectionString = value;

                    // Only clear connection stuff if the pool for this connection has changed.
                    var newPool = ConnectionPoolManager.Instance.GetPoolForConnection(this);
                    // The connection is torn down only when the new string maps to a different
                    // pool. A change within the same pool keeps the session.
                    if (pool != null && pool != newPool)
                    {
                        Disconnect();
                        m_connector?.Close();
                        m_connector = null;
                        pool?.Remove(this);
                    }
                }
			}
		}

        internal SQLBaseConnectionStringBuilder ConnectionStringBuilder
        {
            get { return m_ConnectionString; }
        }
        
		/// <summary>
		/// Attribute is not currently used.
		/// Gets the time to wait while trying to connect before
		/// terminating the attempt and generating an error.
		/// </summary>
		[System.ComponentModel.DisplayName("Connection Timeout")]
        [System.ComponentModel.Browsable(false)]
		public override int ConnectionTimeout
		{
            get     { return 0; }
		}

		/// <summary>
		/// Gets the Database this connection is connected to. (The database name.)
		/// </summary>
		[System.ComponentModel.Category("Connection")]
		[System.ComponentModel.Description("The database this connection is connected to.")]
		public override string Database
		{
			get
            {
                return (string.IsNullOrEmpty(m_connectionInfo.InitialCatalog)) ? "" : m_connectionInfo.InitialCatalog;
            }
		}

		/// <summary>
		/// Attribute is not currently used.
		/// Gets the default isolation level for the connection.
		/// The value comes from the connection string and may be overidden
		/// later using subsequent calls to Open.
		/// </summary>
		[System.ComponentModel.DisplayName("Default Isolation Level")]
        [System.ComponentModel.Browsable(false)]
		// This exists as an interface to ADO.NET's OLEDB data provider
		public virtual string DefaultIsolationLevel
		{
			get
			{
                // A non-empty level in the connection string is normalized and cached. Without
                // one, the built-in default is returned and the cache is not changed.
                if (m_ConnectionString != null)
                {
                    string level = m_ConnectionString.IsolationLevel;
                    if (!String.IsNullOrEmpty(level))
                    {
                        m_defaultIsoLevel = SQLBaseTransaction.GetNormalizedIsolation(level);
                    }
                    else
                    {
                        return SQLBaseTransaction.DEFAULT_ISOLATION_LEVEL;
                    }
                }
                else
                {
                    return SQLBaseTransaction.DEFAULT_ISOLATION_LEVEL;
                }
				return m_defaultIsoLevel;
			}
			set
			{
                value = SQLBaseTransaction.GetNormalizedIsolation(value);
                if (m_ConnectionString != null)
                {
                    m_ConnectionString.IsolationLevel = value;
                }
				m_defaultIsoLevel = value;
			}
		}

		/// <summary>
		/// Gets the default schema of this connection. This may be the same as the user name.
		/// </summary>
		[System.ComponentModel.DisplayName("Default Schema")]
		[System.ComponentModel.Description("This returns the default schema of the connection. This is also the user name.")]
		public virtual string DefaultSchema
		{
			get
			{
				if (String.IsNullOrEmpty(m_defaultSchema))
				{
                    // Before a connection exists, the schema falls back to "SYSADM". The same
                    // happens when reading SQLPATH fails.
                    if (!m_connectMessage.HasValue)
                    {
                        return "SYSADM";
                    }

                    // When you connect to sqlbase via the query interface, the DefaultSchema is SYSADM
				    try
                    {
                        GetSQLBaseParameter(SQLBParameter.SQLPATH, out m_defaultSchema);
                    }
                    catch (Exception)
                    {
                        return "SYSADM";
                    }
				}
				return m_defaultSchema;
			}
		}

        /// <summary>
        /// Attribute is not currently used.
        /// </summary>
        [System.ComponentModel.DisplayName("Input Message Size")]
        [System.ComponentModel.Description(@"This function changes the maximum size (in bytes) of the input message buffer. The input message buffer is allocated on both the client computer and on the database server. The database server builds an input message in this buffer on the database server computer and sends it across the network to a buffer of the same size on the client. It is called an input message buffer because it is input from the client's point of view.")]
        public int InputMessageSize
        {
            get { return m_connector?.GetMessageSender()?.ReceiveBufferSize ?? m_ConnectionString.InputMessageSize; }
        }

        /// <summary>
        /// The semantics of an 'isolation level' are much like those of  a cursor sensitivity level.
        /// The isolation level determines what the user can see of the data that the user is
        /// not directly modifying. User's who want newly saved data to be immediately visible
        /// will use a low isolation level.  On the other hand, those who need more stable data
        /// use a higher isolation level, especially if they are involved in executing multiple,
        /// coordinated data modification, such as an accounting application.
        /// 
        /// Values are 'TRANSACTION_READ_UNCOMMITTED', 'TRANSACTION_READ_COMMITTED', 'TRANSACTION_REPEATABLE_READ',
        /// 'TRANSACTION_SNAPSHOT', 'TRANSACTION_SNAPSHOT_RO', or 'TRANSACTION_SERIALIZABLE'.
        /// 
        /// We have defined 'TRANSACTION_UNCOMMITTED' and 'TRANSACTION_COMMITTED' as good
        /// shorthand names for 'TRANSACTION_READ_UNCOMMITTED', 'TRANSACTION_READ_COMMITTED'.
        /// </summary>
        [System.ComponentModel.DisplayName("Isolation Level")]
        [System.ComponentModel.Description("The current isolation level in use by the connection.")]
        public virtual string IsolationLevel
        {
            get
            {
                if (!String.IsNullOrEmpty(m_isoLevel))
                {
                    return m_isoLevel;
                }
                return DefaultIsolationLevel;
            }
            set
            {
                // An empty level is rejected before any message is sent.
                if (String.IsNullOrEmpty(value))
                {
                    throw new SQLBaseException(SQLBaseError.SQLENIL, -1, new ArgumentException(), new List<string> { "<null>" }, this);
                }
                m_isoLevel = SetIsolationLevel(value);
            }
        }

        private bool m_bIsInRecovery;

        /// <summary>
        /// Attribute is not currently used.
        /// Use IsolationLevel instead.
        /// </summary>
        [Obsolete("Deprecated. Use IsolationLevel instead.")]
        [System.ComponentModel.Browsable(false)]
        public string IsolationLevelType 
        {
            get { return IsolationLevel; }
            set { IsolationLevel = value; }
        }

        [System.ComponentModel.DisplayName("Output Message Size")]
        [System.ComponentModel.Description(@"The output message buffer is allocated on both the client computer and on the database server. The client builds an output message in this buffer and sends it to a buffer of the same size on the database server. It is called an output message buffer because it is output from the client's point of view.")]
        public int OutputMessageSize
        {
            get { return m_connector?.GetMessageSender()?.SendBufferSize ?? m_ConnectionString.OutputMessageSize; }
        }

		static SQLBaseConnection()
		{
			System.Diagnostics.Trace.AutoFlush = true;
		} 

        /// <summary>
		/// This returns the port number that this connection is connected to.
		/// </summary>
		[System.ComponentModel.Category("Connection")]
		[System.ComponentModel.Description("The server port number used for the connection. This is for TCP connections only.")]
		public ushort Port
		{
			get { return m_connectionInfo.Port; }
		}

        /// <summary>
        /// This returns the server name that this connection is connected to.
        /// </summary>
        [System.ComponentModel.DisplayName("Server Name")]
        [System.ComponentModel.Description("The name of the connected server. This is the instance name.")]
        public string ServerName
        {
            get
            {
                return (string.IsNullOrEmpty(m_connectionInfo.DatabaseServerName)) ? String.Empty : m_connectionInfo.DatabaseServerName;
            }
            internal set { m_connectionInfo.DatabaseServerName = value; }
        }

		/// <summary>
		/// Gets the state of the connection.
		/// </summary>
		[System.ComponentModel.Category("Connection")]
		[System.ComponentModel.Description("The state of the connection. This supports a combination of values.")]
        [System.ComponentModel.Browsable(true)]
        public override ConnectionState State
        {
            get {lock (m_threadLock) { return m_state; } }

        }

        /// <summary>
        /// Gets the type of transport used for this connection.
        /// </summary>
        [System.ComponentModel.Category("Connection")]
        [System.ComponentModel.Description("The connection method used to connect to the server.")]
        public Transports Transport
        {
            get { return m_connectionInfo.Transport; }
        }

        internal bool LongOperationInProgress
        {
            get
            {
                // CurrentReadCount counts readers on all threads. While any thread holds the read
                // lock, the flag is returned without entering the lock again.
                if ( m_longOperationLock.CurrentReadCount > 0)
                {
                    return m_longOperationInProgress;
			    }

                // This takes and releases a shared lock only to wait out a write holder, then
                // reads the flag.
                using (new DisposableShareLock<bool>(m_longOperationInProgress, m_longOperationLock))
                {
                    return m_longOperationInProgress;
                }
            }
            set
            {
                // Setting true takes the write lock and keeps it until the same thread sets false.
                // Every true must be paired with a false on that thread, or other readers of this
                // property block forever.
                if (value)  // going from false -> true, upgrade to locked
                {
                    m_longOperationLock.EnterWriteLock();
                    m_longOperationInProgress = value;
                }
                else // value = false, downgrade out of lock since we're blocking other threads (even if on the same thread)
                {
                    m_longOperationInProgress = value;
                    // ExitWriteLock throws if this thread does not hold the write lock, so setting
                    // false without an earlier true on the same thread fails.
                    m_longOperationLock.ExitWriteLock();
                }
            }
        }

        internal bool AutoCommit
        {
            get
            {
                lock (m_threadLock)
                {
                    return m_autoCommit;
                }
            }
            set
            {
                lock (m_threadLock)
                {
                    m_autoCommit = value;
                }
            }
        }
        internal bool IsPoolable
        {
            get
            {
                // Poolable means PoolSize is greater than 0. The null-conditional makes a missing
                // builder read as not poolable.
                return m_ConnectionString?.PoolSize > 0;   // doing it this way prevents any exceptions from being thrown if connectinfo not filled
            }
        }

        internal int ConnectionHandle
        {
            get { return m_handle; }
        }

        internal FloatOption FloatFormat
        {
            get { return m_ConnectionString.FloatFormat; }
        }

        internal LongVarcharOption LongVarcharFormat
        {
            get { return m_ConnectionString.LongVarcharFormat; }
        }

        internal bool IsPooled
        {
            get { return ConnectionPoolManager.Instance.IsPooled(this); }
        }

        internal int LockTimeout
        {
            get
            {
                // -2 means not loaded yet. The first read takes the value from the connection
                // string.
                if (m_LockTimeout == -2)
                {
                    m_LockTimeout = ConnectionStringBuilder.LockTimeout;
                }
                return m_LockTimeout;
            }
            set
            {
                // Only a real change is sent. The value -2 is ignored, so it cannot overwrite the
                // not-loaded marker.
                if ((m_LockTimeout != value) && (value != -2))
                {
                    m_LockTimeout = value;
                    SetSQLBaseParameter(SQLBParameter.SQLPLKWT, m_LockTimeout);
                }
            }
        }

        internal MessageSender Messager { get { return m_connector.GetMessageSender(); } }

        internal byte MessageVersion
        {
            get { return m_byteMessageVersion; }
        }

        internal bool NoRecovery
	    {
            get { return !m_bRecovery; }
	    }

        internal SQLBaseTransaction Transaction
        {
            get { return m_localCurrentTransaction; }
            set
            {
                // A new transaction records autocommit and turns it off. Clearing the transaction
                // restores the recorded value and sends it to the server.
                if (m_localCurrentTransaction != value)
                {
                    m_localCurrentTransaction = value;
                    lock (m_threadLock)
                    {
                        if (value != null)
                        {
                            m_autoCommitLast = m_autoCommit;
                            SetAutoCommit(false);
                        }
                        else
                        {
                            m_autoCommit = m_autoCommitLast;
                            SetAutoCommit(m_autoCommit);
                        }
                    }
                }
            }
        }

        internal VersionHelper Version
        {
            get { return m_versionHelper; }
            set { m_versionHelper = value; }
        }

        #endregion //Public Properties

        protected override DbProviderFactory DbProviderFactory
        {
			get {return ClientFactory.Instance;}
        }

        public static void ClearPool(SQLBaseConnection connection)
        {
            ConnectionPoolManager.Instance.ClearPool(connection);
        }

        public static void ClearAllPools()
        {
            ConnectionPoolManager.Instance.ClearAllPools();
        }

        #region GetSQLBaseParameter / SetSQLBaseParameter

        public void GetSQLBaseParameter(UInt16 parameter, ref byte[] value, ref Int32 length)
        {
            if (!m_connectMessage.HasValue)
            {
                throw new SQLBaseException(SQLBaseError.SQLENOT, -1, null, null, this);
            }
            GetSQLBaseParameter(m_connectMessage.Value.serverCursor, parameter, ref value, ref length);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void GetSQLBaseParameter(Int16 parameter, ref byte[] value, ref Int32 length)
        {
            GetSQLBaseParameter((UInt16)parameter, ref value, ref length);
        }

        public void GetSQLBaseParameter(UInt16 parameter, out Boolean value)
        {
            int len = 0;
            // The shared 1024-byte buffer is reused by every typed get, and each typed overload
            // decodes from its first bytes.
            GetSQLBaseParameter(parameter, ref m_cachedValue, ref len);
            value = BitConverter.ToBoolean(m_cachedValue, 0);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void GetSQLBaseParameter(Int16 parameter, out Boolean value)
        {
            GetSQLBaseParameter((UInt16)parameter, out value);
        }

        public void GetSQLBaseParameter(UInt16 parameter, out Int16 value)
        {
            int len = 0;
            GetSQLBaseParameter(parameter, ref m_cachedValue, ref len);
            value = BitConverter.ToInt16(m_cachedValue, 0);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void GetSQLBaseParameter(Int16 parameter, out Int16 value)
        {
            GetSQLBaseParameter((UInt16)parameter, out value);
        }

        public void GetSQLBaseParameter(UInt16 parameter, out Int32 value)
        {
            int len = 0;
            GetSQLBaseParameter(parameter, ref m_cachedValue, ref len);
            value = BitConverter.ToInt32(m_cachedValue, 0);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void GetSQLBaseParameter(Int16 parameter, out Int32 value)
        {
            GetSQLBaseParameter((UInt16)parameter, out value);
        }

        public void GetSQLBaseParameter(UInt16 parameter, out String value)
        {
            int len = 0;
            GetSQLBaseParameter(parameter, ref m_cachedValue, ref len);
            value = DataConverter.Encoding.Default.GetString(m_cachedValue, 0, len);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void GetSQLBaseParameter(Int16 parameter, out String value)
        {
            GetSQLBaseParameter((UInt16)parameter, out value);
        }

        internal void GetSQLBaseParameter(Parameter parameter,ref byte[] value, ref Int32 length)
        {
            if (!m_connectMessage.HasValue)
            {
                throw new SQLBaseException(SQLBaseError.SQLENOT, -1, null, null, this);
            }
            GetSQLBaseParameter(m_connectMessage.Value.serverCursor, (UInt16)parameter, ref value, ref length);
        }
        internal void GetSQLBaseParameter(Parameter p, out Boolean value)
        {
            GetSQLBaseParameter((UInt16)p, out value);
        }
        internal void GetSQLBaseParameter(Parameter p, out Int16 value)
        {
            GetSQLBaseParameter((UInt16)p, out value);
        }
        internal void GetSQLBaseParameter(Parameter p, out Int32 value)
        {
            GetSQLBaseParameter((UInt16)p, out value);
        }
        internal void GetSQLBaseParameter(Parameter p, out String value)
        {
            GetSQLBaseParameter((UInt16)p, out value);
        }
        public void SetSQLBaseParameter(UInt16 parameter, object value)
        {
            if (!m_connectMessage.HasValue)
                throw new SQLBaseException(SQLBaseError.SQLENOT, -1, null, null, this);

            /* Cannot change this parameter */
            if (parameter == 3003/*SQLPPCX*/)
                throw new SQLBaseException(SQLBaseError.SQLENOC, -1, new ArgumentException(String.Format("SQLPPCX requires a cursor, call this method on SQLBaseCommand")), null, this);

            SetSQLBaseParameter(m_connectMessage.Value.serverCursor, parameter, value);
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void SetSQLBaseParameter(Int16 parameter, object value)
        {
            SetSQLBaseParameter((UInt16)parameter,value);
        }

        public void SetSQLBaseParameter(UInt16 parameter, Boolean value)
        {
            SetSQLBaseParameter(parameter, (object)(value));
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void SetSQLBaseParameter(Int16 parameter, Boolean value)
        {
            SetSQLBaseParameter((UInt16)parameter, value);
        }

        public void SetSQLBaseParameter(UInt16 parameter, Int16 value)
        {
            SetSQLBaseParameter(parameter, ((Object)value));
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void SetSQLBaseParameter(Int16 parameter, Int16 value)
        {
            SetSQLBaseParameter((UInt16)parameter, (Object)value);
        }

        public void SetSQLBaseParameter(UInt16 parameter, Int32 value)
        {
            SetSQLBaseParameter(parameter, ((Object)value));
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void SetSQLBaseParameter(Int16 parameter, Int32 value)
        {
            SetSQLBaseParameter((UInt16)parameter, value);
        }

        public void SetSQLBaseParameter(UInt16 parameter, String value)
        {
            SetSQLBaseParameter(parameter, ((Object)value));
        }

        [Obsolete("Use the version with the ushort first argument. This will be removed in a future release.")]
        public void SetSQLBaseParameter(Int16 parameter, String value)
        {
            SetSQLBaseParameter((UInt16)parameter, value);
        }

        internal void SetSQLBaseParameter(Parameter parameter, Boolean value)
        {
            SetSQLBaseParameter((UInt16)parameter, value);
        }

        internal void SetSQLBaseParameter(Parameter parameter, Int32 value)
        {
            SetSQLBaseParameter((UInt16)parameter, value);
        }

        internal void SetSQLBaseParameter(Parameter parameter, Int16 value)
        {
            SetSQLBaseParameter((UInt16)parameter, value);
        }

        internal void SetSQLBaseParameter(Parameter parameter, String value)
        {
            SetSQLBaseParameter((UInt16)parameter, value);
        }
        #endregion

		/// <summary>
		/// Starts a database transaction and returns a SQLBaseTransaction
		/// object. You need to explicitly call either Commit or Rollback
		/// method on this object before closing the SQLBaseConnection
		/// object.
		/// </summary>		
		/// <returns>SQLBaseTransaction</returns>
		public SQLBaseTransaction BeginTransaction()
		{
			return BeginDbTransaction(System.Data.IsolationLevel.Unspecified) as SQLBaseTransaction;
		}

		/// <summary>
		/// Starts a database transaction and returns a SQLBaseTransaction
		/// object. You need to explicitly call either Commit or Rollback
		/// method on this object before closing the SQLBaseConnection
		/// object.
		/// </summary>		
        /// <param name="isoLevel">IsolationLevel to use: IsolationLevel.ReadCommitted, IsolationLevel.ReadUnommitted, IsolationLevel.ReadRepeatable</param>
		/// <returns>SQLBaseTransaction</returns>
        public SQLBaseTransaction BeginTransaction(IsolationLevel isoLevel)
        {
            return BeginDbTransaction(isoLevel) as SQLBaseTransaction;
        }

		// This method is required to satisfy the basic ADO.NET interface.
		// It has no effect since there is only one database.
		/// <summary>
		/// Attribute is not currently supported.
		/// </summary>
		/// <param name="dbName">not used.</param>
		public override void ChangeDatabase(String dbName)
		{
			throw new NotImplementedException("Change database method is not supported.");
		}

        /// <summary>
		/// Closes the database connection.
		/// </summary>
		public override void Close()
		{
            Count("SQLBaseConnection.Close", ref __closeCount);
			Log.Verbose(Log.Facility.CONNECTION, "SqlbaseConnection.Close");

			if (m_disposed)
			{
				Log.Error(Log.Facility.CONNECTION, "Attempting to Close an already disposed connection!");
			}

            // A connection that never connected and is not in the pool only releases a leftover
            // connector. No state change fires.
            if (!m_connectMessage.HasValue && State == ConnectionState.Closed && !IsPooled)
            {
                // This is a newly created connection (not pooled), just clean up any dangling objects and return
                if (m_connector != null)
                {
                    m_connector.Close();
                }
                return;
            }

            if (State == ConnectionState.Closed)
            {
                Log.Warning(Log.Facility.CONNECTION, "Attempting to Close an already closed connection!");
            }

            // Closing twice is harmless. After the warning, the second call returns without side
            // effects.
            if (State == ConnectionState.Closed)
                return;

            // A pending local transaction is rolled back before the session goes back to the pool
            // or disconnects.
            if (m_localCurrentTransaction != null)
            {
                m_localCurrentTransaction.Rollback();
                m_localCurrentTransaction = null;
            }

            // The pool handles the close for poolable connections. A failed hand-off falls back to
            // a real disconnect.
            if (!IsPoolable || !ConnectionPoolManager.Instance.HandleConnectionClose(this))     // if not poolable or err
            {
                Disconnect();
            }

            SetState(ConnectionState.Closed);

            // I can't reuse server connections, so null it out
            m_cachedServerConnection = null;
            m_bServerConnection = false;
            m_serverVersion = null;
            m_serverVersionShort = null;
            m_defaultSchema = null;
		}

        /// <summary>
        /// Creates a new <see cref="SQLBaseCommand"/> and associated it with this connection.
        /// </summary>
        /// <returns>The SQLBaseCommand.</returns>
        public new SQLBaseCommand CreateCommand()
        {
            return (SQLBaseCommand)base.CreateCommand();
        }

        /// <summary>
        /// Returns the SQLBase Command Extensions for this connection object
        /// </summary>
        /// <returns>An initialized <see cref="SQLBaseCommandExtensions"/> object</returns>
        public SQLBaseCommandExtensions GetCommandExtensions()
        {
            return new SQLBaseCommand(this).GetCommandExtensions();
        }

        /// <summary>
        /// Retrieves the <see cref="DataTable"/> object that contains metadata for SQLBase 
        /// </summary>
        /// <returns>Returns a <see cref="DataTable"/> object that contains metadata</returns>
        public override DataTable GetSchema()
        {
            throw new NotImplementedException("GetSchema() is not implemented yet.");
        }

        /// <summary>
        /// Retrieves the <see cref="DataTable"/> object that contains metadata for SQLBase 
        /// </summary>
        /// <remarks>
        /// <para>This information can be used by product extensions or in any other scenarios where design-time UIs need the complete schema information.</para>
        /// <para>This method takes a string argument that is one of the SQLBaseSchemaGuids enumeration values. 
        /// The values specify the details of the schema information that this function will retrieve. 
        /// The .NET Framework default SQLBase provider supports a number of schema collections. 
        /// The latest .NET Framework Data Provider for SQLBase supports all of the collection names that are listed here.</para>
        /// <para>Collections support the argument syntax supported by ADO.NET and return results which are similar to 
        /// the managed SQL script equivalents. You can find the specific SQLBase catalog function that corresponds to each of the collections.</para>
        /// </remarks>
        /// <param name="collectionName">The <b>Name</b> of the schema collection to retrieve. Specify a collection name for this argument.</param>
        /// <returns>Returns a <see cref="DataTable"/> object that contains metadata</returns>
        public override DataTable GetSchema(string collectionName)
        {
            return GetSchema(collectionName, null);
        }

        /// <summary>
        /// Retrieves the <see cref="DataTable"/> object that contains metadata for SQLBase 
        /// </summary>
        /// <remarks>
        /// <para>This information can be used by product extensions or in any other scenarios where design-time UIs need the complete schema information.</para>
        /// <para>This method takes a string argument that is one of the SQLBaseSchemaGuids enumeration values. 
        /// The values specify the details of the schema information that this function will retrieve. 
        /// The .NET Framework default SQLBase provider supports a number of schema collections. 
        /// The latest .NET Framework Data Provider for SQLBase supports all of the collection names that are listed here.</para>
        /// <para>Collections support the argument syntax supported by ADO.NET and return results which are similar to 
        /// the managed SQL script equivalents. You can find the specific SQLBase catalog function that corresponds to each of the collections.</para>
        /// <para>The new GetSchema() method allows for a third parameter, 'restrictions'. Restrictions limit the 
        /// scope of the results returned to the 'schema' that is being queried.
        /// Restrictions are applicable only to the collections that return rows. 
        /// They cannot be used with any of those that return the list of available collections. 
        /// If a collection returns no rows (for example, the MetaDataCollections collection), any restrictions that you specify are ignored.</para>
        /// <para>Other six collections return rows and have restrictions applied to the resulting schema data: 
        /// Columns, ForeignKeys, Indexes, ProcedureParameters, Procedures, and Tables. 
        /// The following sections list the names of restrictions that are applicable to each of those collections. 
        /// The restrictions are expressed in the order in which they must appear in the restrictions array.
        /// 
        /// </para>
        /// </remarks>
        /// <param name="collectionName">The <b>Name</b> of the schema collection to retrieve. Specify a collection name for this argument.</param>
        /// <param name="restrictions">Restrictions limit the criteria for which rows to return.</param>
        /// <returns>Returns a <see cref="DataTable"/> object that contains metadata</returns>
        public override DataTable GetSchema(string collectionName, string[] restrictions)
        {
            Nullable<SQLBaseSchemaGuid> gid = null;
            
            if (DoesCollectionMatch(collectionName, SQLBaseSchemaGuid.Catalogs))
            {
                gid = SQLBaseSchemaGuid.Catalogs;
            }
            else if (DoesCollectionMatch(collectionName, SQLBaseSchemaGuid.Column_Privileges))
            {
                gid = SQLBaseSchemaGuid.Column_Privileges;
            }
            else if (DoesCollectionMatch(collectionName, SQLBaseSchemaGuid.Columns))
            {
                gid = SQLBaseSchemaGuid.Columns;
            }
            else if (DoesCollectionMatch(collectionName, SQLBaseSchemaGuid.Foreign_Keys))
            {
                gid = SQLBaseSchemaGuid.Foreign_Keys;
            }
            else if (DoesCollectionMatch(collectionName, SQLBaseSchemaGuid.Indexes))
            {
                gid = SQLBaseSchemaGuid.Indexes;
            }
            else if (DoesCollectionMatch(collectionName, SQLBaseSchemaGuid.Primary_Keys))
            {
                gid = SQLBaseSchemaGuid.Primary_Keys;
            }
            else if (DoesCollectionMatch(collectionName, SQLBaseSchemaGuid.Procedures))
            {
                gid = SQLBaseSchemaGuid.Procedures;
            }
            else if (DoesCollectionMatch(collectionName, SQLBaseSchemaGuid.Provider_Types))
            {
                gid = SQLBaseSchemaGuid.Provider_Types;
            }
            else if (DoesCollectionMatch(collectionName, SQLBaseSchemaGuid.Table_Privileges))
            {
                gid = SQLBaseSchemaGuid.Table_Privileges;
            }
            else if (DoesCollectionMatch(collectionName, SQLBaseSchemaGuid.Tables))
            {
                gid = SQLBaseSchemaGuid.Tables;
            }
            else if (DoesCollectionMatch(collectionName, SQLBaseSchemaGuid.Tables_Info))
            {
                gid = SQLBaseSchemaGuid.Tables_Info;
            }
            else if (DoesCollectionMatch(collectionName, SQLBaseSchemaGuid.Views))
            {
                gid = SQLBaseSchemaGuid.Views;
            }

            if (gid != null)
            {
                return GetSQLBaseSchemaTable((SQLBaseSchemaGuid) gid, restrictions);
            }
            return SchemaFactory.GetSchema(this, collectionName, restrictions);
        }

        /// <summary>
        /// This provides schema information specific to SQLBaseConnection for
        /// the given schema type using the given set of restrictions.
        /// </summary>
        /// <param name="schemaGuid">A string representing the Schema type</param>
        /// <param name="restrictions">Restrictions to be applied to the schema information queried. Pass null if no restriction is to be applied</param>
        /// <returns>Returns a DbaTable object that contains the complete schema information for the given schema</returns>
        public DataTable GetSQLBaseSchemaTable(SQLBaseSchemaGuid schemaGuid, string[] restrictions)
        {
            if (((State & ConnectionState.Open) != ConnectionState.Open) && (schemaGuid != SQLBaseSchemaGuid.Catalogs))
                throw new InvalidOperationException("Connection must valid and open. Check your connection before call this method.");

            if (schemaGuid == SQLBaseSchemaGuid.Tables)
                return SQLBaseSchema.GetTableSchemaRowset(this, restrictions);
            else if (schemaGuid == SQLBaseSchemaGuid.Columns)
                return SQLBaseSchema.GetColumnSchemaRowset(this, restrictions);
            else if (schemaGuid == SQLBaseSchemaGuid.Tables_Info)
                return SQLBaseSchema.GetTableInfoSchemaRowset(this, restrictions);
            else if (schemaGuid == SQLBaseSchemaGuid.Provider_Types)
                return SQLBaseSchema.GetTypeSchemaRowset(this, restrictions);
            else if (schemaGuid == SQLBaseSchemaGuid.Catalogs)
                return SQLBaseSchema.GetCatalogSchemaRowset(this, restrictions);
            else if (schemaGuid == SQLBaseSchemaGuid.Foreign_Keys)
                return SQLBaseSchema.GetForeignKeySchemaRowset(this, restrictions);
            else if (schemaGuid == SQLBaseSchemaGuid.Primary_Keys)
                return SQLBaseSchema.GetPrimaryKeySchemaRowset(this, restrictions);
            else if (schemaGuid == SQLBaseSchemaGuid.Indexes)
                return SQLBaseSchema.GetIndexSchemaRowset(this, restrictions);
            else if (schemaGuid == SQLBaseSchemaGuid.Procedures)
                return SQLBaseSchema.GetProcedureSchemaRowset(this, restrictions);
            else if (schemaGuid == SQLBaseSchemaGuid.Views)
                return SQLBaseSchema.GetViewSchemaRowset(this, restrictions);
            else if (schemaGuid == SQLBaseSchemaGuid.Column_Privileges)
                return SQLBaseSchema.GetColAuthSchemaRowset(this, restrictions);
            else if (schemaGuid == SQLBaseSchemaGuid.Table_Privileges)
                return SQLBaseSchema.GetTabAuthSchemaRowset(this, restrictions);
            else
                throw new NotSupportedException("Unsupported schema type/guid.");
        }

        /// <summary>
		/// This opens a SQLBaseConnection with the given connect options.
		/// </summary>
		//
		// This method calls Connect.  Connect sends a request to the SQLBase front-end 
		// that includes connect data.  The connector uses the connect data to connect to 
		// the server.
		//
		// We accept all the defaults for connectData.
        public override void Open()
		{
            Open(null);
		}
                        
        internal void Open(Byte? mode)
        {
            if (m_disposed)
            {
                Log.Error(Log.Facility.CONNECTION, "Attempting to reuse a disposed connection! ConnectionString = " + ConnectionStringBuilder.GetSecureConnectionString());
            }

			// Open requires a fully closed connection. A connection that is connecting,
			// executing or fetching is rejected.
			if (State != ConnectionState.Closed)
            {
				throw new InvalidOperationException("Connection must be closed before calling Open method.");
            }

		    // Only modes 2, 3, 9 and 11 are accepted, and 3, 9 and 11 mark the connection as in
		    // recovery. Anything else throws before any state changes.
		    if (mode.HasValue)
            {
                switch(mode)
                {
                    case 2: //SQLPNOR:
                        break;
                    case 3: //SQLPSCH:
                    case 9: //SQLPSHT:
                    case 11: //SQLPTPT:
                        m_bIsInRecovery = true;
                        break;
                    default:
                        throw new ArgumentException();
                }
            }

            Count("SQLBaseConnection.Open", ref __openCount);
			try
			{
				Log.Verbose(Log.Facility.CONNECTION, "SqlbaseConnection.Open");

				SetState(ConnectionState.Connecting);

                ConnectionPoolManager.Instance.HandleConnectionOpen(this);

				Log.Info(Log.Facility.CONNECTION, "Connecting using connect string: " + ConnectionStringBuilder.GetSecureConnectionString());

                // Open the connection
				CreateConnection(mode);

                // Set the default parameters
                if (!m_bServerConnection && !m_bIsInRecovery)
                {
                    Int32 lockLevel;
                    GetSQLBaseParameter(SQLBParameter.SQLPLKLV, out lockLevel);

                    // The connection string's autocommit becomes both the live value and the value
                    // restored when a transaction ends.
                    lock (m_threadLock)
                    {
                        // Default for autocommit is provided in the constructor
                        m_autoCommitLast = m_ConnectionString.AutoCommit;
                        SetAutoCommit(m_ConnectionString.AutoCommit);
                    }

                    // Defaults for lock timeout is provided in the constructor
                    if (ConnectionStringBuilder.LockTimeout != -1)
                    {
                        LockTimeout = ConnectionStringBuilder.LockTimeout;
                    }

                    SetCommandTimeout(GetTimeoutFromConnectStringOrDefault());

                    // Lock level 0 keeps the server's isolation level. Any other level applies the
                    // default from the connection string.
                    if (lockLevel != 0)    //0 = RR, 1 = RC, 2=RU.
                    {
                        IsolationLevel = DefaultIsolationLevel;
                    }
                }
			}
            catch (Exception)
			{
				// Any failure during open tears the session down before the exception propagates.
				Disconnect();
				throw;
			}

            // Runs outside the try block, so a failure here leaves the session open and the state
            // still Connecting.
            DoPostConnect();
            Log.Verbose(Log.Facility.CONNECTION, String.Format("Session cursor # {0} connected; Session = {1}",
                                                                m_connectMessage.Value.serverCursor,
                                                                m_handle));
		}

        /// <summary>
        /// This is used internally
        /// </summary>
        [Obsolete("Use Vallara.SQLBase.Data.SQLBaseServerConnection class instead")]
		public void OpenServerConnection()
		{
            // Open the connection
            Connect(true);
            SetState(ConnectionState.Open);
		}

        [Obfuscation(Exclude = false, Feature = "preset(maximum);-anti tamper;-rename", StripAfterObfuscation = true)]
        internal void SetServerConnection(SQLBaseServerConnection conn)
        {
            m_cachedServerConnection = conn;
        }

        internal SQLBaseServerConnection GetServerConnection()
        {
            return m_cachedServerConnection;
        }

        /// <summary>
        /// Returns an IDisposable lock that can be disposed when another thread can work with the underlying connection.
        /// Use different overloads to affect how other threads are blocked.
        /// </summary>
        /// <param name="upgradeable">When set to true, this allows the thread to upgrade the readlock to a write lock so the thread can affect connection state
        /// without having other operations wait
        /// </param>
        /// <returns>an IDisposable object that will release the lock upon disposal</returns>
        internal IDisposable WaitForLongToComplete(bool upgradeable = false)
        {
            // The caller must dispose the returned lock. Until it does, setting
            // LongOperationInProgress to true on another thread blocks.
            return new DisposableShareLock<bool>(m_longOperationInProgress, m_longOperationLock, upgradeable : upgradeable);
        }

        internal void ReleaseLog()
        {
            MessageFunctionCodeIn input = new MessageFunctionCodeIn();
            SetupMessageInput(input, m_connectMessage.Value.serverCursor);
            input.FunctionCode = 0x51;

            var cmd = new MessageCommandFunctionCode(Messager);
            MessageFunctionCodeOut output = cmd.Send(input);

            if (output.errorCode != 0)
            {
                throw new SQLBaseException(output.errorCode, -1, null, null, this);
            }
        }

        private String GetNextLogFilename()
        {
            MessageGetLogNameIn input = new MessageGetLogNameIn();
            SetupMessageInput(input, m_connectMessage.Value.serverCursor);

            var cmd = new MessageCommandGetLogName(Messager);
            MessageGetLogNameOut output = cmd.Send(input);

            if (output.errorCode != 0)
            {
                throw new SQLBaseException(output.errorCode, -1, null, null, this);
            }
            return output.Filename;
        }

        internal void BackupDatabase(string backupDirectory, bool onClient, bool overwrite, bool snapshot)
        {
            // Backup needs an attached server connection. Without one it fails with SQLENRBL
            // before any message is sent.
            MessageConnectOut serverCallback = m_cachedServerConnection?.m_connectMessage ?? 
                                               throw new SQLBaseException(SQLBaseError.SQLENRBL, -1, null, null, this);

            String dbName;
            GetSQLBaseParameter(SQLBParameter.SQLPDBN, out dbName);

            String directory = Path.Combine(backupDirectory, dbName);
            if (onClient)
            {
                throw new NotSupportedException(@"ON CLIENT backups are not supported in .NET.");
            }

            // The path separator comes from the server, so the directory follows the server's path
            // rules, not the client's.
            String sep = @"\";
            GetSQLBaseParameter(SQLBParameter.SQLPSEP, out sep);
            directory = backupDirectory + sep + dbName;

            MessageBackupDatabaseIn input = new MessageBackupDatabaseIn();
            SetupMessageInput(input);

            input.Overwrite = overwrite;
            input.Snapshot = snapshot;
            input.Directory = directory;

            MessageCommandBackupDatabase cmd = new MessageCommandBackupDatabase(Messager);
            MessageBackupDatabaseOut output = cmd.Send(input);

            if (output.errorCode != 0)
            {
                throw new SQLBaseException(output.errorCode, -1, null, null, this);
            }
            m_backupInProgress = true;
        }

        internal int BackupLogFiles(string backupDirectory, bool local, bool overwrite, bool snapshot)
        {
            throw new NotSupportedException("This method is not supported in this version of the .NET provider. Please use the full .NET Framework version included with SQLBase 12.1 or higher.");
        }

        internal void EndBackup(bool snapshot)
        {
            if (ConnectionHandle == 0  || (!m_connectMessage.HasValue))
            {
                throw new SQLBaseException(SQLBaseError.SQLENOT, -1, null, null, this);
            }

            // The end-backup message is sent only while a backup is flagged. The snapshot message
            // is sent separately whenever snapshot is requested.
            if (m_backupInProgress)
            {
                MessageFunctionCodeIn input = new MessageFunctionCodeIn();
                SetupMessageInput(input);

                input.FunctionCode = 0x2A;
                MessageCommandFunctionCode cmd = new MessageCommandFunctionCode(Messager);
                MessageFunctionCodeOut output = cmd.Send(input);

                if (output.errorCode != 0)
                {
                    throw new SQLBaseException(output.errorCode, -1, null, null, this);
                }
            }

            if (snapshot)
            {
                MessageFunctionCodeIn input = new MessageFunctionCodeIn();
                SetupMessageInput(input);

                input.FunctionCode = 0x56;
                MessageCommandFunctionCode cmd = new MessageCommandFunctionCode(Messager);
                MessageFunctionCodeOut output = cmd.Send(input);

                if (output.errorCode != 0)
                {
                    throw new SQLBaseException(output.errorCode, -1, null, null, this);
                }
            }
        }

        internal void RestoreDatabase(MessageRestoreDatabaseIn restoreIn, bool onClient)
        {
            // A server connection cannot restore, and the check runs before anything is sent.
            if (m_bServerConnection)
            {
                throw new SQLBaseException(SQLBaseError.SQLENRBR, -1, null, null, this);
            }

            // The output buffer is set to 8192 before restoring on this session.
            SetOutputMessageSize(m_connectMessage.Value.serverCursor, 8192);
            if (!onClient)
            {
                MessageCommandRestoreDatabase cmd = new MessageCommandRestoreDatabase(Messager);
                SetupMessageInput(restoreIn);
                MessageRestoreDatabaseOut output = cmd.Send(restoreIn);

                if (output.errorCode != 0)
                {
                    throw new SQLBaseException(output.errorCode, -1, null, null, this);
                }
            }
            
            // The restore end step runs for client-side restores as well, even though no restore
            // message went out for them.
            EndRestore();
        }

        internal void EndRestore()
        {
            if (m_backupInProgress)
            {
                MessageFunctionCodeIn input = new MessageFunctionCodeIn();
                SetupMessageInput(input);

                input.FunctionCode = 0x2B;
                MessageCommandFunctionCode cmd = new MessageCommandFunctionCode(Messager);
                MessageFunctionCodeOut output = cmd.Send(input);

                if (output.errorCode != 0)
                {
                    throw new SQLBaseException(output.errorCode, -1, null, null, this);
                }
            }
        }

        internal string GetNextMissingLog()
        {
            var input = new MessageGetNextLogIn();
            SetupMessageInput(input);

            var cmd = new MessageCommandGetNextLog(Messager);
            var output = cmd.Send(input);

            if (output.errorCode != 0)
            {
                throw new SQLBaseException(output.errorCode, -1, null, null, this);
            }

            // The name is the log number followed by ".LOG", so 7 becomes "7.LOG".
            return $"{output.LogNumber}.LOG";
        }

        internal void RollForward(RollForward mode, DateTime? time = null)
        {
            var value = TryRollForward(mode, time);
            if (value != 0)
            {
                throw new SQLBaseException(value, -1, null, null, this);
            }
        }

        /// <summary>
        /// Returns the server code instead of throwing. Zero means success.
        /// </summary>
        internal SQLBaseError TryRollForward(RollForward mode, DateTime? time = null)
        {
            var input = new MessageRollForwardIn();
            SetupMessageInput(input);
            input.Mode = mode;
            input.Time = time;

            var cmd = new MessageCommandRollForward(Messager);
            var output = cmd.Send(input);

            return (SQLBaseError)output.errorCode;
        }

        internal void RollForward()
        {
            var value = TryRollForward();
            if (value != 0)
            {
                throw new SQLBaseException(value, -1, null, null, this);
            }
        }

        internal SQLBaseError TryRollForward()
        {
            MessageFunctionCodeIn input = new MessageFunctionCodeIn();
            SetupMessageInput(input);

            input.FunctionCode = 0x54;
            MessageCommandFunctionCode cmd = new MessageCommandFunctionCode(Messager);
            MessageFunctionCodeOut output = cmd.Send(input);

            return (SQLBaseError)output.errorCode;
        }

        internal void EndRollForward()
        {
            MessageFunctionCodeIn input = new MessageFunctionCodeIn();
            SetupMessageInput(input);

            input.FunctionCode = 0x14;
            MessageCommandFunctionCode cmd = new MessageCommandFunctionCode(Messager);
            MessageFunctionCodeOut output = cmd.Send(input);

            if (output.errorCode != 0)
            {
                throw new SQLBaseException(output.errorCode, -1, null, null, this);
            }
        }

        internal void SetSQLBaseParameter(UInt16 cursor, UInt16 parameter, object value)
        {
            // On a closed or broken connection, setting a parameter does nothing and raises no
            // error. The public overload still throws SQLENOT when there is no connect message.
            if ((State == ConnectionState.Closed) || (State == ConnectionState.Broken))
                return;

            if (!m_connectMessage.HasValue)
                throw new SQLBaseException(SQLBaseError.SQLENOT, -1, null, null, this);

            ParameterType Type;
            MessageSetParameterIn input;
            MessageSetParameterOut output;

            // SQLPCMT also updates the local AutoCommit flag before the request goes out. A
            // byte-array value is read as a boolean from its first byte.
            if (parameter == (UInt16)Parameter.SQLPCMT)
            {
                if (value is Byte[])
                {
                    // Saving dbproc's autocommit state
                    AutoCommit = BitConverter.ToBoolean((Byte[])value, 0);
                }
                else
                {
                    AutoCommit = Convert.ToBoolean(value);
                }
            }
            else if (parameter == (UInt16)Parameter.SQLPNFY && value is String)
            {
                // The client name is formatted first. Servers that accept name-value commands take
                // it through SetInfo, and only when that fails does the normal set-parameter
                // message follow.
                value = SQLBaseConnectionStringBuilder.GetClientNameFormatted((String)value);
                if (m_versionHelper.AcceptsNVC)
                {
                    var response = new NameValuePairMap(
                        SendNameValueCommand(String.Format(@"CMD=SetInfo;ClientName={0}", value as string)));
                    var status = response.TryGetIntValue(@"Status");
                    if (status == 1)
                    {
                        // Status 1 means the name-value path applied the name, so no set-parameter
                        // message is sent.
                        return; // the client accepted the change so we're done here
                    }
                }
            }

            Type = parameter.GetParameterType();

            input = new MessageSetParameterIn();
            SetupMessageInput(input, cursor);
            input.parameterToSet = parameter;
            input.parameterValue = value;

            MessageCommandSetParameter cmd = new MessageCommandSetParameter(Messager);
            // The opcode depends on the parameter type: 0x4A for server-level parameters, 0x52 for
            // the rest.
            output = cmd.Send(input, (Type == ParameterType.Server) 
                                        ? (byte)0x4A 
                                        : (byte)0x52);

            if (output.errorCode != 0)
            {
                throw new SQLBaseException(output.errorCode, -1, null, null, this);
            }
        }
        internal void GetSQLBaseParameter(UInt16 cursor, UInt16 parameter, ref byte[] value, ref Int32 length)
        {
            if (!m_connectMessage.HasValue)
            {
                throw new SQLBaseException(SQLBaseError.SQLENOT, -1, null, null, this);
            }

            const String NotSupported = "The option '{0}' is not currently supported in .NET.";

            switch((Parameter)parameter)
            {
                default:
                    GetSQLBaseParameterFromServer(cursor, parameter, ref value, ref length);
                    break;

                case Parameter.SQLPAUT:
                    GetConnectionAutoCommit(ref value, ref length);
                    break;

                case Parameter.SQLPDBN:
                    var valueBuffer = DataConverter.Encoding.ASCII.GetBytes(Database.ToCharArray());
                    // A missing or too-small buffer is replaced instead of filled. Callers must
                    // use the returned array and length.
                    if(value == null || value.Length < valueBuffer.Length)
                    {
                        value = valueBuffer;
                    }
                    else
                    {
                        Array.Copy(valueBuffer, value, valueBuffer.Length);
                    }
                    length = valueBuffer.Length;
                    break;

                case Parameter.SQLPPCX:
                    throw new SQLBaseException((SQLBaseError)196, -1, new ArgumentException(String.Format("SQLPPCX requires a cursor, call this method on SQLBaseCommand")), null, this);

                case Parameter.SQLPLDR:
                    // Copies at most the buffer length. The reported length is the full directory
                    // name length.
                    Array.Copy(DataConverter.Encoding.Default.GetBytes(this.m_connectMessage.Value.staticSystemAttributes.DBLogDirectory), value, Math.Min(value.Length, m_connectMessage.Value.staticSystemAttributes.DBLogDirectory.Length));
                    length = m_connectMessage.Value.staticSystemAttributes.DBLogDirectory.Length;
                break;

                case Parameter.SQLPPTH:
                    // An empty buffer gets nothing, but the reported length is still 1.
                    if(value.Length != 0)
                    {
                        value[0] = m_connectMessage.Value.staticSystemAttributes.PathNameSeparator;
                    }
                    length = 1;
                break;

                case Parameter.SQLPDDR:
                    Array.Copy(DataConverter.Encoding.Default.GetBytes(m_connectMessage.Value.staticSystemAttributes.DBDirectory), value, Math.Min(value.Length, m_connectMessage.Value.staticSystemAttributes.DBDirectory.Length));
                    length = m_connectMessage.Value.staticSystemAttributes.DBDirectory.Length;
                break;

                case Parameter.SQLPHEP:
                    int hepSize = Marshal.SizeOf(m_connectMessage.Value.staticSystemAttributes.HeapSize);
                    Array.Copy(BitConverter.GetBytes(m_connectMessage.Value.staticSystemAttributes.HeapSize), value, Math.Min(value.Length, hepSize));
                    length = hepSize;
                break;

                case Parameter.SQLPCAC:
                    int cacSize = Marshal.SizeOf(m_connectMessage.Value.staticSystemAttributes.NumberOfCachePages);
                    Array.Copy(BitConverter.GetBytes(m_connectMessage.Value.staticSystemAttributes.NumberOfCachePages), value, Math.Min(value.Length, cacSize));
                    length = cacSize;
                break;

                case Parameter.SQLPPAR:
                    // Parallel processing is bit 0 of the static attribute flags.
                    Boolean parallelProcessing = ((m_connectMessage.Value.staticSystemAttributes.Flag & 0x01) == 0x01);
                    if(value.Length != 0)
                    {
                        value[0] = Convert.ToByte(parallelProcessing);
                    }
                    length = 1;
                break;

                case Parameter.SQLPBRN:
                case Parameter.SQLPGCM:
                case Parameter.SQLPGCD:
                case Parameter.SQLPFRS:
                case Parameter.SQLPDB2:
                case Parameter.SQLPDIS:
                case Parameter.SQLPCMP:
                    throw new NotSupportedException(String.Format(NotSupported, (Parameter)parameter));
            }
        }

        internal void GetSQLBaseParameterFromServer(UInt16 cursor, UInt16 parameter, ref byte[] value, ref Int32 length)
        {
            // The high bit of the parameter code asks for a table-scoped value. The low 15 bits
            // choose the server or cursor routing, and the full code, high bit included, is still
            // sent as parameterToGet.
            Boolean getMessageWithTable = (parameter & 0x8000) != 0;
            ParameterType Type = ((UInt16)(parameter & 0x7FFF)).GetParameterType();
            MessageGetParameterIn input = new MessageGetParameterIn();
            MessageCommandGetParameter cmd = new MessageCommandGetParameter(Messager);
            MessageGetParameterOut output = new MessageGetParameterOut();

            SetupMessageInput(input, cursor);
            if (getMessageWithTable)
            {
                // In the table-scoped form, the first two bytes of the caller's buffer carry the
                // internal cursor, so the buffer must hold at least two bytes before the call.
                input.internalCursor = BitConverter.ToUInt16(value, 0);
            }
            input.parameterToGet = parameter;
            // Server parameters without the table flag use opcode 0x4B. Cursor parameters and
            // table-scoped requests use 0x55.
            output = cmd.Send(input, (Type == ParameterType.Server && !getMessageWithTable) 
                                        ? (byte)0x4B 
                                        : (byte)0x55);
            if (output.errorCode != 0)
            {
                throw new SQLBaseException(output.errorCode, -1, null, null, this);
            }
            // Copies no more than the caller's buffer holds, while length reports the full server
            // length. A length larger than the buffer means the value was cut short.
            for(var i=0;i<output.paramValue.Length && i < value.Length;i++)
            {
                value[i] = output.paramValue[i];
            }
            length = output.paramValue.Length;
        }

        #region Internal Methods
        internal void CheckIfValidForTransaction()
        {
            // You cannot start or commit a transaction if there is an open datareader or fetch in progress
            foreach (WeakReference refer in m_dataReaderList)
            {
                // Only reader references still alive count. A collected reader does not block a
                // transaction.
                if (refer.IsAlive && !((SQLBaseDataReader)refer.Target).IsClosed)
                {
                    throw new InvalidOperationException("There is already an open DataReader associated with this Command which must be closed first.");
                }
            }
        }

        internal void SetupMessageInput(MessageInput input, UInt16 cursor = 0)
        {
            // Cursor 0 means the session's own server cursor.
            input.SetConnectInfo((int) ConnectionHandle, (cursor == 0) ? m_connectMessage.Value.serverCursor : cursor);
        }
	    #endregion //Internal Methods

        #region Private Methods

        internal int ConnectionLifetime()
        {
            return m_ConnectionString.ConnectionLifetime;
        }

        /// <summary>
        /// Disconnects a SQLBaseConnection from the server. This is for internal use only.
        /// </summary>
        internal void Disconnect(bool isPooled = false)
        {
            Count("SQLBaseConnection.Disconnect", ref __disconnect);
            // With no connect message, the object was never connected or its session is already
            // gone. Depending on whether this is a pool release, the method only marks itself
            // closed.
            if (!m_connectMessage.HasValue)
            {
                // Connection was pooled and recycled then not successful on a second open, cleanup this secondary connection
                if ((!isPooled && m_connector == null) ||
                    (isPooled && m_connector != null))
                {
                    SetState(ConnectionState.Closed);
                    return;
                }
            }
            try
            {
                if (m_connectMessage.HasValue)
                {
                    // In recovery modes the disconnect is sent with the force flag.
                    SendDisconnectMessage(m_bIsInRecovery);

                }

                // A pool release keeps the connector and the handle, because the pool entry still
                // owns them.
                if (!isPooled)
                {
                    //only close the connector if this is called from connector. 
                    //When it is called from pool, m_connector is given to pool once it is set to null
                    m_connector.Close();
                }
            }
            finally
            {
                // Runs even when the disconnect message fails, so the handle is always returned on
                // a non-pool disconnect.
                if (!isPooled)
                {
                    m_connector = null;
                    m_sessionAllocator.Deallocate((byte) m_handle);
                    m_handle = 0;
                }
            }
        }

        internal int GetCommandTimeout()
        {
            // The same -2 marker applies: the first read takes the connection string timeout, or 0
            // when there is no builder.
            if (m_CommandTimeout == -2)
            {
                m_CommandTimeout = GetTimeoutFromConnectStringOrDefault();
            }
            return m_CommandTimeout;
        }

        /// <summary>
        /// Gets a list of databases on the databases server
        /// </summary>
        /// <returns>A list</returns>
        public List<String> GetDatabaseList()
        {
            if (!m_connectMessage.HasValue)
            {
                return GetDatabasesForServer(m_ConnectionString.ConnectionString);
            }

            return GetDatabaseList(m_connectionInfo.DatabaseServerName);
        }

        /// <summary>
        /// Returns the list of databases on a particular server.
        /// </summary>
        /// <param name="servername">A string identifying the server</param>
        /// <returns>Returns the list of databases on a server</returns>
        ///	<exception cref="Vallara.SQLBase.Data.SQLBaseException">If the method fails to retrieve the database list from the server</exception>
        internal List<String> GetDatabaseList(String servername)
        {
            if (m_bServerConnection)
            {
                if (!m_connectMessage.HasValue)
                {
                    Open();
                }
                return GetDatabases(m_connectMessage.Value.serverSession, m_connectMessage.Value.serverCursor, m_connector);
            }
            string usedServer = m_ConnectionString.ConnectionString;
            if (string.IsNullOrEmpty(m_ConnectionString.ServerName))
            {
                usedServer = usedServer + ";server=" + m_connectionInfo.DatabaseServerName;
            }
            return GetDatabasesForServer(usedServer);
        }

        /// <summary>
        /// Gets a list of databases on the databases server
        /// </summary>
        /// <param name="sConnString">A connection string to a database server</param>
        /// <returns>A list</returns>
        internal static List<string> GetDatabasesForServer(string sConnString)
        {
            var builder = new SQLBaseConnectionStringBuilder { ConnectionString = sConnString };

            var session = HandleServerConnect(builder);
            try
            {
                var serverName = session.connector.GetServerInformation()?.GetValue(@"Servername");

                var connString = builder.ServerName;

                // If the user provides the server name in the connection string 
                // but the actual server returns a different server name something must be wrong
                if (!String.IsNullOrEmpty(connString) && !String.IsNullOrEmpty(serverName) && String.Compare(serverName, connString, true) != 0)
                {
                    throw new SQLBaseException(SQLBaseError.SQLENTH);
                }

                // The local allocator number is passed as the session, not the serverSession value
                // from the reply.
                return GetDatabases(session.session, (UInt16)session.serverCursor, session.connector);
            }
            finally
            {
                HandleServerDisconnect(session);
            }
        }

        private static List<string> GetDatabases(int serverSession, ushort serverCursor, Connector connector)
        {
            List<string> databases = new List<string>();

            MessageGetDatabasesIn input = new MessageGetDatabasesIn();
            input.SetConnectInfo(serverSession, serverCursor);

            var cmd = new MessageCommandGetDatabases(connector.GetMessageSender());
            var output = cmd.Send(input);

            // A non-zero error code returns an empty list rather than throwing.
            if (output.errorCode == 0)
            {
                if (output.databases != null)
                {
                    var bytes = output.databases;
                    // Each string is seperated with a null '\0' character
                    // Change any '\0' in the returned stream to a ';'
                    for (int i = 0; i < bytes.Length - 2; i++)
                    {
                        if (bytes[i] == '\0' && i < bytes.Length - 2)
                        {
                            bytes[i] = (byte)';';
                        }
                    }

                    if (bytes.Length > 1)
                    {
                        // The last two bytes are dropped. For example, "A\0B\0\0" (5 bytes)
                        // becomes "A;B" and splits into ["A", "B"]. A reply of one byte or less
                        // yields an empty list.
                        string strOut = new String(DataConverter.Encoding.Default.GetChars(bytes, 0, bytes.Length - 2));
                        string[] Dbs = strOut.Split(new[] {';'});

                        for (int i = 0; i < Dbs.Length; i++)
                        {
                            databases.Add(Dbs[i]);
                        }
                    }
                }
            }
            return databases;
        }

        /// <summary>
        /// Sends a cancel request to the server.
        /// </summary>
        /// <param name="sConnString">A connection string to a database server</param>
        internal static void SendCancelCommand(string sConnString, ushort cursor)
        {
            var builder = new SQLBaseConnectionStringBuilder {ConnectionString = sConnString};

		    var session = HandleServerConnect(builder);
            try
            {
                MessageCancelIn input = new MessageCancelIn();

                input.SetConnectInfo(session.serverSession, (UInt16) session.serverCursor);

                var cmd = new MessageCommandCancel(session.connector.GetMessageSender());

                input.Cursor = cursor;
                // A non-zero reply is raised as error 9038. The comment below notes it can come
                // from a command that had already finished.
                if (cmd.Send(input).errorCode != 0)
                {
                    // This could be hit because the earlier command completes before the cancel message is sent
                    throw new SQLBaseException((SQLBaseError)9038);
                }
            }
            finally
            {
                HandleServerDisconnect(session);
            }
        }

        [Obfuscation(Exclude = false, Feature = "preset(maximum);-anti tamper", StripAfterObfuscation = true)]
        private static ServerSession HandleServerConnect(SQLBaseConnectionStringBuilder connectionBuilder)
        {
            // Server-level sessions draw from the same static allocator as database connections.
            // The number is returned on any failure here and again in HandleServerDisconnect.
            byte serverSession = m_sessionAllocator.Allocate();

            try
            {
                byte[] threadID = m_sessionAllocator.GetThreadUniqueIdentifer();
                ConnectionInfo connectInfo;
                Connector connector;
                MessageConnectOut connectMessage;

                connectInfo = connectionBuilder.GetConnectInfo();
                connector = new ConnectorFactory().GetConnector(connectInfo, new SQLBaseConnection(connectionBuilder));
                if (connector == null)
                {
                    string message = String.Format("Could not determine connection information from connection string: {0}", connectionBuilder.GetSecureConnectionString());
                    Log.Error(Log.Facility.CONNECTION, message);
                    Log.Verbose(Log.Facility.CONNECTION, "Unable to create connector object");
                    throw new Vallara.SQLBase.Data.SQLBaseException(message);
                }

                connector.Open(true);
                connector.SendQueryConnect(null, connectionBuilder.ServerName);

                String serverName = " " + connectionBuilder.ServerName;
                SQLBaseClientCodePage codepage = connectionBuilder.GetClientCodePage();

                var fromConnect = new Treasury();

                MessageSender sender = connector.GetMessageSender();

                connectMessage = new MessageConnectOut();
                var request = new MessageConnectRequest(connectionBuilder.ClientName, codepage);
                var response = new MessageConnectResponse(); // not used; for legacy systems only
                var connectCmd = new MessageCommandConnect(sender);
                connectMessage = connectCmd.Send(connectionBuilder.ClientName, threadID,
                                                serverName, string.Empty, string.Empty, serverSession,
                                                false, codepage, 6);

                if (connectMessage.errorCode != 0)
                {
                    throw new SQLBaseException(connectMessage.errorCode);
                }
                return new ServerSession()
                       {
                           connector = connector,
                           serverSession = connectMessage.serverSession,
                           serverCursor = connectMessage.serverCursor,
                           session = serverSession
                       };
            }
            catch (Exception)
            {
                m_sessionAllocator.Deallocate(serverSession);
                throw;
            }
        }

        private static MessageDisconnectOut HandleServerDisconnect(ServerSession session)
        {
            MessageDisconnectIn input = new MessageDisconnectIn();

            input.SetConnectInfo((int) session.session, (UInt16) session.serverCursor);

            var cmd = new MessageCommandDisconnect(session.connector.GetMessageSender());
            MessageDisconnectOut output = cmd.Send(input);

            // The session number is returned before the error check, so a failed disconnect still
            // frees it. In that case the connector is left open.
            m_sessionAllocator.Deallocate(session.session);

            if (output.errorCode != 0)
            {
                throw new SQLBaseException(output.errorCode);
            }
            session.connector.Close();
            return output;
        }

        internal Enums.SSLStatus GetSSLStatus()
        {
            if (m_connector != null)
                return m_connector.GetSSLStatus();
            return Enums.SSLStatus.NoSSLConnection;
        }

        /// <summary>
        /// This extracts connection information from the connection
        /// string and attempts to found the Connector-derived class
        /// for the given Transports, then opens it.
        /// </summary>
        /// <exception cref="SQLBaseException">Thrown if transports cannot be determined</exception>
        internal void InitializeAndOpenConnector(bool fast = false)
        {
            ConnectionInfo connectInfo = m_ConnectionString.GetConnectInfo();
            m_connectionInfo = connectInfo;
            m_connector = new ConnectorFactory().GetConnector(connectInfo, this);

            if (m_connector == null)
            {
                string message = string.Format("Could not determine connection information from connection string: {0}", m_ConnectionString.GetSecureConnectionString());
                Log.Error(Log.Facility.CONNECTION, message);
                Log.Verbose(Log.Facility.CONNECTION, "Unable to create connector object");
                throw new Vallara.SQLBase.Data.SQLBaseException(message);
            }

            int commandTimeout = GetCommandTimeout();
            // The connector timeout is one more than the command timeout. For example, 30 becomes
            // 30 + 1 = 31, while 0 and negative values pass through unchanged.
            m_connector.SetTimeout((commandTimeout > 0)
                                      ? commandTimeout + 1
                                      : commandTimeout);
            m_connector.Open(fast);
        }

        internal void CloseConnector()
        {
            m_connector.Close();
            m_connector = null;
        }

        internal bool IsServerConnection()
        {
            return m_bServerConnection;
        }

        internal int PoolSize()
        {
            return m_ConnectionString.PoolSize;
        }

        internal void PostTransactionProcessing(bool wasCommitted)
        {
        }

        internal MessageConnectOut SendConnectOrOpenCursor(bool firstConnection)
        {
            return SendConnectOrOpenCursor(firstConnection, m_bServerConnection);
        }

        internal MessageConnectOut SendConnectOrOpenCursor(bool firstConnection, bool isServerConnection, int? customMode = null)
        {
            lock(m_threadLock)
            {
                // A server connection keeps a single connect reply. Requests after the first get
                // that reply back without a new message.
                if (isServerConnection && !firstConnection)
                {
                    return m_connectMessage.Value;
                }

		        // The thread ID and code page are fixed on the first connect and reused for later
		        // cursor opens.
		        if (firstConnection)
                {
                    /* Generate a Thread ID */
                    m_threadID = m_sessionAllocator.GetThreadUniqueIdentifer();
                    m_codePage = GetClientCodePage();
                }

                byte mode = 0x01;

                MessageConnectOut output;
		        MessageConnectRequest request = new MessageConnectRequest(m_ConnectionString.ClientName, m_codePage);
		        MessageConnectResponse response = new MessageConnectResponse(); // not used; for legacy systems only
                MessageCommandConnect cmd = new MessageCommandConnect(Messager);

                if (!customMode.HasValue)
                {
                    // Without a custom mode, 4 marks a server connection and 2 a no-recovery
                    // session. Otherwise the mode stays 0x01.
                    if (isServerConnection)
                    {
                        mode = 4;      // server connection
                    }
                    else if (m_ConnectionString.NoRecovery)
                    {
                        mode = 2;  // SQLPNOR
                    }
                }

                // m_cachedPassword exists only after a cleaned-up connect, which lets pooled
                // reconnects work without the password in the connection string. SecurePassword
                // takes precedence when it is set.
                var pwd = m_cachedPassword?.Copy() ??
                          new System.Security.SecureString().SetString(m_ConnectionString.Password);
		        output = cmd.Send(clientName : m_ConnectionString.GetClientNameFormatted(), 
                                threadID : m_threadID,
                                database : isServerConnection ? $" {m_ConnectionString.ServerName}" : m_connectionInfo.InitialCatalog,
                                user : isServerConnection ? String.Empty : m_ConnectionString.User,
                                securePassword : m_ConnectionString.SecurePassword ?? pwd,
                                thisSession : (byte) m_handle,
                                firstConnection : firstConnection,
                                codePage : m_codePage,
                                mode : mode);
                // The temporary copy is disposed right after the send, whichever password was
                // actually used.
                pwd.Dispose();
                m_byteMessageVersion = output.messageVersion;
		        return output;
            }
        }

        internal void SetAutoCommit(bool flag)
		{
            lock (m_threadLock)
            {
                m_autoCommit = flag;
                SetSQLBaseParameter(SQLBParameter.SQLPCMT, flag);
            }
		}

		internal void SetCommandTimeout(int timeout)
		{
            m_CommandTimeout = timeout;

            if (m_connector != null)
            {
                try
                {
                    SetSQLBaseParameter(SQLBParameter.SQLPQYT, timeout);
                }
                catch (SQLBaseException sbx) when (sbx.SQLBaseErrorCode == SQLBaseError.SQLEICN)
                {
                    // ignore connection-related errors as some parameters can't be set on all connections
                }

                // Uses the same +1 rule as at connect time, so the connector timeout tracks each
                // change to the command timeout.
                m_connector.SetTimeout((timeout > 0)
                                          ? timeout + 1
                                          : timeout);
            }
        }

        internal void SetInputMessageSize(UInt16 cursor, Int32? messagesize = null)
        {
            MessageSetMessageSize setMessageSize = new MessageSetMessageSize();
            // The requested size is clamped to the 16-bit range before the cast. For example,
            // 100000 becomes 65535.
            UInt16 size = (UInt16)Math.Min(messagesize ?? m_ConnectionString.InputMessageSize, UInt16.MaxValue);

            // Without SSL the input size is capped again at 14000, so 65535 ends up as 14000. SSL
            // connections keep the clamped value.
            if ((m_connector.GetSSLStatus() == SSLStatus.NoSSLConnection) && (size > 14000))
            {
                //databases servers buffer receive message size is 14000
                //If we are sending more than 14000 and further returning server error.
                size = 14000;
            }
            setMessageSize.SetInputMessageSize(Messager, ConnectionHandle, cursor, (Byte)m_handle, size);
            // The local buffer is resized to the same value sent to the server, so both sides
            // agree on the size.
            m_connector.SetBufferSize(true, size);
        }

        internal String SetIsolationLevel(String level)
        {
            // The level is normalized before sending, and the normalized text is returned so that
            // the stored level matches what the server received.
            level = SQLBaseTransaction.GetNormalizedIsolation(level);
            MessageCommandIsolationLevel cmd = new MessageCommandIsolationLevel(Messager);
            MessageIsolationLevelIn input = new MessageIsolationLevelIn();
            SetupMessageInput(input);
            input.isolationLevel = level;
            MessageIsolationLevelOut output = cmd.Send(input);

            if (output.errorCode != 0)
            {
                throw new SQLBaseException(output.errorCode, 0, null, new List<string>(output.errorTokens), this);
            }
            return level;
        }

        internal void SetIsolationLevel(IsolationLevel isoLevel)
        {
            String level = isoLevel.ToString().ToUpper();
            // A level found in the mapping table is sent as its mapped name. Any other level is
            // translated by SQLBaseTransaction and then goes through the IsolationLevel property.
            if (m_isoLevelMappings.ContainsKey(level))
            {
                SetIsolationLevel(m_isoLevelMappings[level].ToString());
            }
            else
            {
                IsolationLevel = SQLBaseTransaction.GetSQLBaseIsolationLevel(isoLevel);
            }
        }

        internal void SetOutputMessageSize(UInt16 cursor, Int32? messagesize = null)
        {
            // The output size is clamped to 65535 like the input size, but without the 14000 cap.
            UInt16 size = (UInt16)Math.Min(messagesize ?? m_ConnectionString.OutputMessageSize, UInt16.MaxValue);

            MessageSetMessageSize setMessageSize = new MessageSetMessageSize();
            setMessageSize.SetOutputMessageSize(Messager, ConnectionHandle, cursor, (Byte)m_handle, size);
            m_connector.SetBufferSize(false, size);
        }

        internal String SendNameValueCommand(string command)
        {
            // Servers that do not accept name-value commands get no message and an empty reply.
            if (!m_versionHelper.AcceptsNVC)
            {
                return String.Empty;
            }

            if (!m_connectMessage.HasValue || m_connectMessage.Value.errorCode != 0)
            {
                throw new SQLBaseException(SQLBaseError.SQLENFC, -1, null, null, this);
            }
            MessageNameValuePairIn input = new MessageNameValuePairIn();
            input.SetConnectInfo((int)(m_handle), m_connectMessage.Value.serverCursor);
            input.nameValuePairInput = String.Format("{0}", command);
            var cmd = new MessageCommandNameValuePair(m_connector.GetMessageSender());
            MessageNameValuePairOut output = cmd.Send(input);
            if (output.errorCode != 0)
            {
                throw new SQLBaseException(output.errorCode, -1, null, null, this);
            }
            if (output.nameValuePairResponse == null)
            {
                return String.Empty;
            }
            return output.nameValuePairResponse;
        }

		#endregion //Private Methods

        #region IDisposable overloaded
        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="SQLBaseConnection"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
		{
			// Disposal runs only once. Close errors are swallowed, and m_disposed is set even when
			// disposing is false.
			if (!m_disposed)
			{
				if (disposing)
				{
                    // The lock is disposed before Close, so nothing in the Close path may use
                    // LongOperationInProgress.
                    m_longOperationLock.Dispose();
		            m_cachedPassword?.Dispose();
		            m_cachedPassword = null;

				    try
					{
                        Count("SQLBaseConnection.Dispose", ref __dispose);
						if (m_connector != null)
						{
							Close();
						}
					}
					catch(Exception) { }
				}
				m_disposed = true;
			}
			base.Dispose(disposing);
        }
        #endregion IDisposable overloaded

        private void DoPostConnect()
        {
            // Unless PersistSecurityInfo is set, the password is kept only as a private
            // SecureString copy, and the connection string is cleaned so it no longer shows the
            // password.
            if (!m_ConnectionString.PersistSecurityInfo)
            {
                // record the secure password
                if (m_ConnectionString.SecurePassword != null)
                {
                    m_cachedPassword?.Dispose();
                    m_cachedPassword = m_ConnectionString.SecurePassword?.Copy();
                }

                // clear that out of the connection string
                m_ConnectionString.Sanitize();
            }

            if (!m_bServerConnection)
            {
                // The recovery flag is read once per database session and drives NoRecovery.
                GetSQLBaseParameter(SQLBParameter.SQLPRYF, out m_bRecovery);
            }

            // Client names longer than 12 characters are also sent through the name-value command.
            if (m_ConnectionString?.ClientName?.Length > 12)
            {
                SendNameValueCommand(string.Format(@"CMD=SetInfo;ClientName={0}", m_ConnectionString.GetClientNameFormatted()));
            }
            SetState(ConnectionState.Open);
        }

        private void GetConnectionAutoCommit(ref Byte[] value, ref Int32 length)
        {
            // The autocommit flag always takes a 4-byte buffer. BinaryWriter writes the boolean
            // into the first byte only.
            if((value == null) || (value.Length < 4))
            {
                value = new Byte[4];
            }

            MemoryStream stream = new MemoryStream(value);
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(AutoCommit);

            length = 4;
        }

        private void AutoStartServerIfNeeded()
        {
            string serverPath = ConnectionStringBuilder.AutoStartServerPath;
            if (!String.IsNullOrEmpty(serverPath))
            {
                // we should only try to autostart if we actually have a path to where the process would reside
                serverPath = Path.GetFullPath(serverPath);
                var dbProcess = new DatabaseProcess(serverPath);
                dbProcess.AutoStart();
            }
        }

        /// <summary>
        /// The name comparison ignores case. An empty reported name is accepted without a check.
        /// </summary>
        private void CheckServerName(string localServer)
        {
            if (string.IsNullOrEmpty(localServer))
                return;

            if (string.IsNullOrEmpty(ServerName))
            {
                ServerName = localServer;
                return;
            }

            if (String.Compare(ServerName, localServer, true) != 0)
            {
                throw new Vallara.SQLBase.Data.SQLBaseException(Vallara.SQLBase.Data.SQLBaseError.SQLENTH, -1, null, null, this);
            }
        }

        /// <summary>
        /// Puts the object back into a closable, reopenable state. A pooled connection leaves the
        /// pool together with its connector, and any other connector is closed here.
        /// </summary>
        private void CleanupFromError()
        {
            // We do not want to let exceptions get thrown from internal stuff to the caller to avoid the client
            // to be stuck in close mode 
            if (IsPooled)
            {
                // Remove connection from pool to force a new one to be created
                ConnectionPoolManager.Instance.GetPoolForConnection(this).Remove(this);    // will hand off m_connector as well
            }

            if (!IsPooled)
            {
                if (m_connector != null)
                {
                    m_connector.Close();
                }
                m_connector = null;
            }
            m_connectMessage = default(MessageConnectOut?);
            // Returns the session handle and zeroes it, so a later Disconnect does not release the
            // same number again.
            m_sessionAllocator.Deallocate((byte)m_handle);
            m_handle = 0;
            SetState(ConnectionState.Closed);
        }

        /// <summary>
        /// Copies only session-level state. Autocommit, isolation level and timeouts are set again
        /// afterwards by Open.
        /// </summary>
        private void CloneFrom(SQLBaseConnection pooledConnection)
        {
            m_connectionInfo = pooledConnection.m_connectionInfo;
            m_bIsAnsiJoinSyntax = pooledConnection.m_bIsAnsiJoinSyntax;
            m_byteMessageVersion = pooledConnection.m_byteMessageVersion;
            m_connector = pooledConnection.m_connector;
            m_defaultIsoLevel = pooledConnection.m_defaultIsoLevel;
            m_isoLevelMappings = pooledConnection.m_isoLevelMappings;
            m_serverVersion = pooledConnection.m_serverVersion;
            m_threadID = pooledConnection.m_threadID;
            m_versionHelper = pooledConnection.m_versionHelper;
            m_handle = pooledConnection.m_handle;
        }

        protected virtual void Connect(bool isServerConnection, byte? mode = null)
        {
            if (State == ConnectionState.Open)
            {
                return;
            }

            String serverName = null;

            // The fast open is attempted first. If it throws, the server may not be running, so it
            // is auto-started when a path is configured and the full open follows.
            try
            {
                // try to connect fast in case we're able to do so
                InitializeAndOpenConnector(true);
            }
            catch
            {
                AutoStartServerIfNeeded();
            }

            try
            {
                // A connector that did not reach Open through the fast path is replaced by a new
                // one opened in full.
                if (m_connector?.State != ConnectionState.Open)
                {
                    // doesn't appear that the connector successfully connected through the fast 'ping' so do the full Open()
                    InitializeAndOpenConnector();
                }

                // The session handle is allocated only after the connector is open. Every failure
                // from here goes through CleanupFromError, which gives the handle back.
                m_handle = m_sessionAllocator.Allocate();
                m_connector.SendQueryConnect(ConnectionStringBuilder.InitialCatalog, ConnectionStringBuilder.ServerName);

                serverName = GetServerName();
                // Rejects a server that reports a name different from the one requested. When no
                // name was requested, the reported name is adopted.
                CheckServerName(serverName);
            }
            catch
            {
                CleanupFromError();
                throw;
            }

            m_connectMessage = SendConnectOrOpenCursor(true, isServerConnection, mode);

            if (!m_connectMessage.HasValue || m_connectMessage.Value.errorCode != 0)
            {
                int errorcode = m_connectMessage.Value.errorCode;
                CleanupFromError();
                throw new SQLBaseException(errorcode, -1, null, null, this);
            }

            m_versionHelper = new VersionHelper(m_connectMessage.Value.backendVersion);
            m_bServerConnection = isServerConnection;

            // Pre 11.7 Fall back
            if (string.IsNullOrEmpty(serverName))
            {
                try
                {
                    serverName = GetServerNamePre117();
                    CheckServerName(serverName);
                }
                catch
                {
                    CleanupFromError();
                    throw;
                }
            }

            // The ANSI join flag is read only for database sessions opened without a special mode.
            if (!m_bServerConnection && !mode.HasValue)
            {
                GetSQLBaseParameter(SQLBParameter.SQLPLAN, out m_bIsAnsiJoinSyntax);
            }
        }

        private void Count(string context, ref int counter)
        {
            return;
        }

        private ConnectionDef CreateConnection(byte? mode)
        {
            ConnectionDef connectionDef = null;

            // The pool lookup and take-over happen under the pool manager lock, so two opens
            // cannot claim the same entry.
            using (var poolManager = ConnectionPoolManager.GetLockedInstance())
            {
                var pool = poolManager.LockedItem.GetPoolForConnection(this);
                if (pool != null)
                {
                    connectionDef = GetPooledConnection(pool, mode);
                }
            }

            // Falls back to a new connection when there is no pool, no free entry, or a stale
            // entry.
            if (connectionDef == null)
            {
                // Unable to get pooled connection, create a new one
                connectionDef = CreateNewConnection(mode);
            }

            return connectionDef;
        }

        private ConnectionDef CreateNewConnection(byte? mode)
        {
            Count("SQLBaseConnection.CreateNewConnection", ref __getNonPooledConnection);

            Connect(false, mode);

            using (var poolManager = ConnectionPoolManager.GetLockedInstance())
            {
                var pool = poolManager.LockedItem.GetPoolForConnection(this);
                var connectionDef = new ConnectionDef
                                    {
                                        isAvailable = false,
                                        connection = this
                                    };
                // Connection is not in pool, add it
                if (pool != null && IsPoolable)
                {
                    pool.Add(connectionDef);
                }

                return connectionDef;
            }
        }

        private bool DoesCollectionMatch(string collectionName, SQLBaseSchemaGuid guid)
        {
            return (String.Compare(collectionName, Enum.GetName(typeof(SQLBaseSchemaGuid), guid), true) == 0);
        }

        private SQLBaseClientCodePage GetClientCodePage()
        {
            return m_ConnectionString.GetClientCodePage();
        }

        private ConnectionDef GetPooledConnection(ConnectionPool pool, byte? mode)
        {
            Count("SQLBaseConnection.GetPooledConnection", ref __getPooledConnection);

            ConnectionDef connectionDef = pool.GetFirstAvailableConnection();
            if (connectionDef != null)
            {
                // A pooled entry whose connector is gone cannot be reused. It is dropped, and the
                // null result makes the caller build a fresh connection.
                if (connectionDef.connection.m_connector == null)
                {
                    pool.Remove(connectionDef);
                    return null;
                }

                // This connection takes over the pooled session's connector, handle and version
                // data.
                CloneFrom(connectionDef.connection);

                // need to clean up the old connection object held in connectiondef
                if (!ReferenceEquals(connectionDef.connection, this))
                {
                    // The connector is detached from the old wrapper before Dispose. Dispose only
                    // calls Close when m_connector is set, so the shared connector stays open.
                    connectionDef.connection.m_connector = null;
                    connectionDef.connection.Dispose();
                }
                // From here on the pool entry points at this instance, so returning it to the pool
                // hands over this object.
                connectionDef.connection = this;

                // A reused connector still needs a fresh connect on its session, with the same
                // mode rules as a new connection.
                m_connectMessage = SendConnectOrOpenCursor(true, IsServerConnection(), mode);
                if (!m_connectMessage.HasValue || m_connectMessage.Value.errorCode != 0)
                {
                    int errorcode = m_connectMessage.Value.errorCode;
                    CleanupFromError();
                    throw new SQLBaseException(errorcode, -1, null, null, this);
                }
            }
            return connectionDef;
        }

        private String GetServerName()
        {
            if (m_connector == null ||
                m_connector.GetServerInformation() == null)
            {
                return null;
            }
            return m_connector.GetServerInformation().GetValue("Servername");
        }

        internal NameValuePairMap GetServerInformation()
        {
            return m_connector?.GetServerInformation();
        }

        /// <summary>
        /// This can return a server database version.  When you specify
        /// a data source name specifying either a specific server or
        /// database, this allows you to get the version of either the
        /// database the client is connected to, or the server itself.
        /// So for example if your client is connected to a named
        /// database, you can see the database version, or if your client
        /// is connected to the server, you can see the server version.
        /// </summary>
        /// <returns>Returns a string representing the currently connected server version</returns>
        /// <exception cref="System.InvalidOperationException">Thrown if error occured while attempting to get server version</exception>
        private String GetServerVersion()
        {
            if (m_connector == null)
            {
                return null;
            }

            // The server information block is tried first. If it has no "Version", the version is
            // read as parameter SQLPVER, which needs an open session.
            if (String.IsNullOrEmpty(m_serverVersion))
            {
                var info = m_connector.GetServerInformation();
                if (info != null)
                {
                    m_serverVersion = info.GetValue("Version");
                }

                // Pre 11.7 Fall back
                if (String.IsNullOrEmpty(m_serverVersion))
                {
                    try
                    {
                        GetSQLBaseParameter(SQLBParameter.SQLPVER, out m_serverVersion);
                    }
                    catch
                    {
                        throw new InvalidOperationException("Must be connected");
                    }
                }
            }
            return m_serverVersion;
        }

        private String GetServerNamePre117()
        {
            String str;
            GetSQLBaseParameter(SQLBParameter.SQLPSHA, out str);
            return str;
        }

        private int GetTimeoutFromConnectStringOrDefault()
        {
            return m_ConnectionString?.Timeout ?? 0;
        }

        /// <summary>
        /// Sends a disconnect message to the server.
        /// </summary>
        /// <returns>MessageCommandDisconnect</returns>
        /// <exception cref="SQLBaseException">Thrown when an error occurs.</exception>
        private MessageCommandDisconnect SendDisconnectMessage(bool forceClose = false)
        {
            // Nothing is sent when there is no session or the connect failed. A successful
            // disconnect clears the connect message.
            if (!m_connectMessage.HasValue || m_connectMessage.Value.errorCode != 0)
                return null;

            MessageDisconnectIn input = new MessageDisconnectIn();
            SetupMessageInput(input);
            input._cursor = m_connectMessage.Value.serverCursor;
            input.ForceClose = forceClose;

            Log.Verbose(Log.Facility.CONNECTION, String.Format("Session cursor # {0} disconnected; Session = {1}",
                    m_connectMessage.Value.serverCursor, m_handle));

            MessageDisconnectOut output = new MessageDisconnectOut();
            output.errorCode = -1;

            var cmd = new MessageCommandDisconnect(Messager);
            output = cmd.Send(input);

            if (output.errorCode != 0)
            {
                throw new SQLBaseException(output.errorCode, -1, null, null, this);
            }
            m_connectMessage = default(MessageConnectOut?);
            return cmd;
        }

        #region States

        internal void ChangeState(ConnectionState newState, bool add = true)
        {
            lock (m_threadLock)
            {
                if (add)
                {
                    // We are adding newState to the current state; update counters

                    if ((newState & ConnectionState.Fetching) == ConnectionState.Fetching)
                    {
                        ++m_fetchStateCount;
                    }
                    if ((newState & ConnectionState.Executing) == ConnectionState.Executing)
                    {
                        ++m_executeStateCount;
                    }
                }
                else
                {
                    // We are removing newState from the current state; update counters

                    if ((newState & ConnectionState.Fetching) == ConnectionState.Fetching)
                    {
                        --m_fetchStateCount;
                    }
                    if ((newState & ConnectionState.Executing) == ConnectionState.Executing)
                    {
                        --m_executeStateCount;
                    }
                }

                // Compute the count with the mask
                // Clear out the bit first
                newState = (m_state & ~(ConnectionState.Executing | ConnectionState.Fetching));

                // Add any bits if we still have pending states for reach kind
                if (m_executeStateCount > 0)
                {
                    newState |= ConnectionState.Executing;
                }
                if (m_fetchStateCount > 0)
                {
                    newState |= ConnectionState.Fetching;
                }
            }
            // SetState is called outside m_threadLock so that StateChange handlers never run while
            // the lock is held.
            SetState(newState);
        }

        /// <summary>
        /// Changes the connection's state and fires a state change event.
        /// </summary>
        internal void SetState(ConnectionState newState)
	    {
	        ConnectionState oldState = ConnectionState.Closed;
	        lock (m_threadLock)
	        {
	            if (newState == m_state)
	            {
	                return;
	            }

	            oldState = m_state;
	            // Sets our current state
                m_state = newState;
            }

            // Fire off the state change outside of the lock to avoid deadlock
            OnStateChange(new StateChangeEventArgs(oldState, newState));
	    }
        #endregion

        // called internally from Client, and Service
        internal Vallara.SQLBase.Data.Security.Treasury GetEncryptor()
        {
            return null;
        }

        #region overriden ADO.NET members
        [System.ComponentModel.Category("Connection")]
        [System.ComponentModel.Description("The hostname or IP address of the server.")]
        public override string DataSource
        {
            get { return m_ConnectionString.DataSource; }
        }

        /// <summary>
		/// This can return a server database version.
		/// </summary>
		[System.ComponentModel.DisplayName("Server Version")]
		[System.ComponentModel.Description("The version of the database server this object is connected to.")]
		[System.ComponentModel.Browsable(true)]
		public override String ServerVersion
		{
			get
			{
                // The formatted version is cached until Close clears it.
                if (String.IsNullOrEmpty(m_serverVersionShort))
                {
                    try
                    {
                        // Expects at least three dot-separated numeric parts. "12.3.0" formats as
                        // "12.03.0000", and any parse failure reports "Must be connected".
                        String[] versionInfo = GetServerVersion().Split('.');
                        m_serverVersionShort = String.Format("{0,2:D2}.{1,2:D2}.{2,4:D4}", int.Parse(versionInfo[0]),
                                                             int.Parse(versionInfo[1]), int.Parse(versionInfo[2]));
                    }
                    catch
                    {
                        throw new InvalidOperationException("Must be connected");
                    }
                }
                return m_serverVersionShort;
			}
		}

		/// <summary>
		/// This function creates a SQLBaseTransaction object on
		/// the currently connected SQLBaseConnection.
		/// The semantics of 'isolation level' are like those of a cursor sensitivity level:
		/// the isolation level determines what the user can see of data which the user, themselves,
		/// is not in the process of modifying. Users wishing to see data modifications reported
		/// immediately (like bank tellers and check approval data entry operators) should be at
		/// a low isolation level; while users who are executing multiple, coordinated data
		/// modifications, such as an accounting application, will want their data to be more
		/// stable, and hence, will want to be at one of the higher isolation levels.
		/// </summary>
		/// <param name="isoLevel">One of the following strings: TRANSACTION_READ_UNCOMMITTED,
		/// TRANSACTION_READ_COMMITTED, TRANSACTION_REPEATABLE_READ,
		/// TRANSACTION_SERIALIZABLE. TRANSACTION_UNCOMMITTED and
		/// TRANSACTION_COMMITTED are defined as shorthand for TRANSACTION_READ_UNCOMMITTED
		/// and TRANSACTION_READ_COMMITTED, respectively.</param>
		/// <returns>An instance of SQLBaseTransaction</returns>
		protected override DbTransaction BeginDbTransaction(IsolationLevel isoLevel)
		{
            if (State != ConnectionState.Open)
            {
                throw new InvalidOperationException("Connection must valid and open. Check your connection before call this method.");
            }

            CheckIfValidForTransaction();

            // Unspecified uses the connection's current level. The transaction is tagged with the
            // ADO equivalent of the default level.
            if (isoLevel == System.Data.IsolationLevel.Unspecified)
            {
                SetIsolationLevel(IsolationLevel);
                m_localCurrentTransaction = new SQLBaseTransaction(this, SQLBaseTransaction.GetADOIsolationLevel(DefaultIsolationLevel));
            }
            else
            {
                SetIsolationLevel(isoLevel);
                m_localCurrentTransaction = new SQLBaseTransaction(this, isoLevel);
            }
            // Autocommit is turned off after the isolation level is set, so a failed level change
            // leaves autocommit unchanged.
            SetAutoCommit(false);
            return m_localCurrentTransaction;	
  		}

		/// <summary>
		/// This function creates a SQLBaseCommand object on
		/// the currently connected SQLBaseConnection.
		/// The SQLBaseCommand object returned contains no
		/// text yet.
		/// </summary>
		/// <returns>Returns an instance of SQLBaseCommand which can be used to execute queries on this connection</returns>
		protected override DbCommand CreateDbCommand()
		{
			return new SQLBaseCommand(null, this);
		}

        #endregion //overriden ADO.NET members

        #region structures

        /// <summary>
        /// The session is the local allocator number, which is freed on disconnect. serverSession
        /// and serverCursor come from the server's connect reply.
        /// </summary>
        internal struct ServerSession
        {
            public Vallara.SQLBase.Data.MessageLayer.Connector connector;
            public byte session;
            public Int32 serverCursor;
            public Int32 serverSession;
        }


        #endregion structures
    }
}
