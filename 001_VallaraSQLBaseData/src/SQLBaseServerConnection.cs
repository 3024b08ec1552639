using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using Vallara.SQLBase.Data.Exceptions;
using Vallara.SQLBase.Data.Extensions;
using Vallara.SQLBase.Data.Interfaces;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data.Structures;
using Vallara.SQLBase.Data.Utilities;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// Represents a connection to the server session of a running <c>SQLBase</c> instance.
    /// <p/>
    /// <p><b>NOTE: This Server connection only supports backup and restore functions. Server administration functions are not supported in this version.</b></p>
    /// </summary>
    [DisplayName("SQLBase Server Connection")]
    [Description("This represents a connection to the server session of a running server instance. This is a limited mode provided for server administrative functions.")]
    public sealed class SQLBaseServerConnection : SQLBaseConnection
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SQLBaseConnection"/> class.
        /// </summary>
        public SQLBaseServerConnection()
        {
            // Marks this connection as server-level, so Connect opens a session without requesting
            // a database.
            m_bServerConnection = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLBaseConnection"/> class with the
        /// specified connection string.
        /// </summary>
        /// <param name="sConnString">The connection string to open the connection with.</param>
        /// <exception cref="ArgumentException">An invalid connection string argument has been supplied.</exception>
        /// <exception cref="SQLBaseException">A connection-level error occurred while opening the connection.</exception>
        /// <exception cref="SQLBaseException">Unspecified internal .NET Framework error while opening the connection.</exception>
        public SQLBaseServerConnection(string sConnString)
            : base(sConnString)
        {
            // Set after the base constructor so the flag holds once the base type has parsed the
            // connection string.
            m_bServerConnection = true;
        }
        #endregion


        #region Methods

        /// <summary>
        /// Called when the Connect() method is called getting the physical connection ready to send messages and set other information.
        /// This variant ensures the connection is made without requesting a database connection when isServerConnection is true
        /// </summary>
        /// <param name="isServerConnection">Shortcircuits attempting to get a database connection when true</param>
        protected override void Connect(bool isServerConnection, byte? mode = null)
        {
            // The argument is ignored and true is always passed, so this connection never attaches
            // to a database.
            base.Connect(true, mode);
        }

        /// <summary>
        /// Gets the database to which to connect for this <see cref="SQLBaseConnection"/> object.
        /// This is always blank for the server connection.
        /// </summary>
        /// <remarks>
        /// <para>Once a connection has been closed and reopened, set the connection string again to
        /// this value.</para>
        ///  </remarks>
        [Browsable(false)]
        public override string Database
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the default schema for this <see cref="SQLBaseConnection"/> object.
        /// This is not available for the server connection.
        /// </summary>
        [Browsable(false)]
        public override string DefaultSchema
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets whether ANSI join syntax is to be used for this <see cref="SQLBaseConnection"/> object.
        /// This property is no longer used.
        /// </summary>
        [Browsable(false)]
        public override bool AnsiJoinSyntax
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the isolation for this <see cref="SQLBaseConnection"/> object.
        /// This is not available for the server connection.
        /// </summary>
        [Browsable(false)]
        public override string IsolationLevel
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the default isolation level for new connections. This is not available for the server connection.
        /// </summary>
        [Browsable(false)]
        public override string DefaultIsolationLevel
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Begins a database transaction.
        /// </summary>
        /// <param name="isoLevel">Specifies the <see cref="IsolationLevel"/> for this transaction.</param>
        /// <returns>An object representing the new transaction.</returns>
        /// <exception cref="NotSupportedException">Transactions are not supported with server connections.</exception>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isoLevel)
        {
            throw new NotSupportedException("Transactions are not supported with server connections.");
        }

        /// <summary>
        /// Closes the connection to the database.
        /// </summary>
        /// <remarks>
        /// This is the preferred method of closing any open connection. The <see cref="SQLBaseConnection.Close"/>
        /// method rolls back any pending transactions. It then releases the connection to the
        /// connection pool, or closes the connection if connection pooling is disabled.
        /// </remarks>
        /// <exception cref="SQLBaseException">A connection-level error occurred while closing the connection.</exception>
        public override void Close()
        {
            base.Close();
            // Reasserted after closing so that a reopen still connects at server level.
            m_bServerConnection = true;
        }

        /// <summary>
        /// Executes a statement against the server (e.g. Creating or dropping databases)
        /// </summary>
        /// <param name="statement"></param>
        public void ExecuteStatement(string statement)
        {
            using (var cmd = new SQLBaseCommand(statement, this))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Backup specified database from server to a specified directory.
        /// This method is not supported in .NET Standard. Please use the regular .NET Framework version instead.
        /// </summary>
        /// <remarks> The version of the database being directed to backup must shown with the format: RELEASE.VERSION (eg: if The server version is 125, then sbversion should be 12.1 as a double)</remarks>
        /// <param name="database">Name of the database to backup</param>
        /// <param name="backupDirectory">Directory in which the database is to be backed up. Relative to the server, unless the backupOnClient parameter is set to true, in which case it is relative to the client machine.</param>
        /// <param name="onClient">Optional - specify where the backup should be made. onClient = true means the backup is made on the client machine, false (default) means it is made on the server machine.</param>
        /// <param name="overwrite">Optional - specify whether existing files should be overwritten. false (default) means that error values are returned if the backup files already exist.</param>
        /// <exception cref="SQLBaseException">Thrown when process fails for any reason - including if the backup files already exist and the overwrite parameter is false.</exception>
        /// <exception cref="NotSupportedException">Thrown when this method is called, as it is not supported in this version of the .NET provider.</exception>
        public void Backup(string database, string backupDirectory, bool onClient = false, bool overwrite = false)
            => Backup(Enums.BackupType.Snapshot, database, backupDirectory, onClient, overwrite);

        /// <summary>
        /// Every backup path ends here and throws on this platform.
        /// </summary>
        internal int Backup(Enums.BackupType backupType, string database, string backupDirectory, bool onClient, bool overwrite)
            => throw new NotSupportedException("This method is not supported in this version of the .NET provider. Please use the full .NET Framework version included with SQLBase 12.1 or higher.");

        /// <summary>
        /// Restore a database from server backup files to a specified directory on the server.
        /// </summary>
        /// <remarks> The version of the database being directed to restore must shown with the format: RELEASE.VERSION (eg: if The server version is 125, then sbversion should be 12.1 as a double)</remarks>
        /// <param name="database">Name of the database to be restored.</param>
        /// <param name="backupDirectory">Directory (on either the client or server depending on the value of the backupOnClient parameter) containing the files produced by the backup. They should all be in the same directory.</param>
        /// <param name="onClient">Optional - specify where backup files are located. onClient = true means they should be on the client machine, false (default) means backup files are on the server machine.</param>
        /// <param name="overwrite">Optional - specify whether existing database should be overwritten. false (default) means that error values are returned if the database already exists.</param>
        /// <exception cref="SQLBaseException">Thrown when process fails for any reason - including if the database server does not exist and the overwrite parameter is false.</exception>
        /// <exception cref="NotSupportedException">Thrown when this method is called, as it is not supported in this version of the .NET provider.</exception>
        public void Restore(string database, string backupDirectory, bool onClient = false, bool overwrite = false)
            => Restore(Enums.BackupType.Snapshot, database, backupDirectory, onClient, overwrite);

        internal void Restore(Enums.BackupType backupType, string database, string backupDirectory, bool onClient, bool overwrite)
            => Restore(backupType, database, backupDirectory, onClient, overwrite, out int logsRestored);

        /// <summary>
        /// Every restore overload ends here, so the public Restore always throws.
        /// </summary>
        internal void Restore(Enums.BackupType backupType, string database, string backupDirectory, bool onClient, bool overwrite, out int logsRestored)
            => throw new NotSupportedException("This method is not supported in this version of the .NET provider. Please use the full .NET Framework version included with SQLBase 12.1 or higher.");

        private void RestoreDatabase(string backupDirectory, bool onClient, bool overwrite, bool snapshot, string database)
        {
            // Default backup file path; for server-side restores it is replaced by a path built
            // with the server's separator.
            string backupName = Path.Combine(backupDirectory, database.ToUpper());
            var restoreDbIn = new MessageRestoreDatabaseIn();
            if (onClient)
            {
                restoreDbIn.ControlFlags |= ControlFlags.RDBFLCL;
                // The flag is set before the throw, but the throw means client-side restores never
                // proceed.
                throw new NotSupportedException("ON CLIENT backups are not supported in .NET.");
            }
            else
            {
               //handle critical server files
                String dbmultiDir = "\\";
                // Uses the server's own directory separator because the path is resolved on the
                // server; "\\" is kept if the call returns nothing usable.
                GetSQLBaseParameter(Parameter.SQL_DBMULTI, out dbmultiDir);
                    backupName = backupDirectory + dbmultiDir + database.ToUpper();
            }

            // Plain assignment replaces any flags set above; the next line then adds either
            // snapshot or database restore.
            restoreDbIn.ControlFlags = ControlFlags.RDBFDBN;
            restoreDbIn.ControlFlags |= snapshot ? ControlFlags.RDBFRSS : ControlFlags.RDBFRDB;
            restoreDbIn.Filename = backupName;
            restoreDbIn.Database = database.ToUpper();

            //The daemon will fail to restore a database if you do not supply the correct database name to connect into, so we will use the normal
            //sqlbase connection class capabilities to connect into syssmadm to tell the daemon to restore the database.
            var builder = new SQLBaseConnectionStringBuilder(ConnectionString);
            // The daemon restores only through a connection to the target database name, so the
            // catalog is set to it.
            builder.InitialCatalog = database;
            using (SQLBaseConnection restoreCon = new SQLBaseConnection(builder.ConnectionString))
            {
                restoreCon.SetServerConnection(this);

                try
                {
                    // The open mode depends on restore type: 9 for a snapshot, 11 otherwise.
                    byte? mode = snapshot ? (byte)9 : (byte)11;
                    restoreCon.Open(mode);

                    // When the database opens it exists; without overwrite that is reported as
                    // DBEXIST. This is not one of the caught codes, so it propagates.
                    if (!overwrite)
                    {
                        throw new SQLBaseException(SQLBaseError.DBEXIST);
                    }
                }
                catch (SQLBaseException sqlbaseex)
                {
                    // Only these three codes mean the database could not be opened and may be
                    // recreated; any other error is rethrown.
                    if ((sqlbaseex.SQLBaseErrorCode != SQLBaseError.DBAECOD) && (sqlbaseex.SQLBaseErrorCode != SQLBaseError.DBAEOFF) && (sqlbaseex.SQLBaseErrorCode != SQLBaseError.DBAEDNA)) throw;
                }

                if (restoreCon.State != ConnectionState.Open)
                {
                    // The name is concatenated into DDL below, so it is limited to letters, digits
                    // and _ $ # @.
                    if (!IsValidDatabaseName(database))
                        throw new ArgumentException("Invalid database name.", nameof(database));

                    // Connection failed, but we really want the db to exist
                    // Attempt to drop and create it
                    try
                    {
                        // Dropping may fail when nothing exists to drop; that failure is ignored
                        // and CREATE decides the outcome.
                        ExecuteStatement("DROP DATABASE " + database);
                    }
                    catch { /* We tried :-) */ }
                    ExecuteStatement("CREATE DATABASE " + database);

                    // Try again
                    restoreCon.Open((byte)3);
                }

                // Runs on both paths: after opening the existing database, or after recreating it.
                restoreCon.RestoreDatabase(restoreDbIn, onClient);
            }
        }

        /// <summary>
        /// An empty name passes this check, because the loop never runs.
        /// </summary>
        private static bool IsValidDatabaseName(string database)
        {
            foreach (char c in database)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '$' && c != '#' && c != '@')
                    return false;
            }
            return true;
        }

        #region RollForward
        /// <summary>
        /// Attempt to apply the next missing log to the specified database.
        /// This only works if the database was restored to a particular log marker e.g. excluding later log files.
        /// Otherwise this function will throw an error.
        /// </summary>
        /// <param name="database">Name of the database to be rolled forward.</param>
        /// <exception cref="SQLBaseException">Thrown when process fails for any reason.</exception>
        internal void RollForward(string database, Enums.RollForward mode, DateTime? time = null)
        {
            var res = TryRollForward(database, mode, time);
            if (res != SQLBaseError.E_SUCCESS)
            {
                throw new SQLBaseException(res);
            }
        }

        /// <summary>
        /// Attempt to apply the next missing log to the specified database.
        /// This only works if the database was restored to a particular log marker e.g. excluding later log files.
        /// Otherwise this function will return an error code
        /// </summary>
        /// <param name="database">Name of the database to be rolled forward.</param>
        /// <returns>SQLBaseError e.g. SQLBaseError.E_SUCCESS if successful.</returns>
        internal SQLBaseError TryRollForward(string database, Enums.RollForward mode, DateTime? time = null)
        {
            // Each roll-forward helper opens its own database-level connection from a copy of this
            // connection's settings, so this connection is left unchanged.
            var sys18BuilderModified = new SQLBaseConnectionStringBuilder(ConnectionStringBuilder);

            // Uppercased invariantly so the catalog name matches regardless of the current
            // culture.
            database = database.ToUpperInvariant();
            sys18BuilderModified.InitialCatalog = database;
            // The copy keeps the caller's password for the database-level connection.

            using (SQLBaseConnection sys18ModifiedConnection = new SQLBaseConnection(sys18BuilderModified))
            {
                // Mode 3 is the same mode the restore path uses when it reopens after recreating a
                // database.
                sys18ModifiedConnection.Open((byte)3);
                return sys18ModifiedConnection.TryRollForward(mode, time);
            }
        }

        internal void RollForward(string database)
        {
            var res = TryRollForward(database);
            if (res != SQLBaseError.E_SUCCESS)
            {
                throw new SQLBaseException(res);
            }
        }

        internal SQLBaseError TryRollForward(string database)
        {
            var sys18BuilderModified = new SQLBaseConnectionStringBuilder(ConnectionStringBuilder);

            database = database.ToUpperInvariant();
            sys18BuilderModified.InitialCatalog = database;

            using (SQLBaseConnection sys18ModifiedConnection = new SQLBaseConnection(sys18BuilderModified))
            {
                sys18ModifiedConnection.Open((byte)3);
                return sys18ModifiedConnection.TryRollForward();
            }
        }

        internal void EndRollForward(string database)
        {
            var sys18BuilderModified = new SQLBaseConnectionStringBuilder(ConnectionStringBuilder);

            database = database.ToUpperInvariant();
            sys18BuilderModified.InitialCatalog = database;

            using (SQLBaseConnection sys18ModifiedConnection = new SQLBaseConnection(sys18BuilderModified))
            {
                sys18ModifiedConnection.Open((byte)3);
                sys18ModifiedConnection.EndRollForward();
            }
        }

        /// <summary>
        /// Gets appropriate database log file
        /// </summary>
        /// <param name="database">The database to connect to.</param>
        /// <returns>Returns appropriate string</returns>
        internal string GetNextMissingLog(string database)
        {
            var sys18BuilderModified = new SQLBaseConnectionStringBuilder(ConnectionStringBuilder);

            database = database.ToUpperInvariant();
            sys18BuilderModified.InitialCatalog = database;

            using (SQLBaseConnection sys18ModifiedConnection = new SQLBaseConnection(sys18BuilderModified))
            {
                sys18ModifiedConnection.Open((byte)3);
                return sys18ModifiedConnection.GetNextMissingLog();
            }
        }

        /// <summary>
        /// Relases the database to user mode so that it can be accessed.
        /// </summary>
        /// <param name="database"></param>
        internal void ReleaseLog(string database)
        {
            var sys18BuilderModified = new SQLBaseConnectionStringBuilder(ConnectionStringBuilder);

            database = database.ToUpperInvariant();
            sys18BuilderModified.InitialCatalog = database;

            using (SQLBaseConnection sys18ModifiedConnection = new SQLBaseConnection(sys18BuilderModified))
            {
                // Unlike the other helpers, this one opens with the default mode so the database
                // can return to normal use.
                sys18ModifiedConnection.Open();
                sys18ModifiedConnection.ReleaseLog();
            }
        }
        #endregion

        private SQLBaseError TryRestoreLogs(string backupDirectory, bool onClient,
           bool overwrite, bool snapshot, string database, out int logs)
            => throw new NotSupportedException("This method is not supported in this version of the .NET provider. Please use the full .NET Framework version included with SQLBase 12.1 or higher.");

        private string GetNextLogFilename(string database)
        {
            var input = new MessageGetNextLogIn();
            SetupMessageInput(input);

            var msg = new MessageCommandGetNextLog(Messager);
            MessageGetNextLogOut reply = msg.Send(input);

            if (reply.errorCode != 0)
            {
                throw new SQLBaseException(reply.errorCode);
            }

            // The log name is the reported number plus ".LOG"; for example number 7 gives "7.LOG".
            return $"{reply.LogNumber}.LOG";
        }

        /// <summary>
        /// Obtains information about the status of specified features of the server. This is an equivalent method to executing the "#stat" statement.
        /// Status retrieved is dependant on the value of the flags parameter and optionally the filter parameter which can be used to specify what additional information should be returned, if the flag retrieves more than there is space for in the buffer.
        /// A function version returning an IList&lt;IServerInformation&gt; is also available.
        /// </summary>
        /// <param name="flags">The type of information to retrieve (e.g. memory, processes, users, databases etc)</param>
        /// <param name="totalElements">The list of information that could not be retrieved due to space constraints. Use the optional filter if you wish to retrieve additional information and call this method again</param>
        /// <param name="filter">Optional FilterInformation structure that can be passed to specify specifics when retrieving additional information after the first call. E.g. The location of the last information retrieved - retrieve information after this location - so called paging.</param>
        /// <returns>A list of information contained in IServerInformation object types.</returns>
        public IList<IServerInformation> GetServerInformation(Enums.ServerInformation flags, FilterInformation filter, out ushort totalElements)
        {
            var input = new MessageGetServerInformationIn();
            // The client version goes into the message so the reply layout can vary by server
            // version.
            input.Version = Version; //Set client version to allow keeping out message flexible between versions (e.g. Used for if Key Info is empty buffer or contains nothing)

            SetupMessageInput(input);
            input.Flags = flags;
            input.Filter = filter;

            var msg = new MessageCommandGetServerInformation(Messager);
            var reply = msg.Send(input);

            if (reply.errorCode != 0)
            {
                throw new SQLBaseException(reply.errorCode, source: this);
            }

            // The total may exceed the entries returned; callers page with the filter.
            totalElements = reply.totalElements; //Return total elements (in case more than a buffer can hold is needed, we have it to use in the next call, if so desired).

            //Optimisation 
            //if we cant fit the whole message intot he buffer increase the buffer and retry.
            if ((totalElements > reply.informationList.Count) && (GetSSLStatus() == Enums.SSLStatus.NoSSLConnection && InputMessageSize < ushort.MaxValue) ||
                (GetSSLStatus() == 0 && InputMessageSize < 14000))
            {
                // The buffer is raised to ushort.MaxValue before retrying; once at the maximum the
                // size checks fail, which ends the recursion.
                SetInputMessageSize(m_connectMessage.Value.serverCursor, ushort.MaxValue);
                return GetServerInformation(flags, filter, out totalElements);
            }

            //If result is null return empty list
            return reply.informationList ?? new List<IServerInformation>();
        }

        /// <summary>
        /// Obtains information about the status of specified features of the server. This is an equivalent method to executing the "#stat ..." statement.
        /// Status retrieved is dependant on the value of the flags parameter and the total element return value should space constraints prevent all information being returned.
        /// An optional version with a FilterInformation parameter is also available for finer control of the returned information.
        /// A function version returning an IList&lt;IServerInformation&gt; is also available.
        /// </summary>
        /// <param name="flags">The type of information to retrieve (e.g. memory, processes, users, databases etc)</param>
        /// <param name="totalElements">The list of information that could not be retrieved due to space constraints. Use the optional filter if you wish to retrieve additional information and call this method with the filter.</param>
        /// <returns>A list of information contained in IServerInformation object types.</returns>
        public IList<IServerInformation> GetServerInformation(Enums.ServerInformation flags, out ushort totalElements)
        {
            return GetServerInformation(flags, default(FilterInformation), out totalElements);
        }

        /// <summary>
        /// Obtains information about the status of specified features of the server. This is an equivalent method to executing the "#stat ..." statement.
        /// Status retrieved is dependant on the value of the flags parameter and optionally the filter parameter which can be used to specify what additional information should be returned, if the flag retrieves more than there is space for in the buffer.
        /// A function version returning an IList&lt;IServerInformation&gt; is also available.
        /// </summary>
        /// <param name="flags">The type of information to retrieve (e.g. memory, processes, users, databases etc)</param>
        /// <param name="filter">Optional FilterInformation structure that can be passed to specify specifics when retrieving additional information after the first call. E.g. The location of the last information retrieved - retrieve information after this location - so called paging.</param>
        /// <returns>A list of information contained in IServerInformation object types.</returns>
        public IList<IServerInformation> GetServerInformation(Enums.ServerInformation flags, FilterInformation filter = default)
        {
            ushort totalElements;
            return GetServerInformation(flags, filter, out totalElements);
        }

        /// <summary>
        /// Abort the process with the stated process number
        /// </summary>
        /// <param name="processNumber">Process number (shown as Cup in #stat statement) of the process to abort</param>
        public void AbortProcess(ushort processNumber)
        {
            var input = new MessageAbortProcessIn();
            SetupMessageInput(input);

            input.processNumber = processNumber;

            var msg = new MessageCommandAbortProcess(Messager);
            var reply = msg.Send(input);

            if (reply.errorCode != 0)
            {
                throw new SQLBaseException(reply.errorCode, source: this);
            }
        }

        #endregion
    }
}
