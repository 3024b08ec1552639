/*
 * Runs a database server for the data tests in the "server" collection. Port 0 lets it take a free
 * port, read back through Server.Port, and each instance gets its own temporary data folder. Tests
 * build connection strings or open connections through it and must dispose of what Open returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SQLBaseServer;
using Xunit;

namespace Vallara.SQLBase.Data.Tests
{
    /// <summary>The stand-in server on a free port with a fresh data folder and the databases DEMO and OTHER.</summary>
    public sealed class StandInServer : IDisposable
    {
        private readonly string _data = Path.Combine(Path.GetTempPath(), "sbtest-" + Guid.NewGuid().ToString("N"));
        internal readonly Server Server;

        public StandInServer()
        {
            Server = new Server("SERVER1", 0, _data, new Dictionary<string, string> { ["SYSADM"] = "SYSADM", ["DEMO"] = "demo" });
            Server.CreateDatabase("DEMO", new string[0]);
            Server.CreateDatabase("OTHER", new string[0]);
            Server.Start();
        }

        public string ConnectionString(string extra = "") =>
            $"Data Source=127.0.0.1;Port={Server.Port};Database=DEMO;User=SYSADM;Password=SYSADM;ServerName=SERVER1;{extra}";

        public SQLBaseConnection Open(string extra = "")
        {
            var connection = new SQLBaseConnection(ConnectionString(extra));
            connection.Open();
            return connection;
        }

        public void Dispose()
        {
            // Stops the server before deleting its folder; a folder still in use is left behind.
            Server.Stop();
            try { Directory.Delete(_data, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<StandInServer>
    {
    }
}
