// Stand-in for ToolsMobile.exe, the outside program that stores an uploaded file in NordeDex's file
// archive; it can't be had. Only the command NordeDex runs is done, for real, through the provider:
//   ToolsMobile.exe /CMD:FILEARCHIVE /D:<database> /MODUL:n /REF1:n ... /REF7:n /FILE:"<path>"
// The file goes into DOKARCHIV (name, type, year) and DOKARCHIVDATEN (content), and a reference
// row into DOKARCHIVREF, numbered by the counter DOKARCHIV_REF_ID of A11NUMKREISE. Exit code 0
// when stored, 1 for a wrong command line, 2 when the file or the database fails.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using Vallara.SQLBase.Data;

namespace ToolsMobile
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string arg in args)
            {
                int colon = arg.IndexOf(':');
                if (arg.StartsWith("/") && colon > 1)
                    options[arg.Substring(1, colon - 1)] = arg.Substring(colon + 1).Trim('"');
            }
            if (!options.TryGetValue("CMD", out string command) || !command.Equals("FILEARCHIVE", StringComparison.OrdinalIgnoreCase)
                || !options.ContainsKey("D") || !options.ContainsKey("FILE") || !options.ContainsKey("MODUL"))
            {
                Console.Error.WriteLine("usage: ToolsMobile.exe /CMD:FILEARCHIVE /D:database /MODUL:n [/REF1:n ... /REF7:n] /FILE:path");
                return 1;
            }
            try
            {
                string path = options["FILE"].Replace('\\', Path.DirectorySeparatorChar);
                Store(options, path, File.ReadAllBytes(path));
                return 0;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is SQLBaseException || ex is FormatException)
            {
                Console.Error.WriteLine(ex.Message);
                return 2;
            }
        }

        private static void Store(Dictionary<string, string> options, string path, byte[] content)
        {
            var settings = ConfigurationManager.AppSettings;
            string connectionString = settings["SqlServer"] + ";Database=" + options["D"] + ";User=" + settings["SqlUser"] + ";Password=" + settings["SqlPassword"];
            using (var connection = new SQLBaseConnection(connectionString))
            {
                connection.Open();
                SQLBaseTransaction transaction = connection.BeginTransaction();
                int file = Convert.ToInt32(Scalar(connection, "SELECT @NULLVALUE(MAX(ID), 0) + 1 FROM SYSADM.DOKARCHIV"));
                Execute(connection, "INSERT INTO SYSADM.DOKARCHIV (ID, JAHRGANG, DATEITYP, ALIAS, DATEINAME) VALUES (:1, :2, :3, :4, :5)",
                    file, DateTime.Today.Year, Path.GetExtension(path).TrimStart('.'), Path.GetFileNameWithoutExtension(path), Path.GetFileName(path));
                Execute(connection, "INSERT INTO SYSADM.DOKARCHIVDATEN (ID, DATEN) VALUES (:1, :2)", file, content);
                Execute(connection, "UPDATE SYSADM.A11NUMKREISE SET DOKARCHIV_REF_ID = @IF(DOKARCHIV_REF_ID, DOKARCHIV_REF_ID + 1, 1)");
                int reference = Convert.ToInt32(Scalar(connection, "SELECT DOKARCHIV_REF_ID FROM SYSADM.A11NUMKREISE"));
                var values = new List<object> { reference, DateTime.Now, file, Number(options, "MODUL") };
                for (int i = 1; i <= 7; i++)
                    values.Add(Number(options, "REF" + i));
                Execute(connection, "INSERT INTO SYSADM.DOKARCHIVREF (ID, DAT_BEARB, ID_DOKUMENT, KZ_UNI1, KZ_UNI2, KZ_UNI3, ID_MODUL, ID_REF1, ID_REF2, ID_REF3, ID_REF4, ID_REF5, ID_REF6, ID_REF7)" +
                    " VALUES (:1, :2, :3, 0, 0, 0, :4, :5, :6, :7, :8, :9, :10, :11)", values.ToArray());
                transaction.Commit();
            }
        }

        /// <summary>A reference number of the command line; missing, empty or not above 0 is stored as 0.</summary>
        private static int Number(Dictionary<string, string> options, string name)
        {
            return options.TryGetValue(name, out string text) && text != "" && int.Parse(text) > 0 ? int.Parse(text) : 0;
        }

        private static object Scalar(SQLBaseConnection connection, string sql)
        {
            using (var command = new SQLBaseCommand(sql, connection))
                return command.ExecuteScalar();
        }

        private static void Execute(SQLBaseConnection connection, string sql, params object[] values)
        {
            using (var command = new SQLBaseCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.Add(values[i] is byte[] ? new SQLBaseParameter((i + 1).ToString(), DbType.Binary, values[i])
                        : values[i] is DateTime ? new SQLBaseParameter((i + 1).ToString(), DbType.DateTime, values[i])
                        : new SQLBaseParameter((i + 1).ToString(), values[i]));
                command.ExecuteNonQuery();
            }
        }
    }
}
