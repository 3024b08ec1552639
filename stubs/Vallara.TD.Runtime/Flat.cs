// Stand-in for the 4GL runtime library: SAL's SQL and general functions.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Security;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.Parser;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;

namespace Vallara.TD.Runtime.Flat
{
    /// <summary>
    /// SAL's SQL functions on a SqlHandle. Connections come from the ADO.NET provider registered
    /// under the invariant name given; statements go to it as written (it takes the INTO list out
    /// itself). Bind values are read from the context at execute; fetched columns are stored into
    /// the INTO targets through the context given to each fetch. Without autocommit, work runs in
    /// a transaction until Commit; Disconnect commits first.
    /// </summary>
    public static class Sql
    {
        /// <summary>The long binary marks for the next statement this thread executes.</summary>
        [ThreadStatic]
        private static HashSet<int> _longBinary;

        public static SalDecimal ConnectDotNet(ref SqlHandle handle, string connectionString, string providerInvariantName, long dbType, bool throwOnError)
        {
            handle = handle ?? new SqlHandle();
            try
            {
                DbProviderFactory factory = Factory(providerInvariantName);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = connectionString;
                connection.Open();
                handle.Connection = connection;
                handle.ConnectionString = connectionString;
                GlobalSessionState session = GlobalSessionState.Get;
                if (session.DefaultConnectionString == null)
                {
                    session.DefaultConnectionString = connectionString;
                    session.DefaultProvider = providerInvariantName;
                }
                return 1;
            }
            catch (Exception ex) when (!(ex is SalSqlException))
            {
                if (throwOnError)
                    throw Fail(handle, ex);
                return 0;
            }
        }

        /// <summary>
        /// The provider of an invariant name: the one the setting DbProviderFactory:name of the
        /// application names (a type with a static Instance field), else the one DbProviderFactories
        /// knows. Mono keeps its built-in System.Data.SqlClient over an application's own
        /// registration in system.data, so the setting is what maps that name.
        /// </summary>
        private static DbProviderFactory Factory(string providerInvariantName)
        {
            string typeName = global::System.Configuration.ConfigurationManager.AppSettings["DbProviderFactory:" + providerInvariantName];
            if (string.IsNullOrEmpty(typeName))
                return DbProviderFactories.GetFactory(providerInvariantName);
            Type type = Type.GetType(typeName, true);
            return (DbProviderFactory)type.GetField("Instance", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Static).GetValue(null);
        }

        /// <summary>1 autocommit, 3 cursors preserved over a commit.</summary>
        public static bool SetParameter(SqlHandle handle, long parameter, long value, string text, bool throwOnError)
        {
            if (parameter == 1)
            {
                if (value != 0)
                    Commit(handle, throwOnError);
                handle.AutoCommit = value != 0;
            }
            else if (parameter == 3)
            {
                handle.Preserve = value != 0;
            }
            return true;
        }

        public static bool Commit(SqlHandle handle, bool throwOnError)
        {
            return Run(handle, throwOnError, () =>
            {
                if (!handle.Preserve)
                    handle.CloseStatement();
                handle.Transaction?.Commit();
                handle.Transaction = null;
            });
        }

        public static bool Disconnect(SqlHandle handle, bool throwOnError)
        {
            if (handle?.Connection == null)
                return true;
            try
            {
                return Commit(handle, throwOnError);
            }
            finally
            {
                handle.CloseStatement();
                handle.Connection.Dispose();
                handle.Connection = null;
            }
        }

        public static bool PrepareAndExecute(SqlHandle handle, SqlStatement statement, SalContext context, bool throwOnError)
        {
            return Prepare(handle, statement, throwOnError) && Execute(handle, context, throwOnError);
        }

        /// <summary>Takes the statement on the handle: its INTO targets and binds, read by the provider's parser.</summary>
        public static bool Prepare(SqlHandle handle, SqlStatement statement, bool throwOnError)
        {
            return Run(handle, throwOnError, () =>
            {
                handle.CloseStatement();
                string sql = statement.SQLStatement;
                List<string> intos = null, binds = null, names = null;
                string parsed = null;
                SQLType type = SQLType.Unset;
                new SqlParser().Parse(ref sql, ref intos, ref binds, ref names, ref parsed, ref type, null);
                handle.Intos = intos;
                handle.Binds = binds.Where(b => b.Length > 0).Distinct().ToList();
                handle.IsQuery = type == SQLType.Query;
                handle.Command = handle.Connection.CreateCommand();
                handle.Command.CommandText = statement.SQLStatement;
                handle.Command.Prepare();
            });
        }

