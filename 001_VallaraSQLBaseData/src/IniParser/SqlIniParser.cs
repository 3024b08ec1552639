/*
 * Reads one sql.ini into a client name, country, country file, autostart path and a list of server
 * paths, then answers lookups from that list. Parse clears all of these before reading, so the
 * values always come from the last file named, and a second call with the same name after a
 * successful read returns at once. GetCountryFile and GetClientCodepage call Parse themselves, so
 * they can be used without parsing first. SQLIniFinder supplies a file name by searching folders
 * in order. Lookups over the server paths return null when nothing matches, including after a
 * failed parse, because the list is then empty.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Vallara.SQLBase.Data.IniParser
{
    /// <summary>
    /// Reads a sql.ini file: <c>[section]</c> lines, <c>key=value</c> lines, ';' starts a comment.
    /// The keys read are clientname, country, countryfile, autostartserverpath and serverpath;
    /// a serverpath's transport comes from its section's suffix (.apipe, .namedpipe, else TCP).
    /// </summary>
    internal class SqlIniParser
    {
        internal enum ParsedState
        {
            NotParsed,
            Parsed,
            Failed
        }

        private readonly List<ServerPath> _serverPaths = new List<ServerPath>();
        private string _parsedFile;
        private string _countryFile;

        public ParsedState State { get; private set; } = ParsedState.NotParsed;

        public string ClientName { get; private set; }

        public string Country { get; private set; }

        public string AutoStartServerPath { get; private set; } = string.Empty;

        /// <summary>Reads the file once; an empty name or a missing or unreadable file fails.</summary>
        public void Parse(string fileName)
        {
            // Only a successful read of the same name is reused, and the names are compared
            // ordinally, case included. A Failed state, or the same file written with different
            // case, is read again.
            if (State == ParsedState.Parsed && String.Equals(_parsedFile, fileName, StringComparison.Ordinal))
                return;
            // The reset keeps values from an earlier file from surviving when this file lacks a
            // key. _parsedFile is set even when the parse then fails.
            _serverPaths.Clear();
            ClientName = Country = _countryFile = null;
            AutoStartServerPath = string.Empty;
            _parsedFile = fileName;
            if (String.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                State = ParsedState.Failed;
                return;
            }
            try
            {
                // Keys that come before any section header see an empty section, so a serverpath
                // there gets TCP.
                string section = string.Empty;
                foreach (string raw in File.ReadAllLines(fileName))
                {
                    string line = raw.Trim();
                    // ';' marks a comment only as the first character of the trimmed line. A ';'
                    // later in a line stays part of the value.
                    if (line.Length == 0 || line[0] == ';')
                        continue;
                    if (line[0] == '[' && line.EndsWith("]"))
                    {
                        // The section name is lowercased so that TransportOf matches its suffix in
                        // any case. For example, "[srv.APipe]" gives "srv.apipe", which is APipe.
                        section = line.Substring(1, line.Length - 2).Trim().ToLowerInvariant();
                        continue;
                    }
                    // The line is split at the first '=', so "a=b=c" gives key "a" and value
                    // "b=c". A line with no '=' that is not a section is skipped.
                    int equals = line.IndexOf('=');
                    if (equals < 0)
                        continue;
                    string value = line.Substring(equals + 1).Trim();
                    // Unknown keys are ignored. For a repeated scalar key the last one wins, while
                    // each serverpath line adds another entry.
                    switch (line.Substring(0, equals).Trim().ToLowerInvariant())
                    {
                        case "clientname": ClientName = value; break;
                        case "country": Country = value; break;
                        case "countryfile": _countryFile = value; break;
                        case "autostartserverpath": AutoStartServerPath = value; break;
                        case "serverpath":
                            var path = new ServerPath { Transport = TransportOf(section) };
                            // ServerPath.Parse gets the whole trimmed line, key included, not just
                            // the value.
                            path.Parse(line);
                            _serverPaths.Add(path);
                            break;
                    }
                }
                // Parsed is set only after every line has been read.
                State = ParsedState.Parsed;
            }
            catch (IOException)
            {
                // Only an IOException while reading turns into Failed.
                State = ParsedState.Failed;
            }
        }

        public bool HasConnectInfo()
        {
            // A file that parsed but has only client keys and no serverpath line gives false.
            return State == ParsedState.Parsed && _serverPaths.Count > 0;
        }

        /// <summary>The first server path that lists the database, or lists "*".</summary>
        public ServerPath GetServerPath(string database)
        {
            // File order decides. An earlier entry listing "*" wins over a later one that names
            // the database, and database names are compared without case.
            return _serverPaths.Find(p => p.DatabaseNames.Exists(d => d == "*" || String.Equals(d, database, StringComparison.OrdinalIgnoreCase)));
        }

        public ServerPath GetServerPathForServer(string serverName)
        {
            // The first path whose server name matches, compared without case, is returned, else
            // null.
            return _serverPaths.Find(p => String.Equals(p.ServerName, serverName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The countryfile entry, else country.sql beside the ini file when it exists, else empty.</summary>
        public string GetCountryFile(string fileName)
        {
            // The call makes _countryFile belong to this file. It costs nothing if the file was
            // already parsed.
            Parse(fileName);
            if (!String.IsNullOrEmpty(_countryFile))
                return _countryFile;
            // GetFullPath resolves a relative name against the current folder. For example,
            // "sql.ini" with current folder D:\app gives D:\app\country.sql. A null directory
            // becomes empty.
            string beside = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)) ?? string.Empty, "country.sql");
            return File.Exists(beside) ? beside : string.Empty;
        }

        public SQLBaseClientCodePage GetClientCodepage(string fileName)
        {
            Parse(fileName);
            // Country may be null when the file has no country key; it is passed as it stands.
            return new CodePageParser(Country, GetCountryFile(fileName)).Parse();
        }

        private static Transports TransportOf(string section)
        {
            if (section.EndsWith(".apipe"))
                return Transports.APipe;
            // Both "namedpipe" and "namedpipes" select named pipes. Every other suffix, and the
            // empty section, gives TCP.
            if (section.EndsWith(".namedpipe") || section.EndsWith(".namedpipes"))
                return Transports.NamedPipe;
            return Transports.TCP;
        }
    }

    /// <summary>
    /// Looks for sql.ini in the folder named by the SQLBASE environment variable, the current
    /// folder, then the program's folder.
    /// </summary>
    internal class SQLIniFinder
    {
        public string Find()
        {
            // An unset SQLBASE variable yields null, and it is skipped with any other empty entry.
            // The first folder holding the file wins.
            foreach (string folder in new[] { Environment.GetEnvironmentVariable("SQLBASE"), Directory.GetCurrentDirectory(), AppDomain.CurrentDomain.BaseDirectory })
            {
                if (String.IsNullOrEmpty(folder))
                    continue;
                string file = Path.Combine(folder, "sql.ini");
                if (File.Exists(file))
                    return file;
            }
            // The empty result makes a later Parse fail rather than throw.
            return string.Empty;
        }
    }
}
