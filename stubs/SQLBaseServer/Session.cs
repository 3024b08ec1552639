// Part of the stand-in for the SQLBase database server (see Program.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;
using Vallara.SQLBase.Data;
using Vallara.SQLBase.Data.Extensions;
using Vallara.SQLBase.Data.MessageLayer;

namespace SQLBaseServer
{
    /// <summary>An error to answer a request with: its code and the tokens its text is filled with.</summary>
    internal sealed class ServerError : Exception
    {
        public readonly short Code;
        public readonly string[] Tokens;

        public ServerError(SQLBaseError code, params string[] tokens) : base(code.ToString())
        {
            Code = (short)code;
            Tokens = tokens;
        }
    }

    internal static class Codes
    {
        public const SQLBaseError Login = SQLBaseError.SERVER_ERROR_LOGIN;
        public const SQLBaseError NoDatabase = SQLBaseError.SERVER_ERROR_NODATABASE;
        public const SQLBaseError Sql = SQLBaseError.SERVER_ERROR_SQL;
        public const SQLBaseError Cancelled = SQLBaseError.SERVER_ERROR_CANCELLED;
        public const SQLBaseError UnknownRequest = SQLBaseError.SERVER_ERROR_UNKNOWN_REQUEST;
        public const SQLBaseError BadValue = SQLBaseError.SERVER_ERROR_BADVALUE;
        public const SQLBaseError NoStatement = SQLBaseError.SERVER_ERROR_NOSTATEMENT;
        public const SQLBaseError NoParameter = SQLBaseError.SERVER_ERROR_NOPARAMETER;
        public const SQLBaseError NoProcess = SQLBaseError.SERVER_ERROR_NOPROCESS;
        /// <summary>A fetch past the last row.</summary>
        public const short EndOfFetch = 1;
    }

    /// <summary>
    /// One client connection: a server process with its user, its database connection, its
    /// transaction, its parameters and its cursors. Requests are framed as MessageHeader
    /// describes; each gets one reply.
    /// </summary>
    internal sealed class Session : IDisposable
    {
        private readonly Server _server;
        public Server Server => _server;
        private readonly TcpClient _client;
        private readonly Stream _stream;
        private readonly Dictionary<ushort, Cursor> _cursors = new Dictionary<ushort, Cursor>();
        private readonly Dictionary<ushort, byte[]> _parameters = new Dictionary<ushort, byte[]>();
        private bool _inTransaction;
        /// <summary>The statement of the request being answered, as the client sent it.</summary>
        private string _statement;

        public int ProcessNumber;
        public string User = string.Empty;
        public string Database = string.Empty;
        public string ClientName = string.Empty;
        public string Isolation = "RL";
        public bool ServerLevel;
        public bool AutoCommit = true;
        public ushort InputSize = 32000;
        public ushort OutputSize = 32000;
        public SqliteConnection Connection;
        public bool InTransaction => _inTransaction;
        public readonly DateTime Started = DateTime.Now;
        public long Requests;

        public Session(Server server, TcpClient client, int processNumber)
        {
            _server = server;
            _client = client;
            _stream = client.GetStream();
            ProcessNumber = processNumber;
        }

        public IEnumerable<Cursor> Cursors
        {
            get { lock (_cursors) return _cursors.Values.ToList(); }
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte[] length = ReadExactly(4);
                    if (length == null)
                        return;
                    byte[] request = ReadExactly(BitConverter.ToInt32(length, 0) - 4);
                    if (request == null)
                        return;
                    var reader = new BinaryReader(new MemoryStream(request));
                    ushort cursor = reader.ReadUInt16();
                    reader.ReadByte();                               // session
                    var function = (SQLBaseFunctionCodes)reader.ReadByte();
                    byte flag = reader.ReadByte();
                    reader.ReadByte();
                    reader.ReadInt16();                              // checksum
                    Requests++;
                    Reply reply;
                    _statement = null;
                    try
                    {
                        reply = Handle(function, flag, cursor, reader);
                    }
                    catch (ServerError error)
                    {
                        reply = Reply.Failure(error.Code, error.Tokens);
                    }
                    catch (SqliteException error)
                    {
                        reply = Reply.Failure((short)(error.SqliteErrorCode == 9 ? Codes.Cancelled : Codes.Sql), error.Message.Replace("SQLite Error " + error.SqliteErrorCode + ": ", ""));
                        reply.ErrorPosition = ErrorPosition(error.Message);
                    }
                    byte[] bytes = reply.ToBytes();
                    _stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                _server.Remove(this);
                Dispose();
            }
        }

