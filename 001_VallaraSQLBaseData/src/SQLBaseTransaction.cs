using System;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.MessageLayer;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// A wrapper class to simplify the handling of <c>SQLBase</c> database transactions. This class
    /// cannot be inherited.
    /// </summary>
    /// <remarks>
    /// <para>This class is provided to simplify the handling of transactions and to update
    /// auto-commit behaviors without hard coding them to the connection class. This class
    /// stores the desired auto-commit state when a new transaction is
    /// started and restores this value when the transaction is committed or rolled back.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public sealed class SQLBaseTransaction : DbTransaction, IDisposable
    {
        #region Fields
        /// <summary>
        /// The default <b>SQLBase</b> isolation level to <b>Read Committed</b>.
        /// </summary>
        internal static readonly string DEFAULT_ISOLATION_LEVEL = "RC";

        /// <summary>
        /// Stores the connection associated with this <see cref="SQLBaseTransaction"/> class.
        /// </summary>
        private SQLBaseConnection m_connection;

        /// <summary>
        /// Stores the disposed state of this class.
        /// </summary>
        private Boolean m_disposed;

        /// <summary>
        /// Stores the SQLBase specific isolation level of this transaction.
        /// </summary>
        private IsolationLevel m_isolationLevel;

        /// <summary>
        /// Stores the auto-commit state.
        /// </summary>
        private Boolean m_autoCommitValue;

        event Action m_transactionCommittedHandler;

        event Action m_transactionRolledBackHandler;

        #endregion

        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SQLBaseTransaction"/> class.
        /// </summary>
        /// <param name="connection">The connection to initialize the SQLBaseTransaction with.</param>
        /// <exception cref="SQLBaseException">A connection-level error occurred.</exception>
        /// <exception cref="InvalidOperationException">A transaction is currently active. Parallel transactions are not supported.</exception>
        /// <exception cref="ArgumentException">The Isolation level is not defined.</exception>
        /// <remarks>
        /// This sets the AutoCommit mode of the connection to false to begin this transaction.
        /// </remarks>
        [Obsolete("This should not be used in new code. Call SQLBaseConnection.BeginTransaction. This may be removed in the future.")]
        public SQLBaseTransaction(SQLBaseConnection connection) : this(connection, GetADOIsolationLevel(connection.DefaultIsolationLevel))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLBaseTransaction"/> class.
        /// </summary>
        /// <param name="connection">The connection to initialize the SQLBaseTransaction with.</param>
        /// <param name="isolationLevel">Take the isolation level specified by the user to initialize the transaction object.</param>
        /// <exception cref="SQLBaseException">A connection-level error occurred.</exception>
        /// <exception cref="InvalidOperationException">A transaction is currently active. Parallel transactions are not supported.</exception>
        /// <exception cref="ArgumentException">The Isolation level is not defined.</exception>
        /// <remarks>
        /// This sets the AutoCommit mode of the connection to false to begin this transaction.
        /// </remarks>
        internal SQLBaseTransaction(SQLBaseConnection connection, IsolationLevel isolationLevel)
        {
            m_connection = connection;
            // Captured before being turned off so that Commit and Rollback can restore it.
            m_autoCommitValue = m_connection.AutoCommit;
            m_isolationLevel = isolationLevel;

            // Set Autocommit to off
            try
            {
                // On InvalidOperationException, usually from an open data reader, a debug message
                // records it and the exception is rethrown.
                m_connection.SetAutoCommit(false);
            }
            catch (InvalidOperationException ioEx)
            {
                System.Diagnostics.Debug.WriteLine("Possible Warning: Did you forget to close an existing open data reader prior to calling BeginTransaction? Stack trace: \n" + ioEx.StackTrace);
                throw;
            }
        }
        #endregion


        #region Properties
        /// <summary>
        /// Gets the connection associated with this <see cref="SQLBaseTransaction"/> class.
        /// </summary>
        public SQLBaseConnection Connection
        {
            get { return m_connection; }
        }

        /// <summary>
        /// Gets the <see cref="IsolationLevel">isolation level</see> for this transaction.
        /// </summary>
        public override IsolationLevel IsolationLevel
        {
            get { return m_isolationLevel; }
        }

        /// <summary>
        /// Specifies the <see cref="SQLBaseConnection"/> object associated with the transaction.
        /// </summary>
        protected override DbConnection DbConnection
        {
            get { return (DbConnection)m_connection; }
        }
        #endregion


        #region Methods
        /// <summary>
        /// Commits the database transaction.
        /// </summary>
        public override void Commit()
        {
            if (m_connection == null)
                throw new InvalidOperationException(
                    "Transaction is not valid"
                );
            // A nonzero server error code throws before the transaction is cleared locally.
            int errorCode = SendCommitOrRollback(SQLBase.Data.Enums.TransactionAction.Commit);
            if (errorCode != 0)
                throw new SQLBaseException(errorCode, -1, null, null, m_connection);
            // The transaction is detached before autocommit is restored.
            m_connection.Transaction = null;
            m_connection.PostTransactionProcessing(true);

            // Restores AutoCommit setting or else connection
            // stays in transaction mode.
            m_connection.SetAutoCommit(m_autoCommitValue);

            m_transactionCommittedHandler?.Invoke();

            // Nulling the connection makes a second Commit or Rollback throw, and makes Dispose
            // skip its rollback.
            m_connection = null;
        }

        /// <summary>
        /// Rolls back a transaction from a pending state.
        /// </summary>
        public override void Rollback()
        {
            if (m_connection == null)
                throw new InvalidOperationException(
                    "Transaction is not valid"
                );
            SendCommitOrRollback(SQLBase.Data.Enums.TransactionAction.Rollback);
            m_connection.Transaction = null;
            m_connection.PostTransactionProcessing(false);
            // Restores AutoCommit setting or else connection
            // stays in transaction mode.
            m_connection.SetAutoCommit(m_autoCommitValue);

            m_transactionRolledBackHandler?.Invoke();

            m_connection = null;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the current instance of the
        /// <see cref="SQLBaseTransaction"/> class, and optionally releases the managed
        /// resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    if (m_connection != null)
                    {
                        // A transaction disposed without Commit or Rollback is rolled back.
                        Rollback();
                    }
                    GC.SuppressFinalize(this);
                }
                m_disposed = true;
            }
        }

        /// <summary>
        /// Send a message to commit/rollback the transaction to the server.
        /// </summary>
        /// <param name="action">
        /// Tells the server whether we want to commit or rollback the current transaction.
        /// </param>
        /// <returns>Return the error code passed back from the server.</returns>
        private int SendCommitOrRollback(SQLBase.Data.Enums.TransactionAction action)
        {
            var msg        = new MessageCommitRollbackIn();
            var conMsg     = m_connection.m_connectMessage;
            msg.SetConnectInfo(m_connection.ConnectionHandle, conMsg.Value.serverCursor);

            msg.action     = action;

            var commitOp   = new MessageCommitRollback(m_connection.Messager);

            return commitOp.Send(msg).errorCode;
        }

        /// <summary>
        /// Given a SQLBase isolation level, get the ADO.NET equivalent
        /// </summary>
        /// <param name="level">SQLBase's native isolation level.</param>
        /// <returns>ADO.NET equivalent isolation level enum</returns>
        internal static IsolationLevel GetADOIsolationLevel(string level)
        {
            // Input is normalized first, so "RC1" and "R1" map the same way; a null level throws.
            switch (GetNormalizedIsolation(level).ToUpperInvariant())
            {
                case "RC":
                case "R1":
                case "R2":
                    return IsolationLevel.ReadCommitted;
                case "R3":
                    // R3 maps to ReadUncommitted, matching the reverse mapping in
                    // GetSQLBaseIsolationLevel.
                    return IsolationLevel.ReadUncommitted;
                case "RR":
                    return IsolationLevel.RepeatableRead;
                case "RL":
                    // RL has no reverse mapping; ReadCommitted maps back to "RC".
                    return IsolationLevel.ReadCommitted;
                case "RO":
                    return IsolationLevel.Snapshot;
                case "CS":
                    return IsolationLevel.Serializable;
                default:
                    return IsolationLevel.Unspecified;
            }
        }

        /// <summary>
        /// Removes the single unwanted character off of the command text.
        /// </summary>
        /// <param name="level">SQLBase isolation level string</param>
        internal static string GetNormalizedIsolation(string level)
        {
            level = level.ToUpperInvariant();
            // Only the three-character forms RC1 to RC3 lose their middle letter; for example
            // "rc2" becomes "R2".
            if (level.Length == 3)
            {
                switch (level)
                {
                    case "RC1":
                        level = "R1";
                        break;
                    case "RC2":
                        level = "R2";
                        break;
                    case "RC3":
                        level = "R3";
                        break;
                }
            }
            return level;
        }

        /// <summary>
        /// Given an ADO.NET isolation level, get the connection string compatible SQLBase level.
        /// Acceptable levels: ReadUncommitted, ReadCommitted, RepeatableRead, Snapshot, Serializable
        /// </summary>
        /// <param name="level">Evaluates the enum<seealso cref="IsolationLevel"/> against
        /// the supported levels
        /// </param>
        /// <param name="throwOnError">If true will throw an exception on an unsupported or erroneous isolation level being passed.</param>
        /// <returns>SQLBase's native connection string isolation level</returns>
        internal static string GetSQLBaseIsolationLevel(IsolationLevel level, bool throwOnError = false)
        {
            switch (level)
            {
                case IsolationLevel.ReadUncommitted:
                    return "R3";
                case IsolationLevel.ReadCommitted:
                    return "RC";
                case IsolationLevel.RepeatableRead:
                    return "RR";
                case IsolationLevel.Snapshot:
                    return "RO";
                case IsolationLevel.Serializable:
                    return "CS";
                default:
                     if (throwOnError)
                        throw new NotSupportedException("Unsupported isolation level: " + level.ToString());

                    // Unsupported levels such as Chaos or Unspecified silently fall back to "RC"
                    // unless throwOnError is set.
                    return DEFAULT_ISOLATION_LEVEL;
            }
        }

        #region Internal
        internal event Action TransactionCommitted
        {
            add { m_transactionCommittedHandler += value; }
            remove { m_transactionCommittedHandler -= value; }
        }

        internal event Action TransactionRolledBack
        {
            add { m_transactionRolledBackHandler += value; }
            remove { m_transactionRolledBackHandler -= value; }
        }
        #endregion
        #endregion
    }
}
