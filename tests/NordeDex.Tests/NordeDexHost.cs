/*
 * Starts the full application as one xUnit collection fixture. It runs a database server on port
 * 2155 with a NORDEDEX database built from the app's schema.sql and data.sql, Mono's FastCGI
 * server hosting the app folder, and nginx in front of it on a free port, configured from a
 * template. The constructor then polls the log-in service's WSDL until it answers, so tests begin
 * against a ready site. Tests use Client or LoggedIn for separate cookie sessions, Call and Texts
 * for JSON requests and answers, and Sql to change rows as SYSADM. Dispose kills the processes,
 * stops the database and deletes the run folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using SQLBaseServer;
using Xunit;

namespace NordeDex.Tests
{
    /// <summary>
    /// NordeDex as start.sh serves it: the stand-in database server on the port Web.config names
    /// (2155) with a fresh NORDEDEX database from 002_NordeDex/sql, Mono's FastCGI server and
    /// nginx on free ports.
    /// </summary>
    public sealed class NordeDexHost : IDisposable
    {
        /// <summary>
        /// Scratch folder under temp, unique per host through a GUID; it holds the database files,
        /// the generated nginx.conf and nginx's prefix.
        /// </summary>
        private readonly string _run = Path.Combine(Path.GetTempPath(), "ndtest-" + Guid.NewGuid().ToString("N"));
        private readonly Server _database;
        /// <summary>
        /// Every started program, so Dispose can kill each one.
        /// </summary>
        private readonly List<Process> _processes = new List<Process>();
        public readonly Uri Address;
        /// <summary>SYSADM's password: the standard one, as NordeDex's access-code log-in and ToolsMobile connect with it.</summary>
        public const string StandardPassword = "<standard-sql-password>";

        public NordeDexHost()
        {
            string root = AppContext.BaseDirectory;
            // Walks up from the test binaries to the folder holding BackEnd.sln, from which the
            // app path is built.
            while (!File.Exists(Path.Combine(root, "BackEnd.sln")))
                root = Path.GetDirectoryName(root);
            string app = Path.Combine(root, "002_NordeDex");
            Directory.CreateDirectory(_run);

            // Fixed port 2155, unlike the free ports below; SYSADM and DEMO are the accounts the
            // server accepts.
            _database = new Server("SERVER1", 2155, Path.Combine(_run, "db"), new Dictionary<string, string> { ["SYSADM"] = StandardPassword, ["DEMO"] = "demo" });
            // Created before Start, with the schema script run ahead of the data script.
            _database.CreateDatabase("NORDEDEX", new[] { Path.Combine(app, "sql", "schema.sql"), Path.Combine(app, "sql", "data.sql") });
            _database.Start();

            // Both ports are chosen before either program starts, because the FastCGI port goes
            // into nginx's configuration.
            int fastcgi = FreePort(), http = FreePort();
            Start("fastcgi-mono-server4", $"--applications=/:{app} --socket=tcp:127.0.0.1:{fastcgi}", Path.Combine(app, "bin"));
            // The template's @RUN@, @APP@, @PORT@ and @FCGI@ markers are replaced with this run's
            // folder, the app folder and the two ports.
            File.WriteAllText(Path.Combine(_run, "nginx.conf"), File.ReadAllText(Path.Combine(app, "host", "nginx.conf"))
                .Replace("@RUN@", _run).Replace("@APP@", app).Replace("@PORT@", http.ToString()).Replace("@FCGI@", fastcgi.ToString()));
            Start("nginx", $"-c {_run}/nginx.conf -p {_run}");

            Address = new Uri($"http://127.0.0.1:{http}/");
            using (var client = new HttpClient { BaseAddress = Address, Timeout = TimeSpan.FromSeconds(60) })
            {
                // Up to 121 tries 500 ms apart, about a minute of waiting plus request time. A
                // connection error on the last try is not caught and propagates; a last answer
                // that is not a success throws the TimeoutException.
                for (int i = 0; ; i++)
                {
                    try
                    {
                        // Any success answer to the WSDL request means nginx and the application
                        // are both serving.
                        if (client.GetAsync("Login.asmx?WSDL").Result.IsSuccessStatusCode)
                            break;
                    }
                    catch (AggregateException) when (i < 120)
                    {
                    }
                    if (i >= 120)
                        throw new TimeoutException("NordeDex did not start");
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>A browser of its own: it keeps the session cookie.</summary>
        public HttpClient Client()
        {
            // A new cookie container per client makes each client its own session, even for the
            // same user.
            return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = Address, Timeout = TimeSpan.FromSeconds(60) };
        }

        /// <summary>A JSON call as the script client makes it; the answer's "d", or the fault for a refused call.</summary>
        public static (HttpStatusCode status, JsonElement result) Call(HttpClient client, string method, object arguments = null)
        {
            // Null arguments are sent as an empty JSON object, for methods without parameters.
            var content = new StringContent(JsonSerializer.Serialize(arguments ?? new { }), Encoding.UTF8, "application/json");
            HttpResponseMessage response = client.PostAsync(method, content).Result;
            // A body that is not JSON makes Parse throw.
            JsonElement body = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement;
            // A successful answer wraps its value in "d". A fault has no "d", so the whole body,
            // with its Message, is returned together with the status.
            return (response.StatusCode, body.TryGetProperty("d", out JsonElement d) ? d : body);
        }

        /// <summary>One text field of each element of a list answer.</summary>
        public static string[] Texts(JsonElement list, string field) =>
            list.EnumerateArray().Select(e => e.GetProperty(field).GetString()).ToArray();

        /// <summary>Logs a new client in as the demo user.</summary>
        public HttpClient LoggedIn()
        {
            HttpClient client = Client();
            // Asserts the log-in answer "0", so a failed log-in fails the calling test here.
            Assert.Equal("0", Call(client, "Login.asmx/oLogin", new { sDatenbank_p = "NORDEDEX", sNutzer_p = "DEMO", sPasswort_p = "demo" }).result.GetString());
            return client;
        }

        /// <summary>Runs a statement on the database as SYSADM (to set up a case); a SELECT gives its first value.</summary>
        public object Sql(string statement)
        {
            object result;
            using (var connection = new Vallara.SQLBase.Data.SQLBaseConnection("Data Source=127.0.0.1;Port=2155;Database=NORDEDEX;User=SYSADM;Password=" + StandardPassword))
            {
                connection.Open();
                using (var command = new Vallara.SQLBase.Data.SQLBaseCommand(statement, connection))
                    result = statement.StartsWith("SELECT") ? command.ExecuteScalar() : command.ExecuteNonQuery();
                connection.BeginTransaction().Commit();
            }
            return result;
        }

        private void Start(string program, string arguments, string folder = null)
        {
            // Output is redirected and drained below with empty handlers; reading the pipes keeps
            // a talkative child from blocking on a full buffer.
            var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = folder ?? "" };
            // Mono's path mapping, so the app's file paths resolve regardless of letter case and
            // separators.
            start.Environment["MONO_IOMAP"] = "all";
            Process process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            _processes.Add(process);
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port; the listener is closed again so the program
            // can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            foreach (Process process in _processes)
            {
                // Kill(true) also ends child processes; a process that has already exited throws
                // InvalidOperationException, which is ignored.
                try { process.Kill(true); } catch (InvalidOperationException) { }
            }
            _database.Stop();
            // A folder still in use is left behind rather than failing the run.
            try { Directory.Delete(_run, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Ties the "nordedex" collection to one shared host. xUnit creates it once for all classes in
    /// the collection and runs their tests one after another.
    /// </summary>
    [CollectionDefinition("nordedex")]
    public class NordeDexCollection : ICollectionFixture<NordeDexHost>
    {
    }
}
