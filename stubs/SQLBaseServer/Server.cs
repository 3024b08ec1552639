// Part of the stand-in for the SQLBase database server (see Program.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Data.Sqlite;
using Vallara.SQLBase.Data.MessageLayer;

namespace SQLBaseServer
{
    /// <summary>
    /// The server: listens on 127.0.0.1, runs one session a connection, keeps each database as
    /// one SQLite file DATA/NAME.db, and knows its users, processes and cursors.
    /// </summary>
    internal sealed class Server
    {
        public const string Version = "12.1.0";
        /// <summary>The version as the connect reply packs it: major * 1000 + minor * 100 + build * 10.</summary>
        public const int VersionNumber = 12100;

        public readonly string Name;
        public readonly string DataDirectory;
        private readonly int _port;
        private readonly Dictionary<string, string> _users;
        private readonly TcpListener _listener;
        private readonly Dictionary<int, Session> _sessions = new Dictionary<int, Session>();
        private readonly Dictionary<ushort, Cursor> _cursors = new Dictionary<ushort, Cursor>();
        private int _lastProcess;
        private ushort _lastCursor;
        private Thread _acceptThread;

        public Server(string name, int port, string dataDirectory, Dictionary<string, string> users)
        {
            Name = name;
            _port = port;
            DataDirectory = Path.GetFullPath(dataDirectory);
            _users = new Dictionary<string, string>(users, StringComparer.OrdinalIgnoreCase);
            Directory.CreateDirectory(DataDirectory);
            // The listener binds to the loopback address only, so only clients on the same machine
            // can connect, while the real server takes connections over the network.
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public void Start()
        {
            _listener.Start();
            _acceptThread = new Thread(Accept) { IsBackground = true, Name = "accept" };
            _acceptThread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            foreach (Session session in Sessions())
                session.Close();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                client.NoDelay = true;
                Session session;
                lock (_sessions)
                {
                    do
                        _lastProcess = _lastProcess % 32000 + 1;
                    while (_sessions.ContainsKey(_lastProcess));
                    session = new Session(this, client, _lastProcess);
                    _sessions[session.ProcessNumber] = session;
                }
                new Thread(session.Run) { IsBackground = true, Name = "process " + session.ProcessNumber }.Start();
            }
        }

        public IEnumerable<Session> Sessions()
        {
            lock (_sessions)
                return _sessions.Values.Where(s => !s.ServerLevel || s.Cursors.Any()).ToList();
        }

        public void Remove(Session session)
        {
            lock (_sessions)
                _sessions.Remove(session.ProcessNumber);
        }

        public Cursor NewCursor(Session owner)
        {
            lock (_cursors)
            {
                do
                    _lastCursor = (ushort)(_lastCursor % 65000 + 1);
                while (_cursors.ContainsKey(_lastCursor));
                var cursor = new Cursor(_lastCursor, owner);
                _cursors[cursor.Number] = cursor;
                return cursor;
            }
        }

        public void ForgetCursor(Cursor cursor)
        {
            lock (_cursors)
                _cursors.Remove(cursor.Number);
        }

        /// <summary>Interrupts what runs on a cursor; false when there is no such cursor.</summary>
        public bool Cancel(ushort cursorNumber)
        {
            Cursor cursor;
            lock (_cursors)
                _cursors.TryGetValue(cursorNumber, out cursor);
            cursor?.Interrupt();
            return cursor != null;
        }

        /// <summary>Ends a process: its connection is closed and its work rolled back.</summary>
        public bool Abort(int processNumber)
        {
            Session session;
            lock (_sessions)
                _sessions.TryGetValue(processNumber, out session);
            session?.Close();
            return session != null;
        }

        /// <summary>Checks a password as the client sends it: the stored one is encoded with the client's own routine and compared.</summary>
        public bool CheckPassword(string user, string encoded)
        {
            if (!_users.TryGetValue(user ?? string.Empty, out string password))
                return false;
            string expected = string.IsNullOrEmpty(password) ? string.Empty : new SQLBasePassword(password, password.Length).EncryptedString;
            return string.Equals(expected, encoded, StringComparison.Ordinal);
        }

        public IEnumerable<string> Databases()
        {
            return Directory.GetFiles(DataDirectory, "*.db").Select(f => Path.GetFileNameWithoutExtension(f).ToUpperInvariant()).OrderBy(n => n);
        }

        public string DatabaseFile(string name) => Path.Combine(DataDirectory, name.ToUpperInvariant() + ".db");

        /// <summary>A connection to an existing database, with the functions and the catalog of the SQL dialect.</summary>
        public SqliteConnection OpenDatabase(string name)
        {
            string file = DatabaseFile(name);
            if (name.Length == 0 || !File.Exists(file))
                throw new ServerError(Codes.NoDatabase, name);
            // Each database here is a SQLite file opened in WAL mode, whereas the real server
            // keeps its databases in its own file format and runs no SQLite underneath.
            var connection = new SqliteConnection(new SqliteConnectionStringBuilder
            {
                DataSource = file,
                Mode = SqliteOpenMode.ReadWrite,
                DefaultTimeout = 30,
                Pooling = false
            }.ToString());
            connection.Open();
            Dialect.RegisterFunctions(connection);
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "PRAGMA journal_mode = WAL; PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();
                Dialect.CreateCatalog(connection);
                foreach (string user in _users.Keys)
                {
                    command.CommandText = "INSERT INTO SYSUSERAUTH (NAME) VALUES ($name)";
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("$name", user.ToUpperInvariant());
                    command.ExecuteNonQuery();
                }
            }
            return connection;
        }

        /// <summary>CREATE DATABASE makes an empty database; DROP DATABASE deletes one that no process uses.</summary>
        public void RunServerStatement(string verb, string name)
        {
            string file = DatabaseFile(name);
            bool exists = File.Exists(file);
            if (verb == "CREATE")
            {
                if (exists)
                    throw new ServerError(Vallara.SQLBase.Data.SQLBaseError.DBEXIST);
                CreateDatabase(name, new string[0]);
                return;
            }
            if (!exists)
                throw new ServerError(Codes.NoDatabase, name.ToUpperInvariant());
            if (Sessions().Any(s => s.Database == name.ToUpperInvariant()))
                throw new ServerError(Vallara.SQLBase.Data.SQLBaseError.SERVER_ERROR_CURSORBUSY);
            foreach (string part in new[] { "", "-wal", "-shm" })
                File.Delete(file + part);
        }

        /// <summary>Makes a new, empty database, then runs a file of statements in it (';' at a line end ends one).</summary>
        public void CreateDatabase(string name, IEnumerable<string> scripts)
        {
            string file = DatabaseFile(name);
            using (var connection = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
            {
                connection.Open();
                Dialect.RegisterFunctions(connection);
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "PRAGMA journal_mode = WAL;";
                    command.ExecuteNonQuery();
                }
                Dialect.CreateCatalog(connection);
                foreach (string script in scripts)
                {
                    foreach (string statement in Statements(File.ReadAllText(script)))
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.CommandText = Dialect.Translate(statement).Text;
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        private static IEnumerable<string> Statements(string script)
        {
            var current = new System.Text.StringBuilder();
            foreach (string raw in script.Replace("\r\n", "\n").Split('\n'))
            {
                string line = raw.TrimEnd();
                if (line.TrimStart().StartsWith("--") && current.Length == 0)
                    continue;
                current.AppendLine(line);
                if (line.EndsWith(";"))
                {
                    yield return current.ToString().Trim().TrimEnd(';');
                    current.Clear();
                }
            }
            if (current.ToString().Trim().Length > 0)
                yield return current.ToString().Trim();
        }
    }
}