        /// <summary>
        /// Runs a stored command: its binds are taken in order from the variables of the bind
        /// list, its columns go to the variables of the INTO list.
        /// </summary>
        public static bool SqlRetrieve(SqlHandle handle, string name, string bindList, string intoList)
        {
            return Run(handle, true, () =>
            {
                handle.CloseStatement();
                handle.Binds = Names(bindList);
                handle.Intos = Names(intoList);
                handle.IsQuery = true;
                handle.Command = handle.Connection.CreateCommand();
                handle.Command.CommandText = name;
                handle.Command.CommandType = CommandType.StoredProcedure;
            });
        }

        private static List<string> Names(string list)
        {
            return (list ?? string.Empty).Split(',').Select(n => n.Trim().TrimStart(':')).Where(n => n.Length > 0).ToList();
        }

        /// <summary>Binds the variables of the context and runs the statement on the handle.</summary>
        public static bool Execute(SqlHandle handle, SalContext context, bool throwOnError)
        {
            return Run(handle, throwOnError, () =>
            {
                DbCommand command = handle.Command ?? throw new SalSqlException("No statement is prepared", 1);
                handle.Reader?.Dispose();
                handle.Reader = null;
                handle.Buffered = null;
                handle.Ended = false;
                handle.LongBinary = _longBinary ?? new HashSet<int>();
                _longBinary = null;
                command.Parameters.Clear();
                bool stored = command.CommandType == CommandType.StoredProcedure;
                for (int i = 0; i < handle.Binds.Count; i++)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = stored ? (i + 1).ToString(CultureInfo.InvariantCulture) : handle.Binds[i];
                    parameter.Value = SalSystem.Values.ToBind(context.Get(handle.Binds[i]));
                    if (parameter.Value is byte[])
                        parameter.DbType = DbType.Binary;
                    command.Parameters.Add(parameter);
                }
                if (!handle.AutoCommit && handle.Transaction == null)
                    handle.Transaction = handle.Connection.BeginTransaction();
                command.Transaction = handle.Transaction;
                if (handle.IsQuery)
                {
                    handle.Reader = command.ExecuteReader();
                    handle.ModifiedRows = 0;
                }
                else
                {
                    handle.ModifiedRows = command.ExecuteNonQuery();
                }
            });
        }

        /// <summary>Marks the fetch target of that number (1 first) as long binary.</summary>
        public static bool SetLongBindDatatype(int bindNumber, int type)
        {
            _longBinary = _longBinary ?? new HashSet<int>();
            if (type == 23)
                _longBinary.Add(bindNumber);
            else
                _longBinary.Remove(bindNumber);
            return true;
        }

        /// <summary>
        /// The next row into the INTO targets, resolved through the context given now. False at
        /// the end and on every call after it; the indicator is 0 for a row, 1 at the end.
        /// </summary>
        public static bool FetchNext(SqlHandle handle, ref SalDecimal indicator, SalContext context, bool throwOnError)
        {
            object[] row = null;
            bool ok = Run(handle, throwOnError, () => row = NextRow(handle));
            if (!ok || row == null)
            {
                indicator = 1;
                return false;
            }
            for (int i = 0; i < handle.Intos.Count && i < row.Length; i++)
            {
                object value = row[i];
                if (handle.LongBinary.Contains(i + 1) && value is string text)
                    value = Vallara.SQLBase.Data.MessageLayer.DataConverter.Encoding.Default.GetBytes(text);
                context.Set(handle.Intos[i], value);
            }
            indicator = 0;
            return true;
        }

        private static object[] NextRow(SqlHandle handle)
        {
            if (handle.Ended)
                return null;
            if (handle.Buffered != null)
            {
                if (handle.BufferedNext < handle.Buffered.Count)
                    return handle.Buffered[handle.BufferedNext++];
                handle.Ended = true;
                return null;
            }
            if (handle.Reader == null || !handle.Reader.Read())
            {
                handle.Ended = true;
                return null;
            }
            var row = new object[handle.Reader.FieldCount];
            handle.Reader.GetValues(row);
            return row;
        }

