/*
 * Checks how the connection string builder and the sql.ini parser decide host, port and database.
 * Keys and database names are matched without regard to case. An ini key makes the builder take
 * the server from the file's serverpath entries instead of Data Source.
 */
using System.IO;
using Vallara.SQLBase.Data.IniParser;
using Xunit;

namespace Vallara.SQLBase.Data.Tests
{
    /// <summary>Where a connection goes: from the connection string, or from a sql.ini file it names.</summary>
    public class ConnectionSettingsTests
    {
        [Fact]
        public void ConnectionStringGivesHostPortAndDatabase()
        {
            var builder = new SQLBaseConnectionStringBuilder("Data Source=db.example;Port=2200;Database=island;User=sysadm;Pool Size=3");
            var info = builder.GetConnectInfo();
            Assert.Equal("db.example", info.Host);
            Assert.Equal(2200, info.Port);
            // The database name comes back upper-cased.
            Assert.Equal("ISLAND", info.InitialCatalog);
            Assert.Equal(3, builder.PoolSize);
        }

        [Fact]
        public void PasswordUnderAnyKeywordIsMaskedInTheLoggedConnectionString()
        {
            // The password is given under pwd rather than Password.
            string logged = new SQLBaseConnectionStringBuilder("Data Source=db.example;User=sysadm;pwd=secret").GetSecureConnectionString();
            Assert.DoesNotContain("secret", logged);
            Assert.Contains("*****", logged);
        }

        [Fact]
        public void IniFileServerPathChoosesTheServerByDatabase()
        {
            string ini = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            // Each serverpath gives a server, a host, an optional port, then a slash and the
            // databases served. "*" serves any database, and the line starting with ";" is a
            // comment.
            File.WriteAllText(ini, "[win32client]\nclientname=WS7\n; comment\n[win32client.ws32]\nserverpath=SRV1,host1,2156/DB1,DB2\nserverpath=SRV2,host2/*\n");
            try
            {
                var parser = new SqlIniParser();
                parser.Parse(ini);
                Assert.Equal(SqlIniParser.ParsedState.Parsed, parser.State);
                Assert.Equal("WS7", parser.ClientName);
                // Database lookup ignores case: db2 matches SRV1's DB2.
                Assert.Equal("host1", parser.GetServerPath("db2").HostName);
                Assert.Equal("host2", parser.GetServerPath("OTHER").HostName);
                // SRV2 names no port, so the default 2155 applies.
                Assert.Equal(2155, parser.GetServerPathForServer("srv2").PortNumber);

                // With ini given, Data Source is ignored and DB1's server supplies host and port.
                var info = new SQLBaseConnectionStringBuilder($"ini={ini};Database=DB1;Data Source=ignored").GetConnectInfo();
                Assert.Equal("host1", info.Host);
                Assert.Equal(2156, info.Port);
            }
            finally
            {
                File.Delete(ini);
            }
        }

        [Fact]
        public void MissingIniFileFails()
        {
            var parser = new SqlIniParser();
            // A missing file sets the Failed state instead of throwing.
            parser.Parse(Path.Combine(Path.GetTempPath(), "no-such-dir", "sql.ini"));
            Assert.Equal(SqlIniParser.ParsedState.Failed, parser.State);
            Assert.False(parser.HasConnectInfo());
        }
    }
}
