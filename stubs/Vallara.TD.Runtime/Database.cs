// Stand-in for the 4GL runtime library: the SQL handle and its errors.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Vallara.TD.Runtime.SalSystem;

namespace Vallara.TD.Runtime.Database
{
    /// <summary>A SQL statement text in SAL's form: binds as :names, the fetch targets in INTO.</summary>
    public class SqlStatement
    {
        public SqlStatement(bool unused)
        {
        }

        public string SQLStatement { get; set; }
    }

    /// <summary>A database error: its number and the position in the statement.</summary>
    public class SalSqlException : Exception
    {
        public SalSqlException(string message, int number, int position = -1, Exception inner = null) : base(message, inner)
        {
            Number = number;
            Position = position;
        }

        public int Number { get; }

        public int Position { get; }
    }

    /// <summary>A connection with its transaction and its open statement (see Flat.Sql).</summary>
    public class SqlHandle
    {
        [ThreadStatic]
        private static (SqlHandle handle, int number, int position) _lastError;

        internal DbConnection Connection;
        internal DbTransaction Transaction;
        internal DbCommand Command;
        internal DbDataReader Reader;
        internal List<object[]> Buffered;
        internal int BufferedNext;
        internal List<string> Intos = new List<string>();
        internal List<string> Binds = new List<string>();
        internal HashSet<int> LongBinary = new HashSet<int>();
        internal bool IsQuery;
        internal bool Ended;
        internal bool AutoCommit;
        internal bool Preserve;
        internal int ModifiedRows;
        internal string ConnectionString;

        public SqlHandle()
        {
        }

        public static bool IsConnectedHandle(SqlHandle handle)
        {
            return handle?.Connection != null && handle.Connection.State == ConnectionState.Open;
        }

        /// <summary>Runs the SELECT on a connection of its own to the session's first database; true in exists when it gives a row.</summary>
        public static bool Exists(SqlStatement statement, ref bool exists, SalContext context)
        {
            var handle = new SqlHandle();
            string connectionString = Web.GlobalSessionState.Get.DefaultConnectionString;
            if (connectionString == null)
                throw Flat.Sql.Fail(handle, new SalSqlException("No database is connected", 1));
            Flat.Sql.ConnectDotNet(ref handle, connectionString, Web.GlobalSessionState.Get.DefaultProvider, 9, true);
            try
            {
                Flat.Sql.PrepareAndExecute(handle, statement, context, true);
                SalDecimal indicator = SalDecimal.Null;
                exists = Flat.Sql.FetchNext(handle, ref indicator, context, true);
                return true;
            }
            finally
            {
                Flat.Sql.Disconnect(handle, true);
            }
        }

        /// <summary>The last database error of this thread: its handle, number and position.</summary>
        public static void ExtractArgs(object argA, object argB, ref SqlHandle hSqlError, ref SalLong errorNumber, ref SalLong errorPosition)
        {
            hSqlError = _lastError.handle;
            errorNumber = new SalLong(_lastError.number);
            errorPosition = new SalLong(_lastError.position);
        }

        internal static void SetLastError(SqlHandle handle, int number, int position)
        {
            _lastError = (handle, number, position);
        }

        /// <summary>Ends the open statement of the handle.</summary>
        internal void CloseStatement()
        {
            Reader?.Dispose();
            Command?.Dispose();
            Reader = null;
            Command = null;
            Buffered = null;
            Ended = false;
        }
    }

    /// <summary>The arguments of a SQL error message event.</summary>
    public class SqlErrorMsgEventArgs : EventArgs
    {
    }

    /// <summary>The arguments of a window message event.</summary>
    public class WindowsMsgEventArgs : EventArgs
    {
        public bool Processed { get; set; }
    }
}
