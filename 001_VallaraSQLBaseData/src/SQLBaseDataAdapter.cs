/*
 * Adapts DataSet fill and update to SQLBase commands. The four command properties hide the base
 * ones behind SQLBaseCommand-typed views, and the row events are raised with SQLBase-specific
 * argument types. When Update runs, it first opens each closed connection that an insert, delete
 * or update command for the given rows will need. It then lets the base adapter do the work and
 * closes those same connections afterwards. The two event-argument classes narrow the Command
 * property to SQLBaseCommand so handlers can use it without casting.
 */
namespace Vallara.SQLBase.Data
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Runtime.InteropServices;

    [ System.ComponentModel.DesignerCategory( "Code" )]
    [ComVisible(false)]
    public class SQLBaseDataAdapter : DbDataAdapter, IDbDataAdapter, IDataAdapter
    {
        /// <summary>
        /// Keys for the component's Events list: each event stores its handlers under its own
        /// static object, so one lookup table per adapter instance holds both events.
        /// </summary>
        private static readonly object EventRowUpdated    = new object();
        private static readonly object EventRowUpdating   = new object();

        public SQLBaseDataAdapter()
        {
        }

        public SQLBaseDataAdapter(SQLBaseCommand cmd)
        {
            SelectCommand = cmd;
        }

        public SQLBaseDataAdapter(string cmdText, SQLBaseConnection conn)
        {
            // The command is built on the given connection, and the connection is not opened here.
            SelectCommand = new SQLBaseCommand(cmdText, conn);
        }

        /// <summary>
        /// Handlers are kept in Events under EventRowUpdated and are invoked from OnRowUpdated, not
        /// through a backing delegate field.
        /// </summary>
        public event SQLBaseRowUpdatedEventHandler RowUpdated
        {
            add
            {
                this.Events.AddHandler(SQLBaseDataAdapter.EventRowUpdated, value);
            }
            remove
            {
                this.Events.RemoveHandler(SQLBaseDataAdapter.EventRowUpdated, value);
            }
        }

        public event SQLBaseRowUpdatingEventHandler RowUpdating
        {
            add
            {
                this.Events.AddHandler(SQLBaseDataAdapter.EventRowUpdating, value);
            }
            remove
            {
                this.Events.RemoveHandler(SQLBaseDataAdapter.EventRowUpdating, value);
            }
        }

        public new SQLBaseCommand DeleteCommand
        {
            get
            {
                // The as cast gives null, rather than throwing, if the base property holds a
                // command of another type.
                return base.DeleteCommand as SQLBaseCommand;
            }
            set
            {
                base.DeleteCommand = value;
            }
        }

        public new SQLBaseCommand InsertCommand
        {
            get
            {
                return base.InsertCommand as SQLBaseCommand;
            }
            set
            {
                base.InsertCommand = value;
            }
        }

        public new SQLBaseCommand SelectCommand
        {
            get
            {
                return base.SelectCommand as SQLBaseCommand;
            }
            set
            {
                base.SelectCommand = value;
            }
        }

        public new SQLBaseCommand UpdateCommand
        {
            get
            {
                return base.UpdateCommand as SQLBaseCommand;
            }
            set
            {
                base.UpdateCommand = value;
            }
        }

        /// <summary>
        /// The base update builds its event arguments through here, so OnRowUpdated receives the
        /// SQLBase argument type that it tests for.
        /// </summary>
        protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
        {
            return new SQLBaseRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
        }

        protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
        {
            return new SQLBaseRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
        }

        protected override void OnRowUpdated(RowUpdatedEventArgs value)
        {
            SQLBaseRowUpdatedEventHandler handler = (SQLBaseRowUpdatedEventHandler) this.Events[SQLBaseDataAdapter.EventRowUpdated];
            // Nothing is raised when no handler is registered, and arguments of any other
            // RowUpdatedEventArgs type are skipped rather than cast.
            if ((null != handler) && (value is SQLBaseRowUpdatedEventArgs))
            {
                handler(this, (SQLBaseRowUpdatedEventArgs) value);
            }
        }

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            SQLBaseRowUpdatingEventHandler handler = (SQLBaseRowUpdatingEventHandler) this.Events[SQLBaseDataAdapter.EventRowUpdating];
            if ((null != handler) && (value is SQLBaseRowUpdatingEventArgs))
            {
                handler(this, (SQLBaseRowUpdatingEventArgs) value);
            }
        }

        /// <summary>
        /// Opening connections first lets commands whose connection was closed still run. The list
        /// records only connections opened here, so a connection the caller had already opened
        /// stays open afterwards.
        /// </summary>
        protected override int Update(DataRow[] dataRows, DataTableMapping tableMapping)
        {
            List<SQLBaseConnection> openedConnections = new List<SQLBaseConnection>();

            try
            {
                foreach (DataRow row in dataRows)
                {
                    // Example: an Added row and a Modified row whose insert and update commands
                    // share one closed connection. The Added row opens and records it, and for the
                    // Modified row its state is no longer Closed, so it is neither reopened nor
                    // recorded twice.
                    OpenConnectionIfClosed(row.RowState, openedConnections);
                }

                // The finally block runs even when the base update throws, so connections opened
                // above are closed on failure too.
                return base.Update(dataRows, tableMapping);
            }
            finally
            {
                // Close all opened connections
                foreach (SQLBaseConnection conn in openedConnections)
                {
                    conn.Close();
                }
            }
        }

        #region Private methods

        /// <summary>
        /// Maps a row state to the command the base update will run for it. Unchanged, Detached or
        /// any other state selects no command and opens nothing.
        /// </summary>
        private void OpenConnectionIfClosed(DataRowState state, List<SQLBaseConnection> openedConnections)
        {
            SQLBaseCommand cmd = null;
            switch (state)
            {
                case DataRowState.Added:
                    cmd = InsertCommand;
                    break;
                case DataRowState.Deleted:
                    cmd = DeleteCommand;
                    break;
                case DataRowState.Modified:
                    cmd = UpdateCommand;
                    break;
            }

            // A null command, or one without a connection, is skipped. Only a connection in the
            // Closed state is opened, so an open connection, or one in another state, is left as
            // it is.
            if (cmd != null
                && cmd.Connection != null
                && cmd.Connection.State == ConnectionState.Closed)
            {
                cmd.Connection.Open();
                openedConnections.Add(cmd.Connection);
            }
        }

        #endregion
    }

    #region SQLBaseRowUpdatedEventArgs

    [ComVisible(false)]
    public class SQLBaseRowUpdatedEventArgs : RowUpdatedEventArgs
    {
        public SQLBaseRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping) :
            base(row, command, statementType, tableMapping)
        {
        }

        public new SQLBaseCommand Command
        {
            get
            {
                // The direct cast throws InvalidCastException if the underlying command is not a
                // SQLBaseCommand.
                return (SQLBaseCommand) base.Command;
            }
        }
    }
    #endregion 

    #region SQLBaseRowUpdatingEventArgs

    [ComVisible(false)]
    public class SQLBaseRowUpdatingEventArgs : RowUpdatingEventArgs
    {
        public SQLBaseRowUpdatingEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping) :
            base(row, command, statementType, tableMapping)
        {
        }

        public new SQLBaseCommand Command
        {
            get
            {
                return (SQLBaseCommand) base.Command;
            }
            set
            {
                // The value is stored in the base Command property, so a handler can replace the
                // command carried by these arguments.
                base.Command = value;
            }
        }
    }
    #endregion
}
