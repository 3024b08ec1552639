// Part of the stand-in for the SQLBase database server (see Program.cs).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Data.Sqlite;
using Vallara.SQLBase.Data;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data.Structures;

namespace SQLBaseServer
{
    /// <summary>One select item as the compile reply describes it.</summary>
    internal sealed class Column
    {
        public string Header;
        public string Table = string.Empty;
        public string Name = string.Empty;
        public bool NotNull;
        public ColumnType Type;
        public byte[] HeaderBytes;
    }

    /// <summary>
    /// A cursor of a session: the statement compiled on it, its binds, its open result and the
    /// long values written or read through it.
    /// </summary>
    internal sealed class Cursor : IDisposable
    {
        public readonly ushort Number;
        public readonly Session Owner;
        public Dialect.Statement Statement;
        public List<Column> Columns = new List<Column>();
        public byte CommandType;
        public bool Executing;
        public long RowsFetched;
        public ushort InputSize = 32000;
        public ushort OutputSize = 32000;

        private SqliteCommand _command;
        private SqliteDataReader _reader;
        private object[] _row;
        private readonly Dictionary<int, int> _longReadOffsets = new Dictionary<int, int>();
        private readonly Dictionary<string, (byte type, MemoryStream data)> _longBinds = new Dictionary<string, (byte, MemoryStream)>();
        private string _longBindKey;

        public Cursor(ushort number, Session owner)
        {
            Number = number;
            Owner = owner;
        }

        /// <summary>Compiles a statement; a STORE or ERASE is checked here and done by its own message.</summary>
        public void Compile(string sql)
        {
            CloseResult();
            _longBinds.Clear();
            sql = Dialect.Catalog(sql);
            Statement = Dialect.Translate(sql);
            Columns = new List<Column>();
            CommandType = CommandTypeOf(sql);
            if (Statement.Verb == "STORE" || Statement.Verb == "ERASE")
            {
                Statement.Variables.Clear();
                return;
            }
            if (Statement.Verb == "COMMIT" || Statement.Verb == "ROLLBACK")
                return;

            Dialect.RefreshCatalog(Owner.Connection, Statement.Text);
            List<Dialect.Item> items = Dialect.Prepare(Owner.Connection, Statement.Text);
            if (IsQuery)
                Columns = Describe(items, sql);
        }