        /// <summary>The number of rows of the open result, before any fetch.</summary>
        public static bool GetResultSetCount(SqlHandle handle, ref SalDecimal count, bool throwOnError)
        {
            List<object[]> rows = null;
            bool ok = Run(handle, throwOnError, () =>
            {
                if (handle.Buffered == null)
                {
                    handle.Buffered = new List<object[]>();
                    handle.BufferedNext = 0;
                    while (handle.Reader != null && handle.Reader.Read())
                    {
                        var row = new object[handle.Reader.FieldCount];
                        handle.Reader.GetValues(row);
                        handle.Buffered.Add(row);
                    }
                }
                rows = handle.Buffered;
            });
            count = rows?.Count ?? 0;
            return ok;
        }

        public static bool GetModifiedRows(SqlHandle handle, ref SalDecimal count, bool throwOnError)
        {
            count = handle.ModifiedRows;
            return true;
        }

        private static bool Run(SqlHandle handle, bool throwOnError, Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception ex) when (ex is DbException || ex is InvalidOperationException || ex is SalSqlException)
            {
                SalSqlException error = Fail(handle, ex);
                if (throwOnError)
                    throw error;
                return false;
            }
        }

        /// <summary>Records a failure as the thread's last SQL error and gives the exception to throw.</summary>
        internal static SalSqlException Fail(SqlHandle handle, Exception ex)
        {
            int number = ex is SalSqlException sal ? sal.Number : ex is DbException db && db.ErrorCode > 0 ? db.ErrorCode : 1;
            int position = ex is SalSqlException known ? known.Position : (ex as Vallara.SQLBase.Data.SQLBaseException)?.ErrorPosition ?? -1;
            SqlHandle.SetLastError(handle, number, position);
            return ex as SalSqlException ?? new SalSqlException(ex.Message, number, position, ex);
        }
    }

    /// <summary>SAL's general functions.</summary>
    public static class Sal
    {
        public static bool ArrayGetUpperBound<T>(SalArray<T> array, long dimension, ref SalDecimal upperBound)
        {
            upperBound = array.UpperBound;
            return true;
        }

        public static bool ArraySetUpperBound<T>(SalArray<T> array, long dimension, long upperBound)
        {
            array.UpperBound = (int)upperBound;
            return true;
        }

        public static long StrLength(string s) => s?.Length ?? 0;

        public static string StrUpperX(string s) => (s ?? string.Empty).ToUpper(CultureInfo.CurrentCulture);

        /// <summary>The date as text (dd.MM.yyyy HH:mm:ss); "" for Null.</summary>
        public static bool DateToStr(SalDate date, ref string text)
        {
            text = date.IsNull ? string.Empty : date.Value.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            return !date.IsNull;
        }

        /// <summary>Ends the web log-in: the session object goes and the ASP.NET session is abandoned.</summary>
        public static bool SalWebLogout()
        {
            GlobalSessionState.Drop();
            if (HttpContext.Current != null)
            {
                FormsAuthentication.SignOut();
                HttpContext.Current.Session?.Abandon();
            }
            return true;
        }

        /// <summary>Runs a program (its name first, then its arguments) and waits; ret is its exit code.</summary>
        public static bool LoadAppAndWait(string commandLine, long windowState, ref SalDecimal ret)
        {
            commandLine = (commandLine ?? string.Empty).Trim();
            string program, arguments;
            if (commandLine.StartsWith("\""))
            {
                int end = commandLine.IndexOf('"', 1);
                program = commandLine.Substring(1, end - 1);
                arguments = commandLine.Substring(end + 1).Trim();
            }
            else
            {
                int space = commandLine.IndexOf(' ');
                program = space < 0 ? commandLine : commandLine.Substring(0, space);
                arguments = space < 0 ? string.Empty : commandLine.Substring(space + 1);
            }
            program = SalFile.LocalPath(program);
            if (global::System.IO.Path.DirectorySeparatorChar != '\\' && program.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                // Off Windows a .NET program runs under Mono; the program is found in the working directory.
                arguments = "\"" + global::System.IO.Path.GetFullPath(program) + "\" " + arguments;
                program = "mono";
            }
            try
            {
                using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
                {
                    process.WaitForExit();
                    ret = process.ExitCode;
                    return true;
                }
            }
            catch (Exception ex) when (ex is global::System.ComponentModel.Win32Exception || ex is InvalidOperationException)
            {
                ret = -1;
                return false;
            }
        }

        public static long GetBufferLength(byte[] buffer) => buffer?.Length ?? 0;

        /// <summary>SAL's hook for an exception caught by the program: it carries no SAL state here, so nothing is added to it.</summary>
        public static void ProcessException(Exception exception)
        {
        }
    }
}
