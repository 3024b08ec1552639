using Vallara.SQLBase.Data.ConnectionPooling;

namespace Vallara.SQLBase.Data
{

    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.IO;
    using System.ComponentModel;
    using System.Text;
    using Vallara.SQLBase.Data.IniParser;
    using System.Diagnostics;
    using Vallara.SQLBase.Data.ConnectionPooling;
    using Vallara.SQLBase.Data.Extensions;
    using Vallara.SQLBase.Data.MessageLayer;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Provides a simple way to create and manage the contents of connection strings used by SQLBase connections. Keywords are case-insensitive.
    /// </summary>
    [ComVisible(false)]
    public class SQLBaseConnectionStringBuilder : DbConnectionStringBuilder
    {
        #region Public Methods

        /// <summary>
        /// The finalizer releases the protected password memory. Any exception is swallowed,
        /// because a throwing finalizer would end the process.
        /// </summary>
        ~SQLBaseConnectionStringBuilder()
        {
            try
            {
                _password?.Dispose();
            }
            catch { }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public SQLBaseConnectionStringBuilder()
        {
        }

        /// <summary>
        /// Constructor that accepts a connection string.
        /// </summary>
        /// <param name="sConnString">Connection string to initialize property values.</param>
        public SQLBaseConnectionStringBuilder(string sConnString)
        {
            ConnectionString = sConnString;
        }

        /// <summary>
        /// Constructor that accepts an existing SQLBaseConnectionStringBuilder object.
        /// </summary>
        /// <param name="csb">SQLBaseConnectionStringBuilder object</param>
        public SQLBaseConnectionStringBuilder(SQLBaseConnectionStringBuilder csb)
        {
            if (csb == null)
                throw new ArgumentNullException();

            // ConnectionString only carries the text form of the password. The SecureString is
            // duplicated on its own, so disposing either builder's copy never affects the other.
            ConnectionString = csb.ConnectionString;
            _password = csb._password?.Copy();
        }

        /// <summary>
        /// Indexer retrieving or assigning property values to connection string keywords.
        /// </summary>
        /// <param name="keyword">Connection string keyword</param>
        /// <returns>Value associated with keyword; null if the keyword is not found.</returns>
        public override object this[string keyword]
        {
            get
            {
                if (ContainsKey(keyword))
                    return base[keyword];
                // A password keyword not present in the dictionary, for example after Sanitize or
                // after SecurePassword was set directly, is answered from the SecureString, so
                // reading "pwd" can return a value the connection string text does not contain.
                foreach (string k in s_password_keys)
                {
                    if (String.Compare(k, keyword, true) == 0)
                        return _password.GetString();
                }
                return null;
            }
            set
            {
                // A string value under any of the password keywords is written twice: into the
                // SecureString, and into the base dictionary under the given keyword. The
                // SecureString is cleared first so a shorter new password leaves no trailing
                // characters of the old one.
                if (value is string)
                {
                    foreach (string k in s_password_keys)
                    {
                        if (String.Compare(k, keyword, true) == 0)
                        {
                            if (_password == null)
                                _password = new SecureString();
                            _password.Clear();
                            _password.SetString((string)value);
                            break;
                        }
                    }
                    base[keyword] = (string)value;
                }
                else
                {
                    base[keyword] = value;
                }
            }
        }

        /// <summary>
        /// Gets the value of AutoStartServerPath from the ini file, or if the value does not exist, returns an empty string.
        /// </summary>
        /// <returns>Path to the server executable to launch; an empty string if no ini file, no server section set, or the AutoStartServerPath is not set.</returns>
        [Browsable(false)]
        internal string AutoStartServerPath
        {
            get
            {
                string autoStartServerPath = String.Empty;
                try
                {
                    if (HasValidIniFile())
                        autoStartServerPath = _sqlIniParser.AutoStartServerPath;
                }
                catch { }
                return autoStartServerPath;
            }
        }

        [Browsable(false)]
        public bool APipeConnection
        {
            get { return Transport == Transports.APipe; }
        }

        /// <summary>
        /// Gets or sets whether the data access object requests an automatic transaction commit after each statement is executed (TRUE) or the transaction remains open after each statement (FALSE).
        /// </summary>
        [DisplayName("Auto Commit")]
        public bool AutoCommit
        {
            get
            {
                string[] keys = { "AutoCommit", "Auto Commit" };
                bool iDefault = false;
                try
                {
                    // The default for AutoCommit when absent or unrecognised is true. The false
                    // initial value only applies if reading throws.
                    iDefault = StringToBoolean(keys, true);
                }
                catch { }
                return iDefault;
            }
            set
            {
                this["Auto Commit"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a string that contains the name of the client workstation to log or trace on the server database.
        /// </summary>
        [DisplayName("Client Name")]
        public string ClientName
        {
            get
            {
                string[] keys = { "Client Name", "ClientName" };
                // An empty or absent Client Name falls back to the ini client name, and then to
                // the machine name.
                string sDefault = GetDefaultClientString();
                string result = ValueForKeys(keys, "");

                if (String.IsNullOrEmpty(result))
                    return sDefault;
                else
                    return result;
            }
            set
            {
                this["Client Name"] = value;
            }
        }

        internal string GetClientNameFormatted()
        {
            return GetClientNameFormatted(this);
        }

        internal static string GetClientNameFormatted(string value)
        {
            return GetClientNameFormatted(null, value);
        }

        internal static string GetClientNameFormatted(SQLBaseConnectionStringBuilder csb, string value = null)
        {
            // The builder's ClientName takes priority over value. Substitutions are %c ini client
            // name, %h machine, %p process id, %u and %U user, and %f and %F executable name
            // without extension. For example, "%h-%p" on machine PC1 in process 1234 gives
            // "PC1-1234".
            string name = csb?.ClientName ?? value;
            StringBuilder sb = new StringBuilder(name);
            var fileInfo = Path.GetFileNameWithoutExtension(System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName);
            // %c is replaced with an empty string when the ini file sets no client name, so only a
            // warning is logged.
            if (string.IsNullOrEmpty(csb?._sqlIniParser.ClientName) && name.Contains("%c"))
                Log.Warning(Log.Facility.DRIVER, string.Format("Attempting to use %c client name substitution variable with no SQL.INI clientname set: '{0}'", name));
            sb.Replace("%c", (csb?._sqlIniParser.ClientName ?? string.Empty))
                .Replace("%h", Environment.MachineName)
                .Replace("%p", Process.GetCurrentProcess().Id.ToString())
                .Replace("%u", Environment.UserName)
                .Replace("%U", Environment.UserName.ToUpper())
                .Replace("%f", fileInfo)
                .Replace("%F", fileInfo.ToUpper());
            return sb.ToString();
        }

        /// <summary>
        /// Marks a connection time-out that has not been read yet.
        /// </summary>
        const int TIMEOUT_UNSPECIFIED = -2;

        /// <summary>
        /// Gets or sets pool lifetime.
        /// </summary>
        [DisplayName("Pool Lifetime")]
        public int ConnectionLifetime
        {
            get
            {
                int iDefault = ConnectionPoolDefaults.Instance.ConnectionLifetime;
                string[] keys = { "connectionlifetime", "connection lifetime", "pool lifetime", "poollifetime", "pool time", "pooltime" };
                return IntValueForKeys(keys, iDefault);
            }
            set
            {
                this["connectionlifetime"] = value;
            }
        }

        public string Country 
        {
            get
            {
                // A Country keyword takes precedence. Otherwise the ini file is parsed and its
                // country value is returned, which may be null.
                if (ContainsKey("Country") && this["Country"] != null)
                {
                    return (string)this["Country"];
                }
                else
                {
                    // If country is not specified - return value from sql.ini (if parsed and set in the file)
                    _sqlIniParser.Parse(this.Ini);
                        return _sqlIniParser.Country;
                }
            }
            set { this["Country"] = value; }
        }

        /// <summary>
        /// Gets or sets the name or network address of the instance of SQLBase to connect to.
        /// </summary>
        [DisplayName("Data Source")]
        [Description("IP Address or hostname of server.")]
        public string DataSource
        {
            get
            {
                string[] keys = { "data source", "datasource", "ds", "host", "hostname" };
                string sDefault = "localhost";
                string result = ValueForKeys(keys, sDefault);
                // Reading has a side effect. A stored "host:port" value is split, Port is
                // overwritten, and the key is rewritten to the bare host. For example, "db1:2156"
                // yields Port 2156 and DataSource "db1". UInt16.Parse throws if the part after the
                // colon is not a number from 0 to 65535.
                if (result != null && result.Contains(":") && result.IndexOf(':') == result.LastIndexOf(':'))
                {
                    string[] hostAndPort = result.Split(new char[] { ':' });
                    Port = UInt16.Parse(hostAndPort[1]);
                    result = hostAndPort[0];
                    DataSource = result;
                }
                return result;
            }
            set
            {
                // if port is provided using host:port syntax, set port and strip port from host
                string valueToSet = value;
                // Same host:port split as the getter, so the port is stored under "Port" and only
                // the host goes under "data source". This throws if value is null.
                if (valueToSet.Contains(":") && valueToSet.IndexOf(':') == valueToSet.LastIndexOf(':'))
                {
                    string[] hostAndPort = valueToSet.Split(new char[] { ':' });
                    Port = UInt16.Parse(hostAndPort[1]);
                    valueToSet = hostAndPort[0];
                }
                this["data source"] = valueToSet;
            }
        }

        [DisplayName("Float Format")]
        [TypeConverter(typeof(FloatOptionsConverter))]
        public FloatOption FloatFormat
        {
            get
            {
                string[] keys = { "FloatFormat", "Float Format", "Float" };
                string type = ValueForKeys(keys, "");
                // Only "Float" and "Double" are recognised, case-insensitively. Anything else,
                // including "Decimal", gives Decimal.
                FloatOption result = FloatOption.Decimal;
                if (!String.IsNullOrEmpty(type))
                {
                    if (String.Compare(type, "Float", true) == 0)
                        result = FloatOption.Float;
                    else if (String.Compare(type, "Double", true) == 0)
                        result = FloatOption.Double;
                }
                return result;
            }
            set
            {
                this["Float Format"] = value;
            }
        }

        [DisplayName("Long Varchar Format")]
        [TypeConverter(typeof(LongVarcharOptionsConverter))]
        public LongVarcharOption LongVarcharFormat
        {
            get
            {
                string[] keys = { "LongVarcharFormat", "Long Varchar Format", "long varchar", "longvarchar" };
                string lvOption = ValueForKeys(keys, "");
                // Unrecognised or absent values give Default.
                LongVarcharOption result = LongVarcharOption.Default;
                if (!String.IsNullOrEmpty(lvOption))
                {
                    if (String.Compare(lvOption, "Bytes", true) == 0)
                        result = LongVarcharOption.Bytes;
                    else if (String.Compare(lvOption, "Chars", true) == 0)
                        result = LongVarcharOption.Chars;
                    else if (String.Compare(lvOption, "String", true) == 0)
                        result = LongVarcharOption.String;
                }
                return result;
            }
            set
            {
                this["Long Varchar Format"] = value;
            }
        }

        /// <summary>
        /// Gets a value representing the file name of the sql.ini file to connect.
        /// </summary>
        [DisplayName("Ini")]
        public string Ini
        {
            get
            {
                ResetIniFile();
                return _iniFile;
            }
            set
            {
                _hasSearchedForIni = false;
                this["ini"] = value;
            }
        }

        [Obsolete("Use SQLBaseConnectionStringBuilder.Ini instead.", false)]
        [Browsable(false)]
        public string IniFile
        {
            get
            {
                return Ini;
            }
        }

        private bool _hasSearchedForIni = false;

        /// <summary>
        /// Gets or sets the name of the SQLBase database to connect.
        /// </summary>
        [DisplayName("Database")]
        public string InitialCatalog
        {
            get
            {
                string[] keys = { "Initial Catalog", "initial catalog", "initialcatalog", "database", "db" };
                return ValueForKeys(keys, "");
            }
            set
            {
                this["Initial Catalog"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the input message buffer size.
        /// </summary>
        [DisplayName("Input Message Size")]
        public int InputMessageSize
        {
            get
            {
                int iDefault = 32000;
                string[] keys = { "IMS", "Input Message Size", "InputMessageSize" };
                return IntValueForKeys(keys, iDefault);
            }
            set
            {
                this["IMS"] = value;
            }
        }

        /// <summary>
        /// Gets or sets Isolation Level.
        /// </summary>
        [DisplayName("Isolation Level")]
        [TypeConverter(typeof(IsoLevelConverter))]
        public string IsolationLevel
        {
            get
            {
                string[] keys = { "Isolation Level", "IsolationLevel", "IsoLevel", "Isolation" };
                string level = ValueForKeys(keys, "");
                return SQLBaseTransaction.GetNormalizedIsolation(level);
            }
            set
            {
                this["Isolation Level"] = SQLBaseTransaction.GetNormalizedIsolation(value);
            }
        }

        [Browsable(false)]
        public bool NamedPipeConnection
        {
            get { return Transport == Transports.NamedPipe; }
        }

        /// <summary>
        /// Gets or sets the output message buffer size.
        /// </summary>
        [DisplayName("Output Message Size")]
        public int OutputMessageSize
        {
            get
            {
                string[] keys = { "OMS", "Output Message Size", "OutputMessageSize" };
                int iDefault = 32000;
                return IntValueForKeys(keys, iDefault);
            }
            set
            {
                this["OMS"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the password for the account.
        /// </summary>
        [PasswordPropertyTextAttribute(true)]
        public string Password
        {
            get
            {
                string[] keys = { "password", "pwd" };
                return ValueForKeys(keys, "");
            }
            set
            {
                this["password"] = value;
            }
        }

        [PasswordPropertyTextAttribute(true)]
        public SecureString SecurePassword
        {
            get
            {
                return _password;
            }
            set
            {
                // Assigning the same instance again must not dispose it. Any other assignment
                // disposes the previous SecureString, so the builder owns whatever it is given and
                // callers must not reuse a SecureString after replacing it.
                if (!ReferenceEquals(_password, value))
                {
                    _password?.Dispose();
                    _password = value;
                }
            }
        }

        

        /// <summary>
        /// Gets or sets pool size.
        /// </summary>
        [DisplayName("Pool Size")]
        public int PoolSize
        {
            get
            {
                int iDefault = ConnectionPoolDefaults.Instance.PoolSize;
                string[] keys = { "pool size", "poolsize", "connection pool size" };
                return IntValueForKeys(keys, iDefault);
            }
            set
            {
                this["pool size"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the port to be used for the connection.
        /// </summary>
        public UInt16 Port
        {
            get
            {
                string[] keys = { "port" };
                UInt16 uDefault = 2155;
                return UInt16ValueForKeys(keys, uDefault);
            }
            set
            {
                this["Port"] = value;
            }
        }

        public Boolean NoRecovery
        {
            get
            {
                string[] keys = { "norecovery" };
                return StringToBoolean(keys, false);
            }
            set
            {
                this["NoRecovery"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the database server.
        /// </summary>
        [DisplayName("Server Name")]
        public string ServerName
        {
            get
            {
                string[] keys = { "Server", "ServerName", "Server Name" };
                return ValueForKeys(keys, "");
            }
            set
            {
                this["server"] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether or not the password remains populated in the connection string after opening the connection.
        /// </summary>
        [DisplayName("Persist Security Info")]
        public bool PersistSecurityInfo
        {
            get
            {
                string[] keys = { "Persist Security", "Persist Security Info",
                "Persist", "PersistSecurity", "PersistSecurityInfo" };
                return StringToBoolean(keys, false);
            }
            set
            {
                this["Persist Security Info"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the amount of time (in seconds) to wait for a connection to open.  This defaults to 0 seconds.
        /// </summary>
        public int Timeout
        {
            get
            {
                // The value is read once from "timeout" and cached. The -2 sentinel marks "not yet
                // read". The setter updates the cache directly, but later changes made through the
                // indexer are not seen once the value is cached.
                if (_connectionTimeout == TIMEOUT_UNSPECIFIED)
                    InitializeTimeoutFromConnectionStringOrDefault();
                return _connectionTimeout;
            }
            set
            {
                this["timeout"] = value;
                _connectionTimeout = value;
            }
        }

        public int LockTimeout
        {
            get
            {
                string[] keys = { "locktimeout" };
                return IntValueForKeys(keys, -1);
            }
            set
            {
                // Only values from 0 to 1800 can be set through this property. The getter's -1
                // stands for "not set".
                if (value < 0 || value > 1800)
                {
                    throw new ArgumentOutOfRangeException("locktimeout", value, "Lock timeout value exceeded allowable range. Must be between 0-1800 (inclusive).");
                }
                this["locktimeout"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the network transport to be used.
        /// </summary>
        [TypeConverter(typeof(TransportConverter))]
        public Transports Transport
        {
            get
            {
                Transports transport = Transports.TCP;
                string[] keys = { "transport" };
                string serverTransport = ValueForKeys(keys, "");
                if (!String.IsNullOrEmpty(serverTransport))
                {
                    serverTransport = serverTransport.Trim().ToUpper();
                    string[] namedPipesAliases = { "npipe", "Named Pipes", "Named Pipe", "NamedPipes", "NamedPipe", "SQLNPIPE" };
                    string[] iPAliases = { "TCP", "TCPIP", "TCPV4", "TCPV6", "Socket", "Winsock", "SQLWS32" };

                    // The order matters: anonymous pipe aliases are tried first, then named pipe
                    // aliases, then TCP aliases. Any value that matches none of them stays TCP.
                    foreach (string a in new string[] { "apipe", "SQLAPIPE" })
                    {
                        if (String.Compare(a, serverTransport, true) == 0)
                        {
                            transport = Transports.APipe;
                            break;
                        }
                    }

                    if (transport == Transports.TCP)
                    {
                        foreach (string a in namedPipesAliases)
                        {
                            if (String.Compare(a, serverTransport, true) == 0)
                            {
                                transport = Transports.NamedPipe;
                                break;
                            }
                        }
                    }

                    if (transport == Transports.TCP)
                    {
                        foreach (string a in iPAliases)
                        {
                            if (String.Compare(a, serverTransport, true) == 0)
                            {
                                transport = Transports.TCP;
                                break;
                            }
                        }
                    }
                }
                return transport;
            }
            set
            {
                this["Transport"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the id to be used for the connection.
        /// </summary>
        [DisplayName("User ID")]
        [Category("Security")]
        public string User
        {
            get
            {
                string[] keys = { "user id", "userid", "uid", "User" };
                return ValueForKeys(keys, "");
            }
            set
            {
                this["user"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the SSL option to be used for the connection.
        /// </summary>
        [DisplayName("SSL")]
        [Category("Security")]
        [TypeConverter(typeof(SSLOptionsConverter))]
        public SSLOption UseSSL
        {
            get
            {
                string[] keys = { "UseSSL", "SSL", "Use SSL" };
                string supportSSLstr = ValueForKeys(keys, "");
                SSLOption supportSSL = SSLOption.Negotiate;
                if (!String.IsNullOrEmpty(supportSSLstr))
                {
                    // A value that is not an SSLOption name, compared case-insensitively, is
                    // treated the same as an absent one: Negotiate.
                    if (!Enum.TryParse(supportSSLstr, true, out supportSSL))
                        supportSSL = SSLOption.Negotiate;
                }
                return supportSSL;
            }
            set
            {
                this["Use SSL"] = value;
            }
        }

        [Obsolete("Legacy file searching is deprecated. Explicitly specify the INI file in the connection string.")]
        [DisplayName("UseLegacySearch")]
        [Description("If true, will search for INI file if not specified (Obsolete).")]
        public bool UseLegacySearch
        {
            get { return UseLegacySearchInternal; }
            set { UseLegacySearchInternal = value; }
        }

        [Browsable(false)]
        internal bool UseLegacySearchInternal
        {
            get
            {
                string[] keys = { "UseLegacySearch" };
                return StringToBoolean(keys, false);
            }
            set
            {
                this["UseLegacySearch"] = value;
            }
        }

        internal string GetConnectionStringForPooling()
        {
            // The copy constructor duplicates the SecureString, so clearing both password forms on
            // the copy leaves this instance's password intact. Lower-casing makes "Data
            // Source=Srv" and "data source=srv" map to one pool key, because keywords are
            // case-insensitive.
            return new SQLBaseConnectionStringBuilder(this)
            {
                // Removing passwords from cs for a pooling key
                Password = null,
                SecurePassword = null
            }.ConnectionString.ToLowerInvariant(); // case insensitive so need a consistent key for pooling
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Creates a string that represents the connection string with password masked.
        /// </summary>
        /// <returns></returns>
        internal string GetSecureConnectionString()
        {
            // Masking works on a copy so this builder's password stays usable after the masked
            // string has been produced.
            SQLBaseConnectionStringBuilder b = new SQLBaseConnectionStringBuilder(this);

            // Either password form counts. When a password exists, the copy is sanitized of every
            // password keyword and given five asterisks, so the output shows that a password was
            // given without its length.
            if (!string.IsNullOrEmpty(b.Password) || ((b.SecurePassword?.Length ?? 0) > 0))
            {
                b.Sanitize();
                b.Password = "*****";
            }
            return b.ConnectionString;
        }

        /// <summary>
        /// Removes sensitive information from the connection string.
        /// </summary>
        internal void Sanitize()
        {
            // Both forms are cleared, because the indexer would otherwise still return the
            // SecureString for password keywords.
            SecurePassword = null;
            foreach (string k in s_password_keys)
                Remove(k);
            Password = null;
        }

        /// <summary>
        /// Enables the connection string from the provided DbConnectionStringBuilder
        /// object to become parsed and set on the current object.
        /// </summary>
        /// <param name="source">DbConnectionStringBuilder source</param>
        internal void Merge(DbConnectionStringBuilder source)
        {

            foreach (string k in source.Keys)
            {
                // Each key is assigned through the overridden indexer, so a password keyword here
                // also replaces the protected password; keys already present and not in the source
                // keep their values.
                this[k] = source[k];
            }
        }

        /// <summary>
        /// Merges connection string keywords.
        /// </summary>
        /// <param name="source">DbConnectionStringBuilder source</param>
        internal void Merge(String source)
        {
            DbConnectionStringBuilder csb = new DbConnectionStringBuilder();
            csb.ConnectionString = source;
            this.Merge(csb);
        }

        internal SQLBaseClientCodePage GetClientCodePage()
        {
            // Without a usable ini file, the code page comes from the Country setting alone.
            if (!HasValidIniFile())
            {
                var parser = new CodePageParser(Country, null);
                return parser.Parse();
            }

            return _sqlIniParser.GetClientCodepage(Ini);
        }

        /// <summary>
        /// Create a ConnectionInfo instance based on the connection string and the sql.ini file if valid
        /// </summary>
        /// <returns>A ConnectionInfo instance populated with parameters.</returns>
        internal ConnectionInfo GetConnectInfo()
        {
            // start off w/ default valid settngs
            ConnectionInfo info = GetDefaultConnectInfo();

            // override w/ values from connection string builder properties
            // if the initial values are not valid/set, keep the defaults from above.
            info.InitialCatalog = (String.IsNullOrEmpty(InitialCatalog) ? info.InitialCatalog : InitialCatalog).ToUpperInvariant();

            // if we don't have a valid sql ini file (either passed in, or found) use the connection string.
            // else we have a valid sql ini file, use that as a base and override w/ connection string settings if/as required.
            if (!HasValidIniFile())
            {
                return OverrideWithConnectionStringConnectInfo(info);

            }
            return OverrideWithIniConnectInfo(info);
        }

        internal string GetCountryFile()
        {
            return _sqlIniParser.GetCountryFile(Ini);
        }

        internal ServerPath GetServerPath(string initialCatalog)
        {
            if (!HasValidIniFile())
                return null;

            return _sqlIniParser.GetServerPath(initialCatalog);
        }

        internal ServerPath GetServerPathForServer(string serverName)
        {
            if (!HasValidIniFile())
                return null;

            return _sqlIniParser.GetServerPathForServer(serverName);
        }

        internal bool HasValidIniFile()
        {
            // Reading Ini may run the file search first.
            if (String.IsNullOrEmpty(Ini))
                return false;
            // The ini file is parsed lazily on first use. InitializeIniFile skips a parser already
            // in the Failed state, so a broken file is not re-parsed on every call.
            if (_sqlIniParser.State != SqlIniParser.ParsedState.Parsed)
                InitializeIniFile();
            return _sqlIniParser.HasConnectInfo();
        }

        internal int IntValueForKeys(String[] keys, int defaultValue)
        {
            // Int32.TryParse sets result to 0 on failure. A present but unparseable value such as
            // "abc" therefore gives 0, not defaultValue; only an absent or empty value gives the
            // default.
            var result = defaultValue;
            String val = ValueForKeys(keys, "");
            if (!String.IsNullOrEmpty(val))
                Int32.TryParse(val, out result);
            return result;
        }

        internal UInt16 UInt16ValueForKeys(String[] keys, UInt16 defaultValue)
        {
            // As with IntValueForKeys, a failed parse yields 0. For example, "70000" exceeds the
            // UInt16 range and gives port 0, which the connection-string override then ignores.
            UInt16 result = defaultValue;
            String val = ValueForKeys(keys, "");
            if (!String.IsNullOrEmpty(val))
                UInt16.TryParse(val, out result);
            return result;
        }

        internal string ValueForKeys(String[] keys, string defaultValue = "")
        {
            var result = defaultValue;
            // Keys are tried in array order, and the first one present wins even if its value is
            // empty. Each property's alias list therefore defines its precedence.
            foreach (String key in keys)
            {
                if (ContainsKey(key))
                    return (String)this[key];
            }
            return result;
        }

        internal SecureString SecureValueForKeys(String[] keys, string defaultValue = "")
        {
            var result = new SecureString();
            foreach (String key in keys)
            {
                if (ContainsKey(key))
                    return (SecureString)this[key];
            }
            return result;
        }

        internal bool IsValueSet(params string[] keys)
        {
            // Passing null as the default lets an absent key be told apart from a key that is
            // present but empty.
            return ValueForKeys(keys, null) != null;
        }

        #endregion

        #region Private Methods

        private string GetDefaultClientString()
        {
            _sqlIniParser.Parse(this.Ini);
            return _sqlIniParser.ClientName ?? Environment.MachineName;
        }

        private ConnectionInfo GetDefaultConnectInfo()
        {
            ConnectionInfo result = new ConnectionInfo();
            result.DatabaseServerName = string.Empty;
            result.Host = "localhost";
            result.Port = 2155;
            result.InitialCatalog = "ISLAND";
            return result;
        }

        private void InitializeIniFile()
        {
            if (_sqlIniParser.State == SqlIniParser.ParsedState.Failed)
            {
                return;
            }
            _sqlIniParser.Parse(Ini);
        }

        private void InitializeTimeoutFromConnectionStringOrDefault()
        {
            String[] keys = { "timeout" };
            _connectionTimeout = IntValueForKeys(keys, 0);
        }

        /// <summary>
        /// Overrides the connection info with the port, server name, host and transport
        /// set via the connection string.
        /// </summary>
        /// <param name="ci"></param>
        /// <returns></returns>
        private ConnectionInfo OverrideWithConnectionStringConnectInfo(ConnectionInfo ci)
        {
            ConnectionInfo result = ci;
            // Each connection-string value only overrides the default when it is set: Port 0, an
            // empty server or host, or the enum's default transport all leave the default in
            // place.
            if (Port != 0)
                result.Port = Port;
            if (!String.IsNullOrEmpty(ServerName))
                result.DatabaseServerName = ServerName;
            if (!String.IsNullOrEmpty(DataSource))
                result.Host = DataSource;
            if (Transport != default(Transports))
                result.Transport = Transport;
            return result;
        }

        /// <summary>
        /// Overrides the connection info with the transport, host and port of the
        /// matching SERVERPATH entry in the sql.ini file.
        /// </summary>
        /// <param name="ci"></param>
        /// <returns></returns>
        private ConnectionInfo OverrideWithIniConnectInfo(ConnectionInfo ci)
        {
            ConnectionInfo result = ci;
            if (HasValidIniFile())
            {
                // A server name selects the SERVERPATH entry by server. Otherwise the entry is
                // chosen by the database name. If no entry matches, the defaults and catalog are
                // kept.
                var extractor = !string.IsNullOrEmpty(ServerName) ? GetServerPathForServer(ServerName) : GetServerPath(ci.InitialCatalog);
                if (extractor != null)
                {
                    result.Transport = extractor.Transport;
                    // The host is taken from the ini entry even when the connection string names a
                    // host, so the ini file wins over DataSource.
                    result.Host = extractor.HostName;
                    // anonymous pipes carry no port, so the default port is kept for them.
                    if (extractor.Transport != Transports.APipe)
                    {
                        result.Port = extractor.PortNumber;
                    }
                }
            }
            return result;
        }

        private void ResetIniFile()
        {
            // The search runs once and is then cached. Setting Ini clears the flag so the next
            // read searches again. An explicit "ini" or "inifile" keyword beats the legacy search,
            // which is only tried when UseLegacySearch is true.
            if (_hasSearchedForIni)
                return;
            // This flag is true when no file name is known yet, so the log lines below are only
            // written on a first discovery.
            bool iniSpecified = String.IsNullOrEmpty(_iniFile);
            if (iniSpecified)
                Log.Verbose(Log.Facility.DRIVER, "Finding sql.ini");

            if (SetIniFileFromConnectionString())
            {
                if (iniSpecified)
                    Log.Info(Log.Facility.DRIVER, $"Using ini file set in connection string:  {_iniFile}");
            }
            else if (UseLegacySearchInternal && SetIniFileFromLegacySearch())
            {
                if (iniSpecified)
                    Log.Info(Log.Facility.DRIVER, $"Using ini file found using legacy search method:  {_iniFile}");
            }
            else
            {
                if (iniSpecified)
                    Log.Info(Log.Facility.DRIVER, $"No ini file specified or found");
                _iniFile = String.Empty;
            }
            _hasSearchedForIni = true;
        }

        private bool SetIniFileFromConnectionString()
        {
            string[] keys = { "ini", "inifile" };
            _iniFile = ValueForKeys(keys, "");
            return !String.IsNullOrEmpty(_iniFile);
        }

        private bool SetIniFileFromLegacySearch()
        {
            _iniFile = new SQLIniFinder().Find();
            return !String.IsNullOrEmpty(_iniFile);
        }

        private bool StringToBoolean(String[] keys, bool emptyDefault)
        {
            string trueFalse = ValueForKeys(keys, "");
            string[] falseValues = { "false", "0", "no", "off" };
            string[] trueValues = { "true", "1", "yes", "on" };
            if (!String.IsNullOrEmpty(trueFalse))
            {
                trueFalse = trueFalse.Trim();
                // False words are checked before true words, after trimming and
                // case-insensitively. Any unrecognised word, such as "maybe", falls back to
                // emptyDefault, just like an absent key.
                foreach (String fv in falseValues)
                {
                    if (String.Compare(fv, trueFalse, true) == 0)
                        return false;
                }
                foreach (String tv in trueValues)
                {
                    if (String.Compare(tv, trueFalse, true) == 0)
                        return true;
                }
            }
            return emptyDefault;
        }

        #endregion Private Methods

        #region Private Members

        private static readonly string[] s_password_keys = { "password", "pwd", "pass", "pswd" };
        private int _connectionTimeout = TIMEOUT_UNSPECIFIED;
        private String _iniFile = String.Empty;
        private SqlIniParser _sqlIniParser = new SqlIniParser();
        private SecureString _password = new SecureString();

        #endregion //Private Members
    }

    #region Converter Classes

    class FloatOptionsConverter : StringConverter
    {
        /// <summary>
        /// Override GetStandardValues.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new TypeConverter.StandardValuesCollection(new string[] {
                "Decimal", "Float", "Double"
            });
        }

        /// <summary>
        /// GetStandardValuesExclusive returns value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive standard values restrict a property grid to this list.
            return true;
        }

        /// <summary>
        /// Returns value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    class LongVarcharOptionsConverter : StringConverter
    {
        /// <summary>
        /// Override GetStandardValues.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new TypeConverter.StandardValuesCollection(new string[] {
                "Default", "Bytes", "Chars", "String"
            });
        }

        /// <summary>
        /// GetStandardValuesExclusive returns value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    class IsoLevelConverter : StringConverter
    {
        /// <summary>
        /// Override GetStandardValues.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new TypeConverter.StandardValuesCollection(new string[] {
                "CS", "RO", "RR", "RL", "RC", "R1", "R2", "R3"
            });
        }

        /// <summary>
        /// GetStandardValuesExclusive returns value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Not exclusive, so other isolation texts can also be typed. The setter normalises
            // whatever is given.
            return false;
        }

        /// <summary>
        /// Returns value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    internal class SecureAPIOptionsConverter : StringConverter
    {
        /// <summary>
        /// Override GetStandardValues.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new TypeConverter.StandardValuesCollection(new string[] {
                "None", "Medium", "High"
            });
        }

        /// <summary>
        /// GetStandardValuesExclusive returns value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    class ServerPath
    {
        private List<string> _databaseNames = new List<string>();
        public List<string> DatabaseNames { get { return _databaseNames; } }
        private string _hostName;
        public string HostName { get { return _hostName; } set { _hostName = value; } }
        private string _serverName;
        public string ServerName { get { return _serverName; } set { _serverName = value; } }
        private ushort _portNumber;
        public ushort PortNumber { get { return _portNumber; } set { _portNumber = value; } }

        private Transports _transport;
        public Transports Transport { get { return _transport; } set { _transport = value; } }

        public void Parse(string line)
        {
            // Defaults are chosen by the transport set before Parse is called: TCP gets 2155 and
            // APipe gets 0. A named pipe keeps whatever port it already had.
            if (_transport == Transports.TCP)
            {
                _portNumber = 2155;
            }
            else if (_transport == Transports.APipe)
            {
                _portNumber = 0;
            }
            _serverName = string.Empty;
            _hostName = "LOCALHOST";

            char[] equalTokenizer = { '=' };
            char[] nameTokenizer = { ',', ':' };
            char[] listTokenizer = { '/' };

            if (!line.StartsWith("SERVERPATH", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new InvalidOperationException("ServerPath entry must start with SERVERPATH=");
            }
            // The line must contain exactly one '='. Example: "SERVERPATH=SRV1,host1,2156/DB1,DB2"
            // gives server SRV1, host host1, port 2156 and databases DB1 and DB2. ',' and ':' are
            // interchangeable separators, so "SRV1,host1:2156" works too.
            string[] data = line.Split(equalTokenizer);
            if (data.Length != 2)
            {
                ParseException("SERVERPATH", "=");
            }
            data = data[1].Split(listTokenizer);
            // first arg is name set and network transport data, may or may not have dbs to connect to.
            string serverArg = data[0].Trim();
            string dbArg = string.Empty;
            // if second arg is there, we have a db name set to connect to. populate it if so.
            if (data.Length > 1)
            {
                dbArg = data[1].Trim();
            }
            // Anonymous pipe entries carry no server, host or port, so the defaults set above are
            // kept.
            if (Transport != Transports.APipe)
            {
                // check if it's a named server (SERVERNAME,hostname) or IsIpAddress/HostName notation (HOSTNAME:9155)
                data = serverArg.Split(nameTokenizer);
                // A non-pipe entry needs a server name and a host, with an optional port. Fewer
                // than two or more than three parts is a syntax error.
                if (data.Length < 2 || data.Length > 3)
                {
                    ParseException("SERVERPATH", "the SERVERNAME section near ','");
                }
                _serverName = data[0].Trim();
                _hostName = data[1].Trim();

                if (data.Length == 3)
                {
                    try
                    {
                        _portNumber = UInt16.Parse(data[2].Trim());
                    }
                    catch
                    {
                        ParseException("SERVERPATH", "TCI/IP port number");
                    }
                }
            }
            // parse out the database names. if there are no database names, this will be an empty string.
            if (!string.IsNullOrEmpty(dbArg))
            {
                data = dbArg.Split(nameTokenizer);
                foreach (string database in data)
                {
                    _databaseNames.Add(database.Trim());
                }
            }
            // for APipe, the db name is always wildcard, so simulate that here.
            else if (Transport == Transports.APipe)
            {
                _databaseNames.Add("*");
            }

        }

        /// <summary>
        /// This always throws, so callers never continue past a syntax error.
        /// </summary>
        private void ParseException(string context, string details)
        {
            throw new SQLBaseException(string.Format("An invalid {0} entry was found in the specified ini file at or near {1}.  Check the syntax of the SERVERPATH entry.", context, details));
        }
    }

    internal class SSLOptionsConverter : StringConverter
    {
        /// <summary>
        /// Override GetStandardValues.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new TypeConverter.StandardValuesCollection(new string[] {
                "Allow", "Negotiate", "Never"
            });
        }

        /// <summary>
        /// GetStandardValuesExclusive returns value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    class TransportConverter : StringConverter
    {
        /// <summary>
        /// Override GetStandardValues.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new TypeConverter.StandardValuesCollection(new string[] {
                "APipe", "NPipe", "TCP"
            }
            );
        }

        /// <summary>
        /// GetStandardValuesExclusive returns value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns value.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    #endregion

}