        private static readonly System.Text.RegularExpressions.Regex ServerStatement =
            new System.Text.RegularExpressions.Regex(@"^\s*(CREATE|DROP)\s+DATABASE\s+([A-Za-z][\w#$@]*)\s*;?\s*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        /// <summary>On a server connection: CREATE DATABASE name and DROP DATABASE name.</summary>
        public void CompileServerStatement(string sql)
        {
            CloseResult();
            // Only CREATE DATABASE and DROP DATABASE are accepted on a server connection in this
            // stub; a real SQLBase server connection also takes other server commands, such as
            // INSTALL DATABASE and DEINSTALL DATABASE.
            if (!ServerStatement.IsMatch(sql))
                throw new ServerError(Codes.Sql, "a server connection runs CREATE DATABASE and DROP DATABASE only");
            Statement = new Dialect.Statement { Text = sql, Verb = "SERVER" };
            Columns = new List<Column>();
            CommandType = 0;
        }

        public bool IsQuery => Statement != null && (Statement.Verb == "SELECT" || Statement.Verb == "WITH");

        /// <summary>The select items: their names, and their types as the tables declare them or as the expressions give them.</summary>
        private List<Column> Describe(List<Dialect.Item> prepared, string sql)
        {
            var columns = new List<Column>();
            List<string> items = SelectList.Items(sql, out string from);
            for (int i = 0; i < prepared.Count; i++)
            {
                string item = i < items.Count ? items[i] : string.Empty;
                var column = new Column { Header = prepared[i].Name, Table = prepared[i].Table, Name = prepared[i].Column, NotNull = prepared[i].NotNull };
                if (column.Name.Length > 0)
                    column.Type = ColumnType.FromDeclared(prepared[i].Declared);
                else if (SelectList.StripAlias(item) == item && item.Length > 0)
                    column.Header = item;          // an expression without a name is headed by its own text
                if (column.Type == null)
                    column.Type = SelectList.Infer(item, expression => DeclaredTypeOf(expression, from)) ?? ColumnType.Decimal();
                columns.Add(column);
            }
            return columns;
        }

        /// <summary>The declared type of one expression over the statement's FROM clause.</summary>
        private ColumnType DeclaredTypeOf(string expression, string from)
        {
            if (string.IsNullOrEmpty(from))
                return null;
            try
            {
                Dialect.Item item = Dialect.Prepare(Owner.Connection, Dialect.Translate("SELECT " + expression + " " + from).Text)[0];
                return item.Column.Length == 0 ? null : ColumnType.FromDeclared(item.Declared);
            }
            catch (SqliteException)
            {
                return null;
            }
        }

        internal static void AddNullParameters(SqliteCommand command, int count)
        {
            for (int i = 1; i <= count; i++)
                command.Parameters.AddWithValue("?" + i, DBNull.Value);
        }

        /// <summary>Keeps one chunk of a long bind; the first chunk names the bind.</summary>
        public void WriteLong(BinaryReader body)
        {
            if (body.ReadByte() != 0)
            {
                var bind = BindName.Read(body);
                _longBindKey = bind.Key;
                _longBinds[_longBindKey] = (bind.ProgramType, new MemoryStream());
            }
            int length = body.ReadUInt16();
            if (_longBindKey != null)
                _longBinds[_longBindKey].data.Write(body.ReadBytes(length), 0, length);
        }

        public void EndLong()
        {
            _longBindKey = null;
            _longReadOffsets.Clear();
        }

        /// <summary>Runs the compiled statement with the binds of the execute message; returns the rows it changed.</summary>
        public int Execute(BinaryReader body)
        {
            if (Statement == null)
                throw new ServerError(Codes.NoStatement);
            CloseResult();
            body.ReadInt16();
            body.ReadUInt16();
            var values = new object[Statement.Variables.Count];
            for (int i = 0; i < values.Length; i++)
                values[i] = DBNull.Value;
            while (body.BaseStream.Position < body.BaseStream.Length)
            {
                var bind = BindName.Read(body);
                short length = body.ReadInt16();
                byte programType = body.ReadByte();
                byte flag = body.ReadByte();
                body.ReadInt16();
                body.ReadUInt16();
                byte[] data = (flag & 1) != 0 ? null : body.ReadBytes(length);
                int index = IndexOf(bind);
                if (index >= 0)
                    values[index] = data == null ? DBNull.Value : Values.FromBind(programType, data);
            }
            foreach (var longBind in _longBinds)
            {
                int index = IndexOf(BindName.FromKey(longBind.Key));
                if (index >= 0)
                    values[index] = Values.FromBind(longBind.Value.type, longBind.Value.data.ToArray());
            }
            _longBinds.Clear();

            switch (Statement.Verb)
            {
                case "SERVER":
                    var statement = ServerStatement.Match(Statement.Text);
                    Owner.Server.RunServerStatement(statement.Groups[1].Value.ToUpperInvariant(), statement.Groups[2].Value);
                    return 0;
                case "COMMIT":
                    Owner.Commit();
                    return 0;
                case "ROLLBACK":
                    Owner.Rollback();
                    return 0;
            }

            Owner.BeginWork();
            Dialect.RefreshCatalog(Owner.Connection, Statement.Text);
            _command = Owner.Connection.CreateCommand();
            _command.CommandText = Statement.Text;
            for (int i = 0; i < values.Length; i++)
                _command.Parameters.AddWithValue("?" + (i + 1), values[i]);
            Executing = true;
            try
            {
                if (IsQuery)
                {
                    _reader = _command.ExecuteReader();
                    RowsFetched = 0;
                    return 0;
                }
                int rows = _command.ExecuteNonQuery();
                Owner.EndWork();
                CloseResult();
                return Math.Max(rows, 0);
            }
            finally
            {
                Executing = false;
            }
        }

        private int IndexOf(BindName bind)
        {
            if (bind.ByNumber)
                return bind.Number < Statement.Variables.Count ? bind.Number : -1;
            return Statement.Variables.IndexOf(bind.Name);
        }

        /// <summary>
        /// Writes the next rows into the body, as many as fit in the client's input message (one
        /// at a time when long columns are selected), then the end mark once the rows are done.
        /// Returns false when there was no row left to send.
        /// </summary>
        public bool Fetch(Reply reply)
        {
            if (_reader == null && _pending == null)
                return false;
            int limit = Math.Min((int)Owner.InputSize, 32000) - 64;
            bool hasLong = Columns.Exists(c => c.Type.IsLong);
            reply.Body.Write((ushort)9);
            reply.Body.Write((ushort)0);
            reply.Body.Write((short)Columns.Count);
            int rows = 0;
            while (!(hasLong && rows == 1))
            {
                byte[] row = _pending;
                _pending = null;
                if (row == null)
                {
                    if (!ReadRow())
                    {
                        if (rows == 0)
                            return false;
                        reply.Body.Write(new byte[] { 1, 0, 0, 0 });
                        break;
                    }
                    row = EncodeRow();
                }
                if (rows > 0 && reply.BodyLength + row.Length > limit)
                {
                    // No room: the row waits for the next fetch.
                    _pending = row;
                    break;
                }
                reply.Body.Write(row);
                rows++;
                RowsFetched++;
            }
            return true;
        }

        /// <summary>Steps the result to its next row; at its end the result is closed.</summary>
        private bool ReadRow()
        {
            if (_reader == null)
                return false;
            Executing = true;
            try
            {
                if (_reader.Read())
                    return true;
            }
            finally
            {
                Executing = false;
            }
            CloseResult();
            return false;
        }

        private byte[] _pending;

        private byte[] EncodeRow()
        {
            _row = new object[_reader.FieldCount];
            _reader.GetValues(_row);
            _longReadOffsets.Clear();
            var output = new MemoryStream();
            var writer = new BinaryWriter(output);
            writer.Write(new byte[4]);                     // not the end
            // The 20-byte row id is only the 1-based fetch count followed by zero bytes in this
            // stub, so it does not identify the stored row; a real SQLBase server sends the row's
            // actual ROWID here.
            writer.Write(BitConverter.GetBytes(RowsFetched + 1));
            writer.Write(new byte[12]);                    // row id, 20 bytes
            for (int i = 0; i < Columns.Count; i++)
            {
                ColumnType type = Columns[i].Type;
                byte[] value = Values.ToWire(_row[i], type);
                if (type.IsLong && value != null && value.Length > 0)
                {
                    writer.Write((short)12);
                    writer.Write((byte)type.Database);
                    writer.Write((byte)0);
                    writer.Write(0u);
                    writer.Write(0u);
                    writer.Write((uint)value.Length);
                    continue;
                }
                value = value ?? new byte[0];
                writer.Write((short)value.Length);
                writer.Write((byte)type.Database);
                writer.Write((byte)0);
                writer.Write(value);
            }
            return output.ToArray();
        }

        /// <summary>The next chunk of a long column of the row sent last; empty at its end.</summary>
        public byte[] ReadLong(int column)
        {
            int index = column - 1;
            if (_row == null || index < 0 || index >= Columns.Count)
                throw new ServerError(Codes.NoStatement);
            byte[] value = Values.ToWire(_row[index], Columns[index].Type) ?? new byte[0];
            _longReadOffsets.TryGetValue(index, out int offset);
            int size = Math.Min(value.Length - offset, Math.Min((int)Owner.InputSize, 32000) - 100);
            byte[] chunk = new byte[Math.Max(size, 0)];
            Array.Copy(value, offset, chunk, 0, chunk.Length);
            _longReadOffsets[index] = offset + chunk.Length;
            return chunk;
        }

        public void Interrupt()
        {
            if (Executing)
                SQLitePCL.raw.sqlite3_interrupt(Owner.Connection.Handle);
        }

        public void CloseResult()
        {
            _reader?.Dispose();
            _command?.Dispose();
            _reader = null;
            _command = null;
            _pending = null;
            if (Owner.Connection != null && Statement != null && IsQuery)
                Owner.EndWork();
        }

        public void Dispose()
        {
            CloseResult();
        }

        /// <summary>The compile reply's result type (cdacty), by the statement's verb.</summary>
        private static byte CommandTypeOf(string sql)
        {
            string[] words = sql.TrimStart().Split(new[] { ' ', '\t', '\r', '\n', '(' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string verb = words.Length > 0 ? words[0].ToUpperInvariant() : string.Empty;
            string what = words.Length > 1 ? words[1].ToUpperInvariant() : string.Empty;
            SQLBaseCommandType type;
            switch (verb)
            {
                case "SELECT": case "WITH": type = SQLBaseCommandType.Select; break;
                case "INSERT": type = SQLBaseCommandType.Insert; break;
                case "UPDATE": type = SQLBaseCommandType.Update; break;
                case "DELETE": type = SQLBaseCommandType.Delete; break;
                case "COMMIT": type = SQLBaseCommandType.Commit; break;
                case "ROLLBACK": type = SQLBaseCommandType.Rollback; break;
                case "SAVEPOINT": type = SQLBaseCommandType.Savepoint; break;
                case "CREATE":
                    type = what == "TABLE" ? SQLBaseCommandType.CreateTable : what == "VIEW" ? SQLBaseCommandType.CreateView
                         : what.Contains("INDEX") || what == "UNIQUE" ? SQLBaseCommandType.CreateIndex : SQLBaseCommandType.None;
                    break;
                case "DROP":
                    type = what == "TABLE" ? SQLBaseCommandType.DropTable : what == "VIEW" ? SQLBaseCommandType.DropView
                         : what == "INDEX" ? SQLBaseCommandType.DropIndex : SQLBaseCommandType.None;
                    break;
                case "STORE": case "ERASE": case "EXECUTE": type = SQLBaseCommandType.StoredProcedure; break;
                default: type = SQLBaseCommandType.None; break;
            }
            return (byte)type;
        }
    }

    /// <summary>A bind's name record: by number (0-based) or by upper-case name.</summary>
    internal sealed class BindName
    {
        public bool ByNumber;
        public int Number;
        public string Name;
        public byte ProgramType;

        public string Key => ByNumber ? "#" + Number : Name;

        public static BindName FromKey(string key)
        {
            return key.StartsWith("#") ? new BindName { ByNumber = true, Number = int.Parse(key.Substring(1)) } : new BindName { Name = key };
        }

        /// <summary>MLI8 layout: byte by-number flag, short number or name length, byte program type, the name.</summary>
        public static BindName Read(BinaryReader body)
        {
            var bind = new BindName { ByNumber = body.ReadByte() != (byte)BndType.BBN_NOT_BN };
            short numberOrLength = body.ReadInt16();
            bind.ProgramType = body.ReadByte();
            if (bind.ByNumber)
                bind.Number = numberOrLength;
            else
                bind.Name = Encoding.ASCII.GetString(body.ReadBytes(numberOrLength)).ToUpperInvariant();
            return bind;
        }
    }
}
