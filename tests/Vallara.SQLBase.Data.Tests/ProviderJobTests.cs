/*
 * Exercises the SQLBase ADO.NET provider end to end against StandInServer: connections and
 * pooling, parameters, typed reads, transactions, the data adapter, schema collections, stored
 * commands, session parameters, server administration, cancellation, errors and tracing. Most
 * tests create their own table under a random name from Table, so they do not meet each other's
 * objects on the shared server. Execute binds its values as parameters named "1", "2" and so on,
 * matching the :1, :2 placeholders of the statements. Several tests read the server's sessions
 * through _server.Server to see what the provider did there.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.Structures;
using Xunit;

namespace Vallara.SQLBase.Data.Tests
{
    /// <summary>Each job of the provider, as a caller uses it, against the stand-in server.</summary>
    [Collection("server")]
    public class ProviderJobTests
    {
        /// <summary>
        /// The fixture of the "server" collection: it opens connections, gives the connection
        /// string and exposes the server with its port and sessions.
        /// </summary>
        private readonly StandInServer _server;

        public ProviderJobTests(StandInServer server)
        {
            _server = server;
        }

        /// <summary>
        /// Binds value i as parameter "i+1", so the n-th value fills :n; answers the count of
        /// affected rows.
        /// </summary>
        private static int Execute(SQLBaseConnection connection, string sql, params object[] values)
        {
            using (var command = new SQLBaseCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.Add(new SQLBaseParameter((i + 1).ToString(), values[i]));
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The prefix plus the first eight hex digits of a new GUID in upper case, so "P2" gives a
        /// ten-character name that differs on each call.
        /// </summary>
        private static string Table(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();

        [Fact]
        public void P1_OpenCloseAndPooling()
        {
            using (var connection = _server.Open())
            {
                Assert.Equal(ConnectionState.Open, connection.State);
                // The database of the fixture's connection is DEMO.
                Assert.Equal("DEMO", connection.Database);
                // Opening it again is refused and leaves the session open.
                Assert.Throws<InvalidOperationException>(() => connection.Open());
                using (var command = new SQLBaseCommand("SELECT COUNT(*) FROM SYSADM.SYSTABLES", connection))
                    Assert.True(Convert.ToInt32(command.ExecuteScalar()) > 0);
            }
            // Once the using block has closed the first connection, a new one opens normally.
            Assert.Equal(ConnectionState.Open, _server.Open().State);

            // A pool of at most two sessions, with a client name that lets Processes find exactly
            // these connections among the server's sessions.
            string pooled = "Pool Size=2;Client Name=POOLTEST";
            // Counts server sessions whose client name starts with POOLTEST, that is, the pooled
            // connections still alive on the server.
            int Processes() => _server.Server.Sessions().Count(s => s.ClientName.StartsWith("POOLTEST"));
            var first = _server.Open(pooled);
            // Close hands the session back to the pool instead of ending it on the server.
            first.Close();
            var second = _server.Open(pooled);
            Assert.Equal(1, Processes());           // the closed connection was reused
            // Opened while second is still in use, so the pool has to open another session.
            var third = _server.Open(pooled);
            second.Close();
            third.Close();
            // Both sessions stay on the server, idle, after Close.
            Assert.Equal(2, Processes());
            SQLBaseConnection.ClearPool(third);     // closes the idle pooled connections on the server
            // Clearing is checked by polling: up to 50 tries 20 ms apart, one second in all, after
            // which the count must be zero.
            for (int i = 0; i < 50 && Processes() > 0; i++)
                Thread.Sleep(20);
            Assert.Equal(0, Processes());
            // Puts one session back in the pool so ClearAllPools has something to close.
            _server.Open(pooled).Close();
            SQLBaseConnection.ClearAllPools();
            for (int i = 0; i < 50 && Processes() > 0; i++)
                Thread.Sleep(20);
            Assert.Equal(0, Processes());
        }

        [Fact]
        public void P2_DdlAndDmlWithNamedAndPositionalParameters()
        {
            string table = Table("P2");
            using (var connection = _server.Open())
            {
                Execute(connection, $"CREATE TABLE {table} (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(20))");
                // Each insert answers one affected row.
                Assert.Equal(1, Execute(connection, $"INSERT INTO {table} VALUES (:1, :2)", 1, "one"));
                Assert.Equal(1, Execute(connection, $"INSERT INTO {table} VALUES (:1, :2)", 2, "two"));
                using (var command = new SQLBaseCommand($"UPDATE {table} SET NAME = :name WHERE ID >= :low", connection))
                {
                    // The named parameters are added in the opposite order to their placeholders,
                    // so binding must go by name: low = 1 matches both rows, which both get
                    // "both".
                    command.Parameters.Add(new SQLBaseParameter("low", 1));
                    command.Parameters.Add(new SQLBaseParameter("name", "both"));
                    Assert.Equal(2, command.ExecuteNonQuery());
                }
                using (var command = new SQLBaseCommand($"SELECT COUNT(*) FROM {table} WHERE NAME = :1", connection))
                {
                    // The name "1" binds :1 by name, as in Execute.
                    command.Parameters.Add(new SQLBaseParameter("1", "both"));
                    Assert.Equal(2m, Convert.ToDecimal(command.ExecuteScalar()));
                }
                // Each ? binds the next unnamed parameter.
                using (var command = new SQLBaseCommand($"SELECT COUNT(*) FROM {table} WHERE ID < ? OR NAME = ?", connection))
                {
                    // Empty names make these positional: the first ? gets 2, the second "both";
                    // row 1 passes ID < 2 and both rows pass the name, so the count is 2.
                    command.Parameters.Add(new SQLBaseParameter("", 2));
                    command.Parameters.Add(new SQLBaseParameter("", "both"));
                    Assert.Equal(2m, Convert.ToDecimal(command.ExecuteScalar()));
                }
            }
        }

        [Fact]
        public void P3_ReadTypedValuesNullsDatesLongTextAndBinary()
        {
            string table = Table("P3");
            var when = new DateTime(2024, 1, 2, 12, 30, 15);
            // 5000 ASCII characters plus one non-ASCII one, checking both long text and character
            // encoding.
            string text = new string('x', 5000) + "ä";
            // 3000 bytes counting 0 to 255 and wrapping round, sent into a LONG VARBINARY column.
            byte[] binary = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
            using (var connection = _server.Open())
            {
                Execute(connection, $"CREATE TABLE {table} (ID INTEGER, AMOUNT DECIMAL(10,2), D DATE, TS TIMESTAMP, NAME VARCHAR(20), NOTE LONG VARCHAR, DATA LONG VARBINARY)");
                using (var insert = new SQLBaseCommand($"INSERT INTO {table} VALUES (:1, :2, :3, :4, :5, :6, :7)", connection))
                {
                    insert.Parameters.Add(new SQLBaseParameter("1", 7));
                    insert.Parameters.Add(new SQLBaseParameter("2", -12.25m));
                    // The same value bound as DATE and as TIMESTAMP: the DATE column drops the
                    // time, the TIMESTAMP keeps 12:30:15.
                    insert.Parameters.Add(new SQLBaseParameter("3", DbType.Date, when));
                    insert.Parameters.Add(new SQLBaseParameter("4", DbType.DateTime, when));
                    // NAME gets NULL; IsDBNull sees it, and @NULLVALUE turns it into 'none' in the
                    // last column.
                    insert.Parameters.Add(new SQLBaseParameter("5", DBNull.Value));
                    insert.Parameters.Add(new SQLBaseParameter("6", DbType.String, (object)text));
                    insert.Parameters.Add(new SQLBaseParameter("7", DbType.Binary, binary));
                    insert.ExecuteNonQuery();
                }
                using (var command = new SQLBaseCommand($"SELECT ID, AMOUNT, D, TS, NAME, NOTE, DATA, @NULLVALUE(NAME, 'none') FROM {table}", connection))
                using (var reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(7, reader.GetInt32(0));
                    Assert.Equal(-12.25m, reader.GetDecimal(1));
                    Assert.Equal(when.Date, reader.GetDateTime(2));
                    Assert.Equal(when, reader.GetDateTime(3));
                    Assert.True(reader.IsDBNull(4));
                    Assert.Equal(text, reader.GetString(5));
                    Assert.Equal(binary, (byte[])reader.GetValue(6));
                    Assert.Equal("none", reader.GetString(7));
                    // Only one row was inserted, so a second Read answers false.
                    Assert.False(reader.Read());
                }
                // Assert.Equal compares boxed values here, so ExecuteScalar must answer a decimal
                // for -12.25m to match.
                using (var command = new SQLBaseCommand($"SELECT AMOUNT FROM {table} WHERE ID = 7", connection))
                    Assert.Equal(-12.25m, command.ExecuteScalar());
                // A number stored as text reads the same under a culture whose decimal separator is a comma.
                var culture = CultureInfo.CurrentCulture;
                // Under de-DE the comma is the decimal separator, so a parse that followed the
                // current culture would not read "12.5" as 12.5.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    using (var command = new SQLBaseCommand($"SELECT '12.5' FROM {table}", connection))
                    using (var reader = command.ExecuteReader())
                    {
                        Assert.True(reader.Read());
                        Assert.Equal(12.5m, reader.GetDecimal(0));
                    }
                }
                finally
                {
                    // Restores the thread's culture even when an assertion fails, so later tests
                    // keep theirs.
                    CultureInfo.CurrentCulture = culture;
                }
                // A foreach over the reader walks its rows.
                using (var command = new SQLBaseCommand($"SELECT ID FROM {table}", connection))
                using (var reader = command.ExecuteReader())
                    Assert.Equal(7, Convert.ToInt32(Assert.Single(reader.Cast<object[]>())[0]));
            }
        }

        [Fact]
        public void P4_TransactionsCommitRollbackAndIsolation()
        {
            string table = Table("P4");
            using (var connection = _server.Open())
            using (var other = _server.Open())
            {
                Execute(connection, $"CREATE TABLE {table} (ID INTEGER)");
                // The row inserted under this transaction is rolled back and must not be seen.
                using (var transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    Execute(connection, $"INSERT INTO {table} VALUES (1)");
                    transaction.Rollback();
                }
                // Default isolation; the committed row 2 is the only one left.
                using (var transaction = connection.BeginTransaction())
                {
                    Execute(connection, $"INSERT INTO {table} VALUES (2)");
                    transaction.Commit();
                }
                // Reading through the second connection shows the commit is visible to another
                // session and the rollback left nothing.
                using (var command = new SQLBaseCommand($"SELECT ID FROM {table}", other))
                using (var reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(2, reader.GetInt32(0));
                    Assert.False(reader.Read());
                }
            }
        }

        [Fact]
        public void P5_DataAdapterFillsAndWritesBack()
        {
            string table = Table("P5");
            using (var connection = _server.Open())
            {
                Execute(connection, $"CREATE TABLE {table} (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(20))");
                Execute(connection, $"INSERT INTO {table} VALUES (1, 'a')");
                // The adapter's select fills the DataTable; UpdateCommand writes changed rows
                // back.
                var adapter = new SQLBaseDataAdapter($"SELECT ID, NAME FROM {table}", connection);
                adapter.UpdateCommand = new SQLBaseCommand($"UPDATE {table} SET NAME = :NAME WHERE ID = :ID", connection);
                // The third argument is the source column, so each row's NAME and ID fill :NAME
                // and :ID.
                adapter.UpdateCommand.Parameters.Add(new SQLBaseParameter("NAME", DbType.String, "NAME"));
                adapter.UpdateCommand.Parameters.Add(new SQLBaseParameter("ID", DbType.Int32, "ID"));
                // Counters for the adapter's events; one changed row fires each of them once.
                int updating = 0, updated = 0;
                adapter.RowUpdating += (sender, e) => updating++;
                adapter.RowUpdated += (sender, e) => updated++;
                var data = new DataTable();
                // Fill answers the number of rows loaded.
                Assert.Equal(1, adapter.Fill(data));
                data.Rows[0]["NAME"] = "b";
                // Update answers the rows written; only the changed row is sent.
                Assert.Equal(1, adapter.Update(data));
                Assert.Equal((1, 1), (updating, updated));
                using (var command = new SQLBaseCommand($"SELECT NAME FROM {table}", connection))
                    Assert.Equal("b", command.ExecuteScalar());
            }
        }

        [Fact]
        public void P6_SchemaCollections()
        {
            string table = Table("P6");
            using (var connection = _server.Open())
            {
                // PARENT references the table itself, so it has exactly one foreign key.
                Execute(connection, $"CREATE TABLE {table} (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(20), PARENT INTEGER REFERENCES {table}(ID))");
                Assert.Contains(connection.GetSchema("DataTypes").Rows.Cast<DataRow>(), r => (string)r["TypeName"] == "VARCHAR");
                Assert.Contains(connection.GetSchema("Tables").Rows.Cast<DataRow>(), r => (string)r["TABLE_NAME"] == table);
                // The first two restrictions are left null and the third names the table; columns
                // come back in table order.
                var columns = connection.GetSchema("Columns", new[] { null, null, table }).Rows.Cast<DataRow>().Select(r => (string)r["COLUMN_NAME"]).ToList();
                Assert.Equal(new[] { "ID", "NAME", "PARENT" }, columns);
                // One primary key row, for ID.
                Assert.Single(connection.GetSchema("PrimaryKeys", new[] { null, null, table }).Rows);
                Assert.Single(connection.GetSchema("Foreign_Keys", new[] { null, null, table }).Rows);
                Assert.Contains(connection.GetSchema("Users").Rows.Cast<DataRow>(), r => (string)r["USER_NAME"] == "SYSADM");
                Execute(connection, $"CREATE VIEW V{table} AS SELECT ID, NAME FROM {table}");
                var views = connection.GetSchema("Views").Rows.Cast<DataRow>().Select(r => (string)r["TABLE_NAME"]).ToList();
                Assert.Contains("V" + table, views);
                // The Views collection holds the view, not its base table.
                Assert.DoesNotContain(table, views);
                // Both objects are empty, so the expected 3 and 2 match the column counts of the
                // table and of the view.
                foreach (var (name, kind, count) in new[] { (table, "TABLE", 3L), ("V" + table, "VIEW", 2L) })
                {
                    DataRow info = connection.GetSchema("TablesInfo", new[] { null, null, name }).Rows.Cast<DataRow>().Single();
                    Assert.Equal((kind, count), ((string)info["TABLE_TYPE"], (long)info["CARDINALITY"]));
                }
                Assert.Contains(connection.GetSchema("TablePrivileges", new[] { null, null, table }).Rows.Cast<DataRow>(), r => (string)r["GRANTEE"] == "SYSADM");
                // No column grants exist for ID, so this collection is empty.
                Assert.Empty(connection.GetSchema("ColumnPrivileges", new[] { null, null, table, "ID" }).Rows);
                // Stores a procedure under "P" plus the table name; its definition text is read
                // back starting with "PROCEDURE:".
                Execute(connection, $"STORE P{table} PROCEDURE: Actions Return 1");
                Assert.StartsWith("PROCEDURE:", (string)connection.GetSchema("Procedures", new[] { null, null, "P" + table }).Rows.Cast<DataRow>().Single()["PROCEDURE_DEFINITION"]);
                // ID is NOT NULL and reports AllowDBNull false; NAME reports true.
                using (var command = new SQLBaseCommand($"SELECT ID, NAME FROM {table}", connection))
                using (var reader = command.ExecuteReader())
                    Assert.Equal(new[] { false, true }, reader.GetSchemaTable().Rows.Cast<DataRow>().Select(r => (bool)r["AllowDBNull"]));
            }
        }

        [Fact]
        public void P7_StoredCommandsStoreExecuteAndErase()
        {
            string table = Table("P7");
            using (var connection = _server.Open())
            {
                Execute(connection, $"CREATE TABLE {table} (ID INTEGER, NAME VARCHAR(20))");
                Execute(connection, $"INSERT INTO {table} VALUES (1, 'one')");
                Execute(connection, $"INSERT INTO {table} VALUES (2, 'two')");
                // STORE keeps the select under "Q" plus the table name; :1 is bound at each
                // execution.
                Execute(connection, $"STORE Q{table} SELECT NAME FROM {table} WHERE ID = :1");
                // With CommandType.StoredProcedure the command text is the stored name; parameter
                // 1 = 2 selects "two".
                using (var command = new SQLBaseCommand($"Q{table}", connection) { CommandType = CommandType.StoredProcedure })
                {
                    command.Parameters.Add(new SQLBaseParameter("1", 2));
                    Assert.Equal("two", command.ExecuteScalar());
                }
                // After ERASE the stored command is gone, so EXECUTE by its name fails with
                // SQLBaseException.
                Execute(connection, $"ERASE Q{table}");
                using (var command = new SQLBaseCommand($"EXECUTE Q{table}", connection))
                    Assert.Throws<SQLBaseException>(() => command.ExecuteScalar());
            }
        }

        [Fact]
        public void P8_SessionParametersGetAndSet()
        {
            using (var connection = _server.Open())
            {
                // Session parameters are addressed by Parameter values cast to ushort; the type of
                // the out argument picks the overload.
                connection.GetSQLBaseParameter((ushort)Parameter.SQLPVER, out string version);
                Assert.Equal("12.1.0", version);
                // A value set on the session reads back unchanged.
                connection.SetSQLBaseParameter((ushort)Parameter.SQLPLKWT, 17);
                connection.GetSQLBaseParameter((ushort)Parameter.SQLPLKWT, out int wait);
                Assert.Equal(17, wait);
            }
        }

        [Fact]
        public void P9_ServerAdministration()
        {
            // A server connection rather than a database one: it names the server and is used for
            // administration.
            using (var server = new SQLBaseServerConnection($"Data Source=127.0.0.1;Port={_server.Server.Port};ServerName=SERVER1;Password=x"))
            {
                server.Open();
                Assert.Contains("DEMO", server.GetDatabaseList());
                server.ExecuteStatement("CREATE DATABASE P9DB");
                Assert.Contains("P9DB", server.GetDatabaseList());
                server.ExecuteStatement("DROP DATABASE P9DB");
                Assert.DoesNotContain("P9DB", server.GetDatabaseList());

                using (var victim = _server.Open("Client Name=VICTIM"))
                {
                    // The flags are combined with |, so one call answers processes, databases,
                    // cursors and configuration mixed; OfType picks out each kind.
                    var processes = server.GetServerInformation(ServerInformation.Processes | ServerInformation.Databases | ServerInformation.Cursors | ServerInformation.Configuration);
                    // The open VICTIM connection keeps DEMO in use at least once.
                    Assert.Contains(processes.OfType<DatabaseInformation>(), d => d.Filename == "DEMO" && d.UseCount >= 1);
                    Assert.Contains(processes.OfType<CursorInformation>(), c => c.Database == "DEMO");
                    // The victim's server process is found by its client name and aborted by its
                    // number.
                    var process = _server.Server.Sessions().Single(s => s.ClientName == "VICTIM");
                    server.AbortProcess((ushort)process.ProcessNumber);
                    // After the abort the victim's connection can no longer run statements.
                    Assert.ThrowsAny<Exception>(() => Execute(victim, "CREATE TABLE P9X (A INTEGER)"));
                }
            }
        }

        [Fact]
        public void P10_CancelStopsARunningCommand()
        {
            using (var connection = _server.Open())
            using (var command = new SQLBaseCommand("WITH RECURSIVE N(I) AS (SELECT 1 UNION ALL SELECT I + 1 FROM N) SELECT COUNT(*) FROM N", connection))
            {
                command.Prepare();
                // The command runs on another thread so this one can cancel it.
                var running = Task.Run(() => command.ExecuteScalar());
                // 300 ms gives the query time to start before Cancel.
                Thread.Sleep(300);
                command.Cancel();
                // GetAwaiter().GetResult() rethrows the task's own exception rather than wrapping
                // it in an AggregateException.
                var error = Assert.Throws<SQLBaseException>(() => running.GetAwaiter().GetResult());
                Assert.Equal(SQLBaseError.SERVER_ERROR_CANCELLED, error.SQLBaseErrorCode);
            }
        }

        [Fact]
        public void P11_ServerErrorsArriveWithCodeMessageAndPosition()
        {
            using (var connection = _server.Open())
            {
                var error = Assert.Throws<SQLBaseException>(() => Execute(connection, "SELECT * FROM NO_SUCH_TABLE"));
                Assert.Equal(SQLBaseError.SERVER_ERROR_SQL, error.SQLBaseErrorCode);
                Assert.Contains("NO_SUCH_TABLE", error.Message);
                // ErrorPosition is the 0-based offset of the faulting word: "SELECT * FROM " is 14
                // characters, so NO_SUCH_TABLE starts at 14; in the next statement "SELECT " is 7.
                Assert.Equal(14, error.ErrorPosition);
                Assert.Equal(7, Assert.Throws<SQLBaseException>(() => Execute(connection, "SELECT NOPE FROM SYSADM.SYSTABLES")).ErrorPosition);

                // An error on a later fetch is thrown, not taken for the end of the rows (a long column is fetched a row at a time).
                string table = Table("P11");
                Execute(connection, $"CREATE TABLE {table} (ID INTEGER, NOTE LONG VARCHAR)");
                Execute(connection, $"INSERT INTO {table} VALUES (1, 'a')");
                // The smallest 64-bit integer, whose ABS has no positive 64-bit value, so the
                // second row fails.
                Execute(connection, $"INSERT INTO {table} VALUES (-9223372036854775807 - 1, 'b')");
                using (var command = new SQLBaseCommand($"SELECT ABS(ID), NOTE FROM {table}", connection))
                using (var reader = command.ExecuteReader())
                {
                    // The first row, ABS(1), reads normally.
                    Assert.True(reader.Read());
                    Assert.Equal(SQLBaseError.SERVER_ERROR_SQL, Assert.Throws<SQLBaseException>(() => reader.Read()).SQLBaseErrorCode);
                }
            }
            // The fixture's connection string with the password replaced makes the log-in fail
            // with the login error code.
            var login = Assert.Throws<SQLBaseException>(() => new SQLBaseConnection(_server.ConnectionString().Replace("Password=SYSADM", "Password=wrong")).Open());
            Assert.Equal(SQLBaseError.SERVER_ERROR_LOGIN, login.SQLBaseErrorCode);
        }

        [Fact]
        public void P12_CallsAreLoggedWhenSwitchedOn()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".log");
            // Trace settings come from SQLBASE_TRACE: connection calls written at verbose level to
            // a new temp file.
            Environment.SetEnvironmentVariable("SQLBASE_TRACE", $"conn.file={file};conn.level=verbose");
            try
            {
                // Resets the log so it takes up the variable just set.
                Log.ResetInstance();
                using (var connection = _server.Open())
                    connection.Close();
                // Closes the log files so their content is on disk before it is read.
                Log.CloseFiles();
                Assert.Contains("Open", File.ReadAllText(file));
            }
            finally
            {
                // Clears the variable and resets the log again, so later tests run without
                // tracing.
                Environment.SetEnvironmentVariable("SQLBASE_TRACE", null);
                Log.ResetInstance();
            }
        }
    }
}
