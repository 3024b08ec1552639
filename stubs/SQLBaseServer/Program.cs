// Stand-in for the SQLBase database server, which cannot be had here. It speaks the wire
// protocol exactly as the provider in 001_VallaraSQLBaseData writes and reads it (framing in
// MessageLayer/MessageHeader.cs, function codes in MessageLayer/SQLBaseFunctionCodes.cs) and keeps
// each database as one SQLite file; SQL is adapted from SQLBase's dialect (Dialect.cs).
//
//   SQLBaseServer [--port 2155] [--data DIR] [--name SERVER1] [--users SYSADM/SYSADM,...]
//                 [--create NAME=script.sql[+script.sql...]] ...
//
// --create makes database NAME from the scripts when it does not exist yet. The server stops on
// Ctrl-C, on SIGTERM, or when its standard input is closed with --stdin.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace SQLBaseServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = 2155;
            string data = "data";
            string name = "SERVER1";
            bool stopOnStdin = false;
            var users = new Dictionary<string, string> { ["SYSADM"] = "SYSADM" };
            var creates = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : string.Empty;
                switch (args[i])
                {
                    case "--port": port = int.Parse(value); i++; break;
                    case "--data": data = value; i++; break;
                    case "--name": name = value; i++; break;
                    case "--create": creates.Add(value); i++; break;
                    case "--stdin": stopOnStdin = true; break;
                    case "--users":
                        users = value.Split(',', StringSplitOptions.RemoveEmptyEntries)
                                     .Select(u => u.Split('/', 2))
                                     .ToDictionary(u => u[0].Trim().ToUpperInvariant(), u => u.Length > 1 ? u[1] : string.Empty);
                        i++;
                        break;
                    default:
                        Console.Error.WriteLine("unknown setting " + args[i]);
                        return 2;
                }
            }

            var server = new Server(name, port, data, users);
            foreach (string create in creates)
            {
                string[] parts = create.Split('=', 2);
                if (!server.Databases().Contains(parts[0].ToUpperInvariant()))
                {
                    server.CreateDatabase(parts[0], parts.Length > 1 ? parts[1].Split('+') : new string[0]);
                    Console.WriteLine("created database " + parts[0].ToUpperInvariant());
                }
            }
            server.Start();
            Console.WriteLine($"SQLBase stand-in server {name} listening on 127.0.0.1:{server.Port}, data in {server.DataDirectory}");

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
            if (stopOnStdin)
                new Thread(() => { Console.In.ReadToEnd(); stop.Set(); }) { IsBackground = true }.Start();
            stop.Wait();
            server.Stop();
            return 0;
        }
    }
}
