using System.Diagnostics;
using System.IO;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// This class provides functionality to start and stop a SQL Base database process.
    /// </summary>
    internal class DatabaseProcess
    {
        private const string _serverName = "DBNTSRV";
        private string _serverFullPath;

        public DatabaseProcess(string server)
        {
            _serverFullPath = server;
        }

        /// <summary>
        /// Starts the database process only if not already started.
        /// </summary>
        public void AutoStart()
        {
            // Only the process name is checked, not the path, so any running DBNTSRV counts as
            // started.
            if (Process.GetProcessesByName(_serverName).Length == 0)
            {
                StartDatabase(string.Empty);
            }
        }

        /// <summary>
        /// Start a database instance using the specified ini file.
        /// 
        /// If no ini is specified the default ini will be used.
        /// </summary>
        /// <param name="ini">The path to a valid SQLBase ini file. </param>
        public void StartDatabase(string ini)
        {
            string fileName = _serverFullPath;
            string path = Path.GetDirectoryName(_serverFullPath);

            if (string.IsNullOrEmpty(ini))
            {
                // The default ini sits beside the server executable.
                ini = GetDefaultIni(path);
            }

            // Quoted as a single argument so an ini path with spaces stays intact.
            string arguments = string.Format("\"ini={0}\"", ini);
 
            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments);
            info.WorkingDirectory = path;

            // Start-and-forget: there is no wait and no check that the server came up.
            Process process = Process.Start(info);
        }

        /// <summary>
        /// Starts the database process only if not already running.
        /// </summary>
        public void StartDatabaseIfNotStarted()
        {
            if (Process.GetProcessesByName(_serverName).Length == 0)
            {
                StartDatabase(string.Empty);
            }
        }

        /// <summary>
        /// Stop the database server
        /// </summary>
        public void StopDatabase()
        {
            Process[] procs = Process.GetProcessesByName(_serverName);
            if (procs.Length != 0)
            {
                // Only the first matching process is killed; any others keep running.
                procs[0].Kill();
            }
        }

        /// <summary>
        /// Get the default INI for SBNTEXE.EXE
        /// </summary>
        /// <returns>Full path to sql.ini</returns>
        private string GetDefaultIni(string sqlbasePath)
        {
            // A Windows separator is hardcoded, matching the Windows server executable.
            return sqlbasePath + @"\sql.ini";
        }
    }
}