        private byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = _stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                    return null;
                offset += read;
            }
            return buffer;
        }

        private Reply Handle(SQLBaseFunctionCodes function, byte flag, ushort cursorNumber, BinaryReader body)
        {
            var reply = new Reply();
            switch (function)
            {
                case SQLBaseFunctionCodes.CONNECT:
                    Connect(flag, body, reply);
                    break;
                case SQLBaseFunctionCodes.NAME_VALUE_PAIR:
                    byte[] answer = Text(NameValue(ReadTextWithLength(body)));
                    reply.Body.Write((ushort)answer.Length);
                    reply.Body.Write(answer);
                    break;
                case SQLBaseFunctionCodes.DISCONNECT:
                case SQLBaseFunctionCodes.FORCED_DISCONNECT:
                    Disconnect(cursorNumber);
                    reply.Body.Write((short)0);
                    break;
                case SQLBaseFunctionCodes.COMPILE_SQL_STATEMENT:
                    Compile(CursorOf(cursorNumber), Encoding(body).TrimEnd('\0'), reply);
                    break;
                case SQLBaseFunctionCodes.COMPILE_RETRIEVE:
                    Compile(CursorOf(cursorNumber), StoredText(Encoding(body).Trim()), reply);
                    break;
                case SQLBaseFunctionCodes.EXECUTE:
                    int rows = CursorOf(cursorNumber).Execute(body);
                    reply.Body.Write((ushort)9);
                    reply.Body.Write((ushort)0);
                    reply.Body.Write(rows);
                    break;
                case SQLBaseFunctionCodes.FETCH:
                    if (!CursorOf(cursorNumber).Fetch(reply))
                        return Reply.Failure(Codes.EndOfFetch);
                    break;
                case SQLBaseFunctionCodes.LONG_READ:
                    short column = body.ReadInt16();
                    byte[] chunk = CursorOf(cursorNumber).ReadLong(column);
                    reply.Body.Write((ushort)chunk.Length);
                    reply.Body.Write(chunk);
                    break;
                case SQLBaseFunctionCodes.LONG_WRITE:
                    CursorOf(cursorNumber).WriteLong(body);
                    break;
                case SQLBaseFunctionCodes.END_LONG:
                    CursorOf(cursorNumber).EndLong();
                    break;
                case SQLBaseFunctionCodes.COMMIT_WORK:
                    Commit();
                    break;
                case SQLBaseFunctionCodes.ROLLBACK_WORK:
                    Rollback();
                    break;
                case SQLBaseFunctionCodes.ISOLATION_LEVEL:
                    // The level is only recorded and reported back. Locking stays SQLite's
                    // whatever level is set, unlike SQLBase, where the isolation level changes
                    // locking.
                    Isolation = ReadTextWithLength(body);
                    reply.Body.Write(0);
                    break;
                case SQLBaseFunctionCodes.SET_INPUT_MESSAGE_SIZE:
                    // The size is only kept for reporting; replies are never split or sized by it
                    // in this stub, unlike SQLBase, which sizes its message buffers by it.
                    InputSize = body.ReadUInt16();
                    break;
                case SQLBaseFunctionCodes.SET_OUTPUT_MESSAGE_SIZE:
                    OutputSize = body.ReadUInt16();
                    break;
                case SQLBaseFunctionCodes.SET_PARAMETER:
                case SQLBaseFunctionCodes.SET_SERVER_PARAMETER:
                    SetParameter(body.ReadUInt16(), body.ReadBytes(body.ReadUInt16()));
                    break;
                case SQLBaseFunctionCodes.GET_PARAMETER:
                case SQLBaseFunctionCodes.GET_SERVER_PARAMETER:
                    byte[] value = GetParameter(body.ReadUInt16(), cursorNumber);
                    reply.Body.Write((short)value.Length);
                    reply.Body.Write(value);
                    break;
                case SQLBaseFunctionCodes.STORE:
                    Store(ReadTextWithLength(body));
                    break;
                case SQLBaseFunctionCodes.ERASE:
                    string name = Encoding(body).Trim();
                    Erase(name.EndsWith("N") ? name.Substring(0, name.Length - 1) : name);
                    break;
                case SQLBaseFunctionCodes.GET_DATABASES:
                    foreach (string database in _server.Databases())
                        reply.Body.Write(DataConverter.Encoding.Default.GetBytes(database + "\0"));
                    reply.Body.Write((byte)0);
                    break;
                case SQLBaseFunctionCodes.CANCEL_INTIALIZE:
                    if (!_server.Cancel(body.ReadUInt16()))
                        return Reply.Failure((short)Codes.NoStatement);
                    break;
                case SQLBaseFunctionCodes.ABORT_PROCESS:
                    ushort process = body.ReadUInt16();
                    if (!_server.Abort(process))
                        return Reply.Failure((short)Codes.NoProcess, process.ToString(CultureInfo.InvariantCulture));
                    break;
                case SQLBaseFunctionCodes.GET_SERVER_INFORMATION:
                    ServerInformation.Write(_server, body.ReadUInt16(), reply);
                    break;
                case SQLBaseFunctionCodes.GET_AUTO_INCREMENT_INFO:
                    AutoIncrement(ReadTextWithLength(body), ReadTextWithLength(body), reply);
                    break;
                default:
                    throw new ServerError(Codes.UnknownRequest, ((int)function).ToString(CultureInfo.InvariantCulture));
            }
            return reply;
        }

        /// <summary>
        /// Connect: the 312-byte request (mode at offset 288, client name at 290), then
        /// "database/user/password" with the password in the client's encoded form. Flag 0 opens
        /// the process, flag 1 another cursor of it.
        /// </summary>
        private void Connect(byte flag, BinaryReader body, Reply reply)
        {
            byte[] request = body.ReadBytes(312);
            string[] credentials = Encoding(body).Split(new[] { '/' }, 3);
            if (flag == 0)
            {
                string clientName = DataConverter.Encoding.Default.GetString(request, 290, 13);
                ClientName = clientName.Split('\0')[0];
                string database = credentials[0];
                string user = credentials.Length > 1 ? credentials[1] : string.Empty;
                string password = credentials.Length > 2 ? credentials[2] : string.Empty;
                if (database.StartsWith(" "))
                {
                    if (!string.Equals(database.Trim(), _server.Name, StringComparison.OrdinalIgnoreCase))
                        throw new ServerError(Codes.NoDatabase, database.Trim());
                    ServerLevel = true;
                    Database = string.Empty;
                }
                else
                {
                    if (!_server.CheckPassword(user, password))
                        throw new ServerError(Codes.Login);
                    // A pooled connection connects again on the same process: its old work ends.
                    CloseDatabase();
                    User = user.ToUpperInvariant();
                    Database = database.ToUpperInvariant();
                    Connection = _server.OpenDatabase(Database);
                }
            }
            Cursor cursor = _server.NewCursor(this);
            lock (_cursors)
                _cursors[cursor.Number] = cursor;

            var body28 = reply.Body;
            body28.Write(0);                                   // cdmoub
            body28.Write((int)SQLBaseProtocolOrder.SQLPROTOCOL_VERSION_100);
            body28.Write((short)0);                            // cdmflg
            body28.Write(cursor.Number);
            body28.Write(new byte[5]);
            body28.Write((byte)0);
            body28.Write((short)ProcessNumber);
            body28.Write(Server.VersionNumber);
            body28.Write((short)0);
            body28.Write((short)0);
            // Static system attributes, 412 bytes.
            body28.Write(0);                                   // heap
            body28.Write((short)0);                            // cache pages
            body28.Write((short)1);                            // brand
            reply.WriteText(Database, 128);
            reply.WriteText(_server.DataDirectory, 128);
            reply.WriteText(_server.DataDirectory, 128);
            body28.Write(new byte[10]);
            body28.Write((byte)0);
            body28.Write((byte)0);
            body28.Write((short)0);                            // flags: no parallel processing
            body28.Write((short)0);
            body28.Write((short)0);
            body28.Write((byte)Path.DirectorySeparatorChar);
            body28.Write((byte)0);
        }

        private Cursor CursorOf(ushort number)
        {
            lock (_cursors)
            {
                if (_cursors.TryGetValue(number, out Cursor cursor))
                    return cursor;
            }
            throw new ServerError(SQLBaseError.SERVER_ERROR_NOCURSOR);
        }

        /// <summary>
        /// Where SQLite's message names the offending text (no such table or column, a syntax
        /// error near it), its offset in the statement as the client sent it; else 0.
        /// </summary>
        private short ErrorPosition(string message)
        {
            var match = System.Text.RegularExpressions.Regex.Match(message, "(?:no such (?:table|column): |near \")([^\"']+)");
            if (!match.Success || _statement == null)
                return 0;
            string text = match.Groups[1].Value;
            int at = _statement.IndexOf(text, StringComparison.OrdinalIgnoreCase);
            if (at < 0)
                at = _statement.IndexOf(text.Substring(text.LastIndexOf('.') + 1), StringComparison.OrdinalIgnoreCase);
            return (short)Math.Max(at, 0);
        }

        private void Compile(Cursor cursor, string sql, Reply reply)
        {
            _statement = sql;
            if (ServerLevel)
                cursor.CompileServerStatement(sql);
            else
                cursor.Compile(sql);
            var body = reply.Body;
            body.Write(cursor.CommandType);
            body.Write((short)cursor.Statement.Variables.Count);
            body.Write((short)cursor.Columns.Count);
            byte[] name = new byte[144];
            System.Text.Encoding.ASCII.GetBytes("C" + cursor.Number).CopyTo(name, 0);
            body.Write(name);
            body.Write((byte)0);                               // cdacul
            body.Write((byte)(cursor.Columns.Count > 0 ? 8 : 0));
            body.Write((short)cursor.Columns.Count);           // select-info records
            body.Write(new byte[2 + 2 + 2 + 1 + 16 + 8]);
            foreach (Column column in cursor.Columns)
            {
                ColumnType type = column.Type;
                byte[] header = DataConverter.Encoding.Default.GetBytes(column.Header ?? string.Empty);
                if (header.Length > 255)
                    Array.Resize(ref header, 255);
                column.HeaderBytes = header;
                body.Write((short)0);                          // cho
                body.Write((short)0);                          // lbo
                body.Write((short)Math.Min(Math.Max(type.Length, 1) * (type.IsUnicode ? 2 : 1), short.MaxValue));
                body.Write((short)type.Length);
                body.Write((byte)type.Precision);
                body.Write((byte)type.Scale);
                body.Write((short)header.Length);
                body.Write((short)0);                          // label length
                body.Write((byte)type.Database);
                body.Write((byte)type.External);
                body.Write((byte)(column.NotNull ? 0 : 1));    // nullable
                body.Write(new byte[3]);
            }
            foreach (Column column in cursor.Columns)
                body.Write(column.HeaderBytes);
            foreach (Column column in cursor.Columns)
            {
                WriteName("SYSADM");
                WriteName(column.Table);
                WriteName(column.Name);
            }

            void WriteName(string text)
            {
                byte[] bytes = DataConverter.Encoding.Default.GetBytes(text ?? string.Empty);
                body.Write((byte)(bytes.Length + 1));
                body.Write(bytes);
            }
        }

        private void Disconnect(ushort cursorNumber)
        {
            Cursor cursor;
            lock (_cursors)
            {
                if (!_cursors.TryGetValue(cursorNumber, out cursor))
                    return;
                _cursors.Remove(cursorNumber);
            }
            _server.ForgetCursor(cursor);
            cursor.Dispose();
        }

        /// <summary>Begins the transaction that a statement runs in, unless autocommit is on.</summary>
        public void BeginWork()
        {
            if (!AutoCommit && !_inTransaction)
            {
                Run("BEGIN");
                _inTransaction = true;
            }
        }

        /// <summary>Called after a statement: nothing to do, the transaction runs until commit or rollback.</summary>
        public void EndWork()
        {
        }

        public void Commit()
        {
            if (_inTransaction)
            {
                _inTransaction = false;
                Run("COMMIT");
            }
        }

        public void Rollback()
        {
            if (_inTransaction)
            {
                _inTransaction = false;
                foreach (Cursor cursor in Cursors)
                    cursor.CloseResult();
                Run("ROLLBACK");
            }
        }

        private void Run(string sql)
        {
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private void SetParameter(ushort parameter, byte[] value)
        {
            if (parameter == (ushort)Parameter.SQLPCMT)
            {
                bool autoCommit = value.Length > 0 && value[0] != 0;
                if (autoCommit && !AutoCommit)
                    Commit();
                AutoCommit = autoCommit;
            }
            else if (parameter == (ushort)Parameter.SQLPNFY)
            {
                ClientName = DataConverter.Encoding.Default.GetString(value);
            }
            _parameters[parameter] = value;
        }

        /// <summary>A parameter's value: as set, else what the server knows of itself, else an error.</summary>
        private byte[] GetParameter(ushort parameter, ushort cursorNumber)
        {
            if (_parameters.TryGetValue((ushort)(parameter & 0x7FFF), out byte[] value))
                return value;
            switch ((Parameter)(parameter & 0x7FFF))
            {
                case Parameter.SQLPSHA: return Text(_server.Name);
                case Parameter.SQLPVER: return Text(Server.Version);
                case Parameter.SQLPATH: return Text("SYSADM");
                case Parameter.SQLPSEP: return Text(Path.DirectorySeparatorChar.ToString());
                case Parameter.SQLPLAN: return new byte[] { 1 };
                case Parameter.SQLPRYF: return new byte[] { 1 };
                case Parameter.SQLPCMT: return new byte[] { (byte)(AutoCommit ? 1 : 0) };
                case Parameter.SQLPLKLV: return BitConverter.GetBytes(Isolation == "RR" ? 2 : 1);
                case Parameter.SQLPISO: return Text(Isolation);
                case Parameter.SQLPUSR: return Text(User);
                case Parameter.SQLPEXP: return Text(Plan(CursorOf(cursorNumber)));
            }
            throw new ServerError(Codes.NoParameter, parameter.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The execution plan of the statement compiled on the cursor, one step a line.</summary>
        private string Plan(Cursor cursor)
        {
            if (cursor.Statement == null || Connection == null)
                throw new ServerError(Codes.NoStatement);
            var lines = new List<string>();
            using (var command = Connection.CreateCommand())
            {
                // The plan is SQLite's EXPLAIN QUERY PLAN text, one row's detail per line, not
                // SQLBase's own plan output.
                command.CommandText = "EXPLAIN QUERY PLAN " + cursor.Statement.Text;
                Cursor.AddNullParameters(command, cursor.Statement.Variables.Count);
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        lines.Add(reader.GetString(3));
            }
            return string.Join("\n", lines);
        }

        /// <summary>The text of a stored command, for RETRIEVE and EXECUTE.</summary>
        private string StoredText(string name)
        {
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = "SELECT TEXT, TYPE FROM SYSCOMMANDS WHERE NAME = $name AND CREATOR = $creator";
                command.Parameters.AddWithValue("$name", name.ToUpperInvariant());
                command.Parameters.AddWithValue("$creator", User);
                using (var reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        throw new ServerError(Codes.Sql, "no stored command " + name);
                    return reader.GetString(0);
                }
            }
        }

        /// <summary>STORE name statement: keeps the statement under the name, replacing one of that name.</summary>
        private void Store(string text)
        {
            string[] parts = text.Trim().Split(new[] { ' ', '\t', '\r', '\n' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 3 || !parts[0].Equals("STORE", StringComparison.OrdinalIgnoreCase))
                throw new ServerError(Codes.Sql, "STORE needs a name and a statement");
            string statement = parts[2].Trim();
            bool procedure = statement.StartsWith("PROCEDURE", StringComparison.OrdinalIgnoreCase);
            // A procedure is kept as written: SQLBase's procedure language is not run here.
            if (!procedure)
            {
                using (var check = Connection.CreateCommand())
                {
                    var translated = Dialect.Translate(statement);
                    check.CommandText = translated.Text;
                    Cursor.AddNullParameters(check, translated.Variables.Count);
                    check.Prepare();
                }
            }
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = "INSERT OR REPLACE INTO SYSCOMMANDS (CREATOR, NAME, TYPE, TEXT) VALUES ($creator, $name, $type, $text)";
                command.Parameters.AddWithValue("$creator", User);
                command.Parameters.AddWithValue("$name", parts[1].ToUpperInvariant());
                command.Parameters.AddWithValue("$type", procedure ? "P" : "C");
                command.Parameters.AddWithValue("$text", statement);
                BeginWork();
                command.ExecuteNonQuery();
            }
        }

        private void Erase(string name)
        {
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM SYSCOMMANDS WHERE NAME = $name AND CREATOR = $creator";
                command.Parameters.AddWithValue("$name", name.ToUpperInvariant());
                command.Parameters.AddWithValue("$creator", User);
                BeginWork();
                if (command.ExecuteNonQuery() == 0)
                    throw new ServerError(Codes.Sql, "no stored command " + name);
            }
        }

        /// <summary>Seed, step and next value of a table's auto-increment key.</summary>
        private void AutoIncrement(string schema, string table, Reply reply)
        {
            long next;
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = "SELECT IFNULL((SELECT seq FROM sqlite_sequence WHERE name = $table), 0)";
                command.Parameters.AddWithValue("$table", table);
                try
                {
                    next = Convert.ToInt64(command.ExecuteScalar()) + 1;
                }
                catch (SqliteException)
                {
                    next = 1;
                }
            }
            reply.Body.Write(1);
            reply.Body.Write(1);
            reply.Body.Write((int)next);
        }

        /// <summary>The name-value commands: QueryConnect answers the server's name and version, SetInfo takes the client name.</summary>
        private string NameValue(string command)
        {
            var map = new NameValuePairMap(command);
            switch ((map.GetValue("CMD") ?? string.Empty).ToUpperInvariant())
            {
                case "QUERYCONNECT":
                    return $"Servername={_server.Name};Version={Server.Version}";
                case "SETINFO":
                    if (map.GetValue("ClientName") is string clientName)
                        ClientName = clientName;
                    return "Status=1";
                default:
                    throw new ServerError(Codes.UnknownRequest, command);
            }
        }

        private static string ReadTextWithLength(BinaryReader body)
        {
            int characters = body.ReadUInt16();
            long rest = body.BaseStream.Length - body.BaseStream.Position;
            byte[] bytes = body.ReadBytes((int)Math.Min(rest, characters * 4L));
            string text = DataConverter.Encoding.Default.GetString(bytes);
            if (text.Length > characters)
            {
                // Fewer characters than bytes read: give the surplus back to the stream.
                int used = DataConverter.Encoding.Default.GetByteCount(text.Substring(0, characters));
                body.BaseStream.Position -= bytes.Length - used;
                text = text.Substring(0, characters);
            }
            return text;
        }

        private static string Encoding(BinaryReader body)
        {
            return DataConverter.Encoding.Default.GetString(body.ReadBytes((int)(body.BaseStream.Length - body.BaseStream.Position)));
        }

        private static byte[] Text(string text) => DataConverter.Encoding.Default.GetBytes(text ?? string.Empty);

        public void Close()
        {
            try { _client.Close(); } catch (Exception) { }
        }

        public void Dispose()
        {
            foreach (Cursor cursor in Cursors)
            {
                _server.ForgetCursor(cursor);
                cursor.Dispose();
            }
            lock (_cursors)
                _cursors.Clear();
            CloseDatabase();
            Close();
        }

        private void CloseDatabase()
        {
            if (Connection != null)
            {
                try
                {
                    Rollback();
                }
                catch (SqliteException)
                {
                }
                Connection.Dispose();
                Connection = null;
            }
        }
    }
}
