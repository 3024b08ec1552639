using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using Vallara.SQLBase.Data.Exceptions;
using Vallara.SQLBase.Data.IniParser;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// SQLBaseCommand extensions class.
    /// </summary>
    public class SQLBaseCommandExtensions
    {
        private SQLBaseCommand m_cmd;

        /*
	      Class constructor
        */
        /// <summary>
        /// Intancialize the SQLBaseCommandExtensions class
        /// </summary>
        /// <param name="cmd">SQLBaseCommand instance</param>
        public SQLBaseCommandExtensions(SQLBaseCommand cmd)
        {
            this.m_cmd = cmd;
        }

        /*
	      SQLGetDatabasesForServer()
        */
        /// <summary>
        /// Allows to get the list of databases known on a
        /// remote server.
        /// When the current connection has no server name, a temporary
        /// connection is established to the target remote server by using
        /// the server name provided in parameter.
        /// </summary>
        /// <returns> List of databases</returns>
        public System.Collections.Generic.List<string> SqlGetDatabasesForServer(
            string serverName)
        {
            // A null command or connection yields an empty list rather than an exception.
            if (m_cmd?.Connection == null)
            {
                return new List<string>();
            }

            // A server name is appended only when the current connection has none, so the key does
            // not appear twice.
            if (string.IsNullOrEmpty(m_cmd.Connection.ServerName))
            {
                var connString = m_cmd.Connection.ConnectionString + ";server=" + serverName;
                using (var dummyCon = new SQLBaseConnection(connString))
                {
                    return dummyCon.GetDatabaseList();
                }
            }

            return m_cmd.Connection.GetDatabaseList();
        }

        /*
	      SQLGetExecutionPlan()
        */
        /// <summary>
        /// Retrieves the plan of execution of the pending command.
        /// Obsolete use instead : 
        /// this.GetSQLBaseParameter(SQLConstants.Parameters.SQL_PARAM_EXECUTION_PLAN, out string)
        /// </summary>
        /// <param name="plan">Plan of execution of the current command</param>
        /// <param name="maxLength">Not used</param>
        /// <returns>
        /// This method does not support the SQLCheckError() function.<br />
        /// <br />
        /// Returns SQL_SUCCESS.
        /// </returns>
        [Obsolete("Use SQLBaseCommand.GetSQLBaseParameter(3026, out <string>) instead.")]
        public int SQLGetExecutionPlan(ref string plan, int maxLength)
        {
            // maxLength is ignored, and SQL_SUCCESS is returned whatever the parameter call
            // produces.
            m_cmd.GetSQLBaseParameter(SQLConstants.Parameters.SQL_PARAM_EXECUTION_PLAN, out plan);
            return SQLConstants.SQL_SUCCESS;
        }

        /*
	      SqlStore()
        */
        /// <summary>
        /// 	Stores a command or a set of commands in the repository.
        /// The stored commands may be executed later on as a whole.
        /// cmdName : the name of the command to store.
        /// cmdText : the text of the command to be stored.
        /// It may contain a set of commands each
        /// separated by a \r or a \n or a \0 character.
        /// This method does not support the SQLCheckError() function.
        /// 	Returns SQL_SUCCESS if the command is stored.
        /// </summary>
        public int SqlStore(
            string cmdName,
            string cmdText)
        {
            // The name and the text are joined by a single space after the STORE keyword.
            string sql = "STORE " + cmdName + " " + cmdText;
            m_cmd.CommandText = sql;
            /* Execute the statement */
            m_cmd.ExecuteNonQuery();

            return SQLConstants.SQL_SUCCESS;
        }

        private string GetConnectionStringForServer(string serverName)
        {
            string fileName = new SQLIniFinder().Find();
            ServerPath server = null;
            var dataSource = "localhost";
            ushort port = 2155;
            // A configuration file, when found, takes precedence over the current connection. If
            // the server is not listed in it, localhost and port 2155 are kept and the
            // connection's values are never consulted.
            if (!string.IsNullOrEmpty(fileName))
            {
                var iniParser = new SqlIniParser();
                iniParser.Parse(fileName);
                server = iniParser.GetServerPathForServer(serverName);
                if (server != null)
                {
                    dataSource = server.HostName;
                    port = server.PortNumber;
                }
            }
            else if (m_cmd != null && m_cmd.Connection != null)
            {
                // An empty data source or a port of 0 counts as unset, so the defaults remain.
                dataSource = string.IsNullOrEmpty(m_cmd.Connection.DataSource) ? dataSource : m_cmd.Connection.DataSource;
                port = m_cmd.Connection.Port == 0 ? port : m_cmd.Connection.Port;
            }

            // For example, with the defaults and server S1 this gives "Data
            // Source=localhost;Port=2155;ServerName=S1;".
            var connectionString = string.Format("Data Source={0};Port={1};ServerName={2};", dataSource, port,
                serverName);
            // For the APipe transport the whole string is replaced, so data source, port and
            // server name are not included.
            if (server != null && server.Transport == Transports.APipe)
            {
                connectionString = "TRANSPORT=apipe";
            }

            return connectionString;
        }
    }
}
