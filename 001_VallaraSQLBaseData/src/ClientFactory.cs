using System.Data.Common;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// The provider factory: what DbProviderFactories hands out for this provider.
    /// </summary>
    public sealed class ClientFactory : DbProviderFactory
    {
        public static readonly ClientFactory Instance = new ClientFactory();

        private ClientFactory()
        {
        }

        public override DbConnection CreateConnection()
        {
            return new SQLBaseConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new SQLBaseCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new SQLBaseParameter();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new SQLBaseDataAdapter();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new SQLBaseConnectionStringBuilder();
        }
    }

    /// <summary>
    /// Helpers for the column names that commands are built from.
    /// </summary>
    internal class SQLBaseCommandBuilder
    {
        /// <summary>A name in double quotes loses them, and a doubled quote inside becomes one.</summary>
        public static string UnquoteValue(string value)
        {
            if (value != null && value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
                return value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
            return value;
        }
    }

    /// <summary>
    /// Operating-system sign-on. The provider signs on with user and password only, so nothing
    /// makes one; errors name it as their source's kind.
    /// </summary>
    internal class WindowsAuthenticator
    {
    }
}
