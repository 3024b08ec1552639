/*
 * Holds one user's system state for a web application: settings from the application
 * configuration, the SQL connection strings, the logged-in employee's rights, modules and field
 * services, profile entries kept in a database table, and a file-archive session folder. Init
 * reads the settings. Login, or LoginFree for an access code, then sets database, user and
 * password and builds the connection strings that the ConnectHandle methods pass on. Database work
 * goes through ExecuteSql and FetchSql, which bind :name variables against a per-method context
 * object and turn SQL exceptions into a Fehler report and a false result. The rights and modules
 * loaded at login feed Recht and Modul, and the profile methods return early until Login has set
 * an employee ID.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;
using Vallara.TD.Runtime.Database;
using Flat = Vallara.TD.Runtime.Flat;

namespace NordeDex
{
    /// <summary>
    /// The instance fields hold one user's state, so calls must come in order: Init (or the first
    /// Login/LoginFree calls it), then Login or LoginFree, before ConnectHandle has a connection
    /// string and before Recht or the profile methods see a user.
    /// </summary>
    public class fcSystem : SalFunctionalClass, IfcSystem, IVarLookupFunClass
    {
        /// <summary>
        /// Gives every SERVERPATH line of the sql.ini that lists sWhenDatabase_p the databases in
        /// sNewDatabases_p instead; 1 when a line changed, 0 otherwise.
        /// </summary>
        public virtual SalDecimal ChangeSqlIni(SalArray<String> sNewDatabases_p, String sWhenDatabase_p)
        {
            // The configured path may use backslashes; replacing them with the platform separator
            // lets File.Exists and the read work on any OS. An empty setting returns 0 without
            // touching a file.
            string sFile_l = sSqlIni_i.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            if (sSqlIni_i == "" || !System.IO.File.Exists(sFile_l))
                return 0L;
            // Empty entries are dropped before joining, so { "A", "", "B" } gives the list "A,B".
            string sList_l = string.Join(",", System.Linq.Enumerable.Where(sNewDatabases_p, d => d != ""));
            string[] sLines_l = System.IO.File.ReadAllLines(sFile_l);
            bool bChanged_l = false;
            for (int i = 0; i < sLines_l.Length; i++)
            {
                // Lines are tested in trimmed form, and a replaced line is written back trimmed;
                // lines that don't match keep their original text.
                string sLine_l = sLines_l[i].Trim();
                int nSlash_l = sLine_l.IndexOf('/');
                // Only lines starting with SERVERPATH (any case) that contain a '/' are
                // considered; everything else is left alone.
                if (!sLine_l.StartsWith("SERVERPATH", StringComparison.OrdinalIgnoreCase) || nSlash_l < 0)
                    continue;
                // The part after the first '/' is split at commas and each name trimmed and
                // compared case-insensitively, e.g. "SERVERPATH=srv/DB1, db2" matches
                // sWhenDatabase_p "DB2" through " db2".
                if (System.Array.Exists(sLine_l.Substring(nSlash_l + 1).Split(','), d => string.Equals(d.Trim(), sWhenDatabase_p, StringComparison.OrdinalIgnoreCase)))
                {
                    // Keeps everything up to and including the '/' and puts the new list after it,
                    // so the example becomes "SERVERPATH=srv/A,B".
                    sLines_l[i] = sLine_l.Substring(0, nSlash_l + 1) + sList_l;
                    bChanged_l = true;
                }
            }
            // The file is rewritten only when at least one line was replaced; otherwise it is not
            // written at all.
            if (bChanged_l)
                System.IO.File.WriteAllLines(sFile_l, sLines_l);
            return bChanged_l ? 1L : 0L;
        }
        /// <summary>
        /// Takes the name under which the connections show on the server: at most 12 letters,
        /// digits or '_'; 0 when taken, 1 when the name cannot be one.
        /// </summary>
        public virtual SalDecimal CheckSqlBaseClientName(String sSqlBaseClientName_p)
        {
            ClientNameContext ctx = new ClientNameContext(this);
            // The name is uppercased before the 12-character cut, so "nd_abc" is stored as
            // "ND_ABC".
            ctx.sSqlBaseClientName_p = Flat.Sal.StrUpperX(sSqlBaseClientName_p);
            // Characters past the twelfth are dropped without error: "ND_ABCDEFGHIJK" is kept as
            // "ND_ABCDEFGHI".
            ctx.sSqlBaseClientName_f = SalString.LeftX(ctx.sSqlBaseClientName_p, 12);
            // An empty name, or any character other than a letter, digit or '_' in the kept part
            // (e.g. "ND_A-B"), gives 1 and leaves sSqlBaseClientName_i unchanged, so
            // ConnectionString keeps using the earlier name or none.
            if (ctx.sSqlBaseClientName_f == "" || !System.Linq.Enumerable.All(ctx.sSqlBaseClientName_f, ch => char.IsLetterOrDigit(ch) || ch == '_'))
                return 1L;
            // From here on ConnectionString adds this name as Client Name to every string it
            // builds.
            sSqlBaseClientName_i = ctx.sSqlBaseClientName_f;
            return 0L;
        }
        /// <summary>The database to log in to when the user names none: the one of the settings.</summary>
        public virtual String GetOneDatabase()
        {
            // A missing setting gives "", which Login and LoginFree then use as the database name.
            return System.Configuration.ConfigurationManager.AppSettings["SqlDatabase"] ?? "";
        }
        /// <summary>
        /// Reads the entry through GetProfileStringDB and passes the default as text, so a missing
        /// entry converts back to the same number.
        /// </summary>
        public virtual SalDecimal GetProfileNumberDB(String sSection_p, String sEntry_p, SalDecimal nDefault_p, String sFileName_p, SalDecimal nHKey_p)
        {
            // The value is kept as text; one that is no number gives the default.
            SalDecimal nValue_l = SalString.ToNumber(GetProfileStringDB(sSection_p, sEntry_p, GlobalDefinitions.NSX(nDefault_p), sFileName_p, nHKey_p));
            // For example a stored "x" converts to Null and nDefault_p is returned; a stored "12"
            // returns 12.
            return nValue_l.IsNull ? nDefault_p : nValue_l;
        }
        /// <summary>The currency of that symbol, else the standard one (the first), else an empty one.</summary>
        public virtual fcWaehrung GetWaehrung(String sZeichen_p)
        {
            SalDecimal nMax_l = default(SalDecimal);
            // PopulateWaehrungen loads the list only once; its query puts the standard currency
            // first, which is why index 0 is the fallback below.
            PopulateWaehrungen();
            // The upper bound is -1 when no currency was loaded, so the loop is skipped and the
            // final line returns a new, empty fcWaehrung.
            Flat.Sal.ArrayGetUpperBound(cWaehrungen_i, 1L, ref nMax_l);
            for (SalDecimal nInd_l = 0L; nInd_l <= nMax_l; nInd_l = nInd_l + 1L)
            {
                // A match on either the symbol or the ISO code counts; the first match in list
                // order wins.
                if (cWaehrungen_i[(int)nInd_l].sZeichen_i == sZeichen_p || cWaehrungen_i[(int)nInd_l].sIsoCode_i == sZeichen_p)
                    return cWaehrungen_i[(int)nInd_l];
            }
            return nMax_l >= 0L ? cWaehrungen_i[0] : new fcWaehrung();
        }
        /// <summary>
        /// Reads the settings (Web.config): the server and the databases the connections go to,
        /// the folders, the company's name and the mail subjects.
        /// </summary>
        public virtual bool Init()
        {
            System.Collections.Specialized.NameValueCollection cSettings_l = System.Configuration.ConfigurationManager.AppSettings;
            // Each setting missing from the configuration becomes "", except the profile,
            // file-archive and memo databases below.
            sSqlServer_i = cSettings_l["SqlServer"] ?? "";
            sSqlDatabase_i = GetOneDatabase();
            // These three fall back to the main database from SqlDatabase; Login later changes
            // sSqlDatabase_i but not them.
            sSqlProfileDatabase_i = cSettings_l["SqlDatabaseProfile"] ?? sSqlDatabase_i;
            sSqlDateiarchivDatabase_i = cSettings_l["SqlDatabaseDateiarchiv"] ?? sSqlDatabase_i;
            sSqlMemoDatabase_i = cSettings_l["SqlDatabaseMemo"] ?? sSqlDatabase_i;
            sSqlArchivDatabases_i = cSettings_l["SqlArchivDatabases"] ?? "";
            sSqlIni_i = cSettings_l["SqlIni"] ?? "";
            sDir_i = cSettings_l["Dir"] ?? "";
            // A relative Dir is made absolute under the application's folder, e.g. "Data" becomes
            // AppDomainAppPath combined with "Data"; the log files and the file-archive session
            // folders all build their paths on sDir_i.
            if (sDir_i != "" && !System.IO.Path.IsPathRooted(sDir_i.Replace('\\', System.IO.Path.DirectorySeparatorChar)) && System.Web.HttpRuntime.AppDomainAppPath != null)
                sDir_i = System.IO.Path.Combine(System.Web.HttpRuntime.AppDomainAppPath, sDir_i);
            // Creates the folder so the log files and session folders below it can be opened
            // later.
            SalFile.CreateDirectory(sDir_i);
            sDateiarchivServer_i = cSettings_l["DateiarchivServer"] ?? "";
            sDateiarchivClient_i = cSettings_l["DateiarchivClient"] ?? "";
            sFirmaName1_i = cSettings_l["FirmaName1"] ?? "";
            sFirmaName2_i = cSettings_l["FirmaName2"] ?? "";
            sFirmaName3_i = cSettings_l["FirmaName3"] ?? "";
            sFirmaStrasse_i = cSettings_l["FirmaStrasse"] ?? "";
            sFirmaPLZ_i = cSettings_l["FirmaPLZ"] ?? "";
            sFirmaOrt_i = cSettings_l["FirmaOrt"] ?? "";
            sMailBetreffVk_i = cSettings_l["MailBetreffVk"] ?? "";
            sMailBetreffEk_i = cSettings_l["MailBetreffEk"] ?? "";
            sMailBetreffVgIntern_i = cSettings_l["MailBetreffVgIntern"] ?? "";
            sMailBetreffVgExtern_i = cSettings_l["MailBetreffVgExtern"] ?? "";
            bInitialized = true;
            return true;
        }
        /// <summary>
        /// Logs the user in: 0 done, 1 no password, 6 the database refused the user and password,
        /// 7 no employee of that name (or a blocked one), 14 outside the activity time. The user
        /// connects as the database user of the name given; the employee is the one whose MCODE
        /// is that name. On success the rights, licensed modules, field services and registers
        /// are loaded and the web session is signed in.
        /// </summary>
        public virtual SalDecimal Login(String sDatenbank_p, String sAnmeldename_p, String sPasswort_p)
        {
            // Parameters and locals live in the context so the statements can bind them by name,
            // e.g. :sAnmeldename_p.
            LoginContext ctx = new LoginContext(this);
            ctx.sDatenbank_p = sDatenbank_p;
            // Uppercased once: the name is compared with @UPPER(MCODE), used as the database user
            // and becomes part of the client name.
            ctx.sAnmeldename_p = Flat.Sal.StrUpperX(sAnmeldename_p);
            ctx.sPasswort_p = sPasswort_p;
            ctx.cSql_f = new fcSqlHandle();
            if (!bInitialized)
                Init();
            // Until the log-in succeeds the session is not signed in.
            GlobalSessionState.Get.SignIn(null, null);
            // An empty password returns 1 before database, user and connection strings are
            // touched.
            if (Flat.Sal.StrLength(ctx.sPasswort_p) == 0)
                return 1L;
            // A database name given by the caller is uppercased; otherwise the configured one is
            // used.
            ctx.sDatabase_f = ctx.sDatenbank_p != "" ? Flat.Sal.StrUpperX(ctx.sDatenbank_p) : GetOneDatabase();
            // The result is not checked: a name that fails the test leaves the earlier client name
            // in place, e.g. "ND_" plus a name containing '-'.
            CheckSqlBaseClientName("ND_" + ctx.sAnmeldename_p);
            // Database, user and password must be stored before the connection strings are built,
            // because ConnectionString reads these fields.
            sSqlDatabase_i = ctx.sDatabase_f;
            sSqlUser_i = ctx.sAnmeldename_p;
            sSqlPasswort_i = ctx.sPasswort_p;
            sConnectionString_i = ConnectionString(sSqlDatabase_i);
            sConnectionStringProfile_i = ConnectionString(sSqlProfileDatabase_i);
            sConnectionStringDateiarchiv_i = ConnectionString(sSqlDateiarchivDatabase_i);
            sConnectionStringMemo_i = ConnectionString(sSqlMemoDatabase_i);
            // The yearly archive databases: "year:database" pairs separated by ','.
            Flat.Sal.ArraySetUpperBound(cArchivDatabases_i, 1L, -1L);
            foreach (string sLine_l in sSqlArchivDatabases_i.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ctx.sLine_f = sLine_l.Trim();
                // Scan gives the 0-based position of ':' or -1 when there is none; both -1 and 0
                // (a line starting with ':') are skipped.
                ctx.nZeichen_f = SalString.Scan(ctx.sLine_f, ":");
                if (ctx.nZeichen_f <= 0L)
                    continue;
                cArchivDatabases_i[(int)ctx.nCount_f].nID_i = ctx.nCount_f;
                // For "12:ARCH12" the colon is at 2, so LeftX takes "12" as the year and MidX from
                // position 3 takes "ARCH12" as the database name.
                cArchivDatabases_i[(int)ctx.nCount_f].nJahrgang_i = SalString.ToNumber(SalString.LeftX(ctx.sLine_f, (long)ctx.nZeichen_f));
                cArchivDatabases_i[(int)ctx.nCount_f].sName_i = SalString.MidX(ctx.sLine_f, (long)ctx.nZeichen_f + 1L, 1000L);
                // Each archive entry gets its own connection string for the logged-in user, used
                // later by ConnectHandleDateiarchivJahrgang.
                cArchivDatabases_i[(int)ctx.nCount_f].sConnectionString_i = ConnectionString(cArchivDatabases_i[(int)ctx.nCount_f].sName_i);
                ctx.nCount_f = ctx.nCount_f + 1L;
            }
            try
            {
                // A connection failure, whether thrown or shown by a handle that is not connected,
                // gives 6; wrong user or password shows up here.
                ctx.cSql_f.GetHandle();
            }
            catch (SalSqlException)
            {
                return 6L;
            }
            if (!SqlHandle.IsConnectedHandle(ctx.cSql_f.hSql_i))
                return 6L;
            try
            {
                // A Null KZ_GESPERRT is read as 0. The INTO list fills sBearbeiterBereich_i
                // directly: the context is built on this object, so names it doesn't declare
                // resolve to this object's fields.
                CurrentSession.sErrorSql = "SELECT\tID, @NULLVALUE( KZ_GESPERRT, 0 ), AV_BEREICH\r\nFROM\tSYSADM.S11FIRMA_MITARB\r\nWHERE\t@UPPER( MCODE ) = :sAnmeldename_p\r\nINTO\t:nID_f, :nReturn_f, :sBearbeiterBereich_i";
                ExecuteSql(ctx.cSql_f, CurrentSession.sErrorSql, ctx, 10003L);
                ctx.bReturn_f = FetchSql(ctx.cSql_f, ref ctx.nInd_f, ctx, 10003L);
                // No row for that name, or a non-zero block flag, gives 7.
                if (!ctx.bReturn_f || ctx.nReturn_f != 0L)
                    return 7L;
                // The employee ID is set before CheckTime and cleared when the time check fails.
                // The profile methods return early on a Null ID, so after a refused login they
                // keep doing so.
                nSqlBearbeiterID_i = ctx.nID_f;
                if (!CheckTime(ctx.cSql_f))
                {
                    nSqlBearbeiterID_i = SalDecimal.Null;
                    return 14L;
                }
                // Rights and modules are read on the same connection before the finally block
                // closes it.
                sSqlBearbeiter_i = ctx.sAnmeldename_p;
                sRollen_i = GetRollen(ctx.cSql_f);
                GetModule(ctx.cSql_f);
            }
            finally
            {
                // Runs on every exit from the try block, including the returns of 7 and 14, so the
                // login connection is always closed.
                ctx.cSql_f.Disconnect();
            }
            // These loaders open their own handles, so they run after the login connection is
            // closed.
            PopulateBearbieterADienste();
            // Recht reads sRollen_i, which GetRollen has just filled.
            bAlleBereiche_i = Recht(175L);
            bAlleADienste_i = Recht(176L);
            cDateiarchivRegister_i.Populate();
            cConfig_i.Reset();
            cKalenderFilter_i.Populate();
            // The rights go to the web session too: the services' Authorize attributes read them there.
            System.Collections.Generic.List<string> sRechte_l = new System.Collections.Generic.List<string>();
            // The rights array is sparse; empty slots are skipped, so the list holds only the
            // right numbers the user has, as text.
            foreach (string sRecht_l in sRollen_i)
                if (sRecht_l != "")
                    sRechte_l.Add(sRecht_l);
            GlobalSessionState.Get.SignIn(sSqlBearbeiter_i, sRechte_l);
            return 0L;
        }

        /// <summary>The connection string of the logged-in user to a database of the server.</summary>
        private string ConnectionString(string sDatabase_p)
        {
            // Joins the server setting with database, user and password; e.g. server "X", database
            // "DB1", user "U", password "P" and client name "ND_U" give
            // "X;Database=DB1;User=U;Password=P;Client Name=ND_U". The Client Name part is left
            // out while no name has been accepted.
            return sSqlServer_i + ";Database=" + sDatabase_p + ";User=" + sSqlUser_i + ";Password=" + sSqlPasswort_i +
                (sSqlBaseClientName_i != "" ? ";Client Name=" + sSqlBaseClientName_i : "");
        }
        /// <summary>
        /// Logs a customer in by an access code (nModus_i 1: the code of an order): connects as
        /// the standard database user to the database named (or the only one) and checks that
        /// the code belongs to an order not yet invoiced. 0 done, 6 the database refused the
        /// connection, 7 the code is unknown or its order invoiced. The web session is not signed
        /// in: the free user reaches only the access-code list.
        /// </summary>
        public virtual SalDecimal LoginFree(fcLoginFree cLogin_p)
        {
            LoginFreeContext ctx = new LoginFreeContext(this);
            ctx.cLogin_p = cLogin_p;
            ctx.cSql_f = new fcSqlHandle();
            if (!bInitialized)
                Init();
            // Cleared first, so any return below other than 0 leaves the user not free.
            bFreeUser_i = false;
            // Unlike Login this connects as SYSADM with the standard password, and only the main
            // connection string is rebuilt.
            sSqlDatabase_i = cLogin_p.sDatabase_i != "" ? Flat.Sal.StrUpperX(cLogin_p.sDatabase_i) : GetOneDatabase();
            sSqlUser_i = "SYSADM";
            sSqlPasswort_i = GetSqlPasswortStandard();
            sConnectionString_i = ConnectionString(sSqlDatabase_i);
            try
            {
                ctx.cSql_f.GetHandle();
            }
            catch (SalSqlException)
            {
                return 6L;
            }
            try
            {
                CurrentSession.sErrorSql = "SELECT\tC.TYP, C.ID, A.DAT_RECHNUNG\r\nFROM\tSYSADM.M11FREE_CODES C\r\nJOIN\tSYSADM.A21AUFTRAGKOPF A ON A.AUFNR = C.ID\r\nWHERE\tC.CODE = :cLogin_p.sCode_i\r\nINTO\t:nTyp_f, :nId_f, :dRechnung_f";
                ExecuteSql(ctx.cSql_f, CurrentSession.sErrorSql, ctx, 10082L);
                // Checked in order, stopping at the first failure: a mode other than 1 fails
                // before any fetch; then no row, a type other than 6 or a set invoice date each
                // give 7.
                if (cLogin_p.nModus_i != 1 || !FetchSql(ctx.cSql_f, ref ctx.nInd_f, ctx, 10082L) || ctx.nTyp_f != 6 || ctx.dRechnung_f != SalDate.Null)
                    return 7L;
            }
            finally
            {
                // Closes the connection after both outcomes of the check.
                ctx.cSql_f.Disconnect();
            }
            bFreeUser_i = true;
            return 0L;
        }
        /// <summary>1 when the user sees the addresses of all field services (right 176), else 0.</summary>
        public virtual SalDecimal RechtAlleADienste() { return bAlleADienste_i ? 1L : 0L; }
        /// <summary>1 when the user sees all areas (right 175), else 0.</summary>
        public virtual SalDecimal RechtAlleBereiche() { return bAlleBereiche_i ? 1L : 0L; }
        /// <summary>
        /// Stores the number as its NSX text; GetProfileNumberDB turns it back with ToNumber.
        /// </summary>
        public virtual bool SetProfileNumberDB(String sSection_p, String sEntry_p, SalDecimal nValue_p, String sFileName_p, SalDecimal nHKey_p)
        {
            return SetProfileStringDB(sSection_p, sEntry_p, GlobalDefinitions.NSX(nValue_p), sFileName_p, nHKey_p);
        }
        /// <summary>
        /// Keeps a setting of the user in the profile database (the counterpart of
        /// GetProfileStringDB, with its preconditions): the entry is replaced and committed.
        /// </summary>
        public virtual bool SetProfileStringDB(String sSection_p, String sEntry_p, String sValue_p, String sFileName_p, SalDecimal nHKey_p)
        {
            ProfileWriteContext ctx = new ProfileWriteContext(this);
            // Section, entry and file name are uppercased as in GetProfileStringDB, so both
            // address the same row whatever case the caller uses.
            ctx.sSection_p = Flat.Sal.StrUpperX(sSection_p);
            ctx.sEntry_p = Flat.Sal.StrUpperX(sEntry_p);
            ctx.sValue_p = sValue_p;
            ctx.sFileName_p = Flat.Sal.StrUpperX(sFileName_p);
            ctx.nHKey_p = nHKey_p;
            ctx.cSqlProfile_f = new fcSqlHandle();
            ctx.cSqlProfile_f.SetProfile();
            // Nothing is written before login, with an empty key part, or for any HKEY other than
            // 1.
            if (nSqlBearbeiterID_i == SalDecimal.Null || ctx.sSection_p == "" || ctx.sEntry_p == "" || ctx.sFileName_p == "" || (long)ctx.nHKey_p != 1L)
                return false;
            ctx.nUserID_f = nSqlBearbeiterID_i;
            // The delete and the insert use the same key, so deleting first leaves at most one row
            // per key and replaces an existing value.
            string sKey_l = "HKEY = :nHKey_p AND\r\n\tUSER_ID = :nUserID_f" +
                " AND\r\n\tSECTION = :sSection_p AND\r\n\tENTRY = :sEntry_p AND\r\n\tFILENAME = :sFileName_p";
            CurrentSession.sErrorSql = "DELETE FROM\tSYSADM.S11FIRMA_PROFILE\r\nWHERE\t" + sKey_l;
            bool bOk_l = ExecuteSql(ctx.cSqlProfile_f, CurrentSession.sErrorSql, ctx, 10004L);
            CurrentSession.sErrorSql = "INSERT INTO\tSYSADM.S11FIRMA_PROFILE\r\n\t( HKEY, USER_ID, SECTION, ENTRY, FILENAME, VALUE )\r\nVALUES\t( :nHKey_p, :nUserID_f, :sSection_p, :sEntry_p, :sFileName_p, :sValue_p )";
            // When the delete failed, && skips the insert and the result stays false.
            bOk_l = bOk_l && ExecuteSql(ctx.cSqlProfile_f, CurrentSession.sErrorSql, ctx, 10004L);
            try
            {
                // The commit is attempted in any case; a commit error is reported under 10004 and
                // makes the result false.
                Flat.Sql.Commit(ctx.cSqlProfile_f.GetHandle(), true);
            }
            catch (SalSqlException)
            {
                GlobalDefinitions.Fehler(10004L);
                bOk_l = false;
            }
            ctx.cSqlProfile_f.Disconnect();
            return bOk_l;
        }

        /// <summary>
        /// Open-mode flags for SalFile.Open, combined with OR: OF_Write | OF_Append is 1 | 3 = 3,
        /// OF_Write | OF_Create is 1 | 4096 = 4097.
        /// </summary>
        private const long OF_Write = 1L;
        private const long OF_Append = 3L;
        private const long OF_Delete = 512L;
        private const long OF_Create = 4096L;
        private const long OF_Exist = 16384L;

        private IfcSystem root;
        public fcSystem() : base() { root = this; }
        public fcSystem(IfcSystem alternateRoot) : base() { root = alternateRoot; }

        /// <summary>
        /// Static: shared by every fcSystem in the process, unlike the instance fields that Init
        /// fills, so after one Init any instance's Login or LoginFree skips Init.
        /// </summary>
        public static bool bInitialized = false;

        /* Membervariablen */
        public string sConnectionString_i = string.Empty;
        public string sConnectionStringProfile_i = string.Empty;
        public string sConnectionStringDateiarchiv_i = string.Empty;
        public string sConnectionStringMemo_i = string.Empty;
        public string sDateiarchivClient_i = string.Empty;
        public string sDateiarchivServer_i = string.Empty;
        public string sDateiarchivSession_i = string.Empty;
        public string sDir_i = string.Empty;
        public string sFirmaName1_i = string.Empty;
        public string sFirmaName2_i = string.Empty;
        public string sFirmaName3_i = string.Empty;
        public string sFirmaOrt_i = string.Empty;
        public string sFirmaPLZ_i = string.Empty;
        public string sFirmaStrasse_i = string.Empty;
        public string sMailBetreffVk_i = string.Empty;
        public string sMailBetreffEk_i = string.Empty;
        public string sMailBetreffVgIntern_i = string.Empty;
        public string sMailBetreffVgExtern_i = string.Empty;
        /// <summary>
        /// Sparse: slot n holds the text of right n when the user has that right, as filled by
        /// GetRollen and tested by Recht.
        /// </summary>
        public SalArray<string> sRollen_i = new SalArray<string>(new Bounds(0L, 2147483648L));
        public string sSqlBearbeiter_i = string.Empty;
        public string sSqlDatabase_i = string.Empty;
        public string sSqlDateiarchivDatabase_i = string.Empty;
        public string sSqlIni_i = string.Empty;
        public string sSqlPasswort_i = string.Empty;
        public string sSqlProfileDatabase_i = string.Empty;
        public string sSqlUser_i = string.Empty;
        public string sSqlServer_i = string.Empty;
        public string sSqlMemoDatabase_i = string.Empty;
        public string sSqlArchivDatabases_i = string.Empty;
        public string sSqlBaseClientName_i = string.Empty;
        public string sUserID_i = string.Empty;
        public string sBearbeiterBereich_i = string.Empty;
        /// <summary>
        /// Field-service texts of the employee from index 0, filled at login by
        /// PopulateBearbieterADienste.
        /// </summary>
        public SalArray<string> sBearbeiterADienste_i = new SalArray<string>(new Bounds(0L, 2147483648L));
        public SalDecimal nHandleAnzahl_i = default(SalDecimal);
        /// <summary>
        /// IDs of the licensed modules, filled by GetModule and searched by Modul.
        /// </summary>
        public SalNumericArray<SalDecimal> nModule_i = new SalNumericArray<SalDecimal>(new Bounds(0L, 2147483648L));
        /// <summary>
        /// Set by Login and cleared again when CheckTime refuses; the profile methods return early
        /// while it is Null.
        /// </summary>
        public SalDecimal nSqlBearbeiterID_i = default(SalDecimal);
        public SalDecimal nStation_i = default(SalDecimal);
        public bool bElriliaIntern_i = false;
        public bool bConnectProfile_i = false;
        public bool bConnectDateiarchiv_i = false;
        public bool bPopulatedWaehrungen_i = false;
        public bool bAlleBereiche_i = false;
        public bool bAlleADienste_i = false;
        public bool bFreeUser_i = false;
        public fcConfig cConfig_i = new fcConfig();
        /// <summary>
        /// Filled by Login from the SqlArchivDatabases setting; ConnectHandleDateiarchivJahrgang
        /// searches it by year.
        /// </summary>
        public SalArray<fcDatebase> cArchivDatabases_i = new SalArray<fcDatebase>(new Vallara.TD.Runtime.SalSystem.Bounds(0L, 2147483648L));
        public fcDateiarchivRegisterList cDateiarchivRegister_i = new fcDateiarchivRegisterList();
        public fcKalenderFilter cKalenderFilter_i = new fcKalenderFilter();
        /// <summary>
        /// Loaded once by PopulateWaehrungen, with the standard currency at index 0.
        /// </summary>
        public SalArray<fcWaehrung> cWaehrungen_i = new SalArray<fcWaehrung>(new Vallara.TD.Runtime.SalSystem.Bounds(0L, 2147483648L));

        /// <summary>
        /// The session's global state as Globals; each method stores its SQL text in sErrorSql
        /// before running it.
        /// </summary>
        private static Globals CurrentSession
        {
            get { return (Globals)(object)GlobalSessionState.Get; }
        }

        /// <summary>
        /// Prepares and runs the statement on the handle's connection, binding its :names through
        /// the context. A SalSqlException is reported through Fehler with the given number and
        /// turned into false, so callers only see the result.
        /// </summary>
        private static bool ExecuteSql(fcSqlHandle cSql_p, string sSql_p, IVariableLookup cContext_p, decimal nFehler_p)
        {
            try
            {
                SqlHandle hSql_f = cSql_p.GetHandle();
                SqlStatement cStatement_f = new SqlStatement(true);
                cStatement_f.SQLStatement = sSql_p;
                return Flat.Sql.PrepareAndExecute(hSql_f, cStatement_f, new SalContext(cContext_p), true);
            }
            catch (SalSqlException)
            {
                GlobalDefinitions.Fehler(nFehler_p);
                return false;
            }
        }

        /// <summary>
        /// Fetches the next row into the context's INTO variables. Both the end of the result and
        /// an SQL error (which is reported) give false, so a while loop over it stops in either
        /// case.
        /// </summary>
        private static bool FetchSql(fcSqlHandle cSql_p, ref SalDecimal nInd_p, IVariableLookup cContext_p, decimal nFehler_p)
        {
            try
            {
                return Flat.Sql.FetchNext(cSql_p.GetHandle(), ref nInd_p, new SalContext(cContext_p), true);
            }
            catch (SalSqlException)
            {
                GlobalDefinitions.Fehler(nFehler_p);
                return false;
            }
        }

        /* Memberfunktionen */
        public virtual bool CheckTime(fcSqlHandle cSql_p)
        {
            // Turns today's weekday number into one bit and allows the login when an activity row
            // of type 2, whose VON to BIS span contains the current time, has that bit set in its
            // TAGE mask.
            CheckTimeContext ctx = new CheckTimeContext(this);
            ctx.cSql_p = cSql_p;
            ctx.nTage_f = default(SalDecimal);
            ctx.nTag_f = default(SalDecimal);
            ctx.nInd_f = default(SalDecimal);
            // Weekday numbers 0 to 6 each map to one bit: 2 to 64, 3 to 32, 4 to 16, 5 to 8, 6 to
            // 4, 0 to 2 and 1 to 1; any other value refuses at once.
            switch (SalLong.ToLong(SalDate.WeekdayNum((SalDate)DateTime.Now)))
            {
                case 2L:
                    ctx.nTag_f = 64L;
                    break;
                case 3L:
                    ctx.nTag_f = 32L;
                    break;
                case 4L:
                    ctx.nTag_f = 16L;
                    break;
                case 5L:
                    ctx.nTag_f = 8L;
                    break;
                case 6L:
                    ctx.nTag_f = 4L;
                    break;
                case 0L:
                    ctx.nTag_f = 2L;
                    break;
                case 1L:
                    ctx.nTag_f = 1L;
                    break;
                default:
                    return false;
            }
            CurrentSession.sErrorSql = "SELECT\tTAGE\r\nFROM\tSYSADM.O1_ACTIVITY\r\nWHERE\tVON < SYSTIME AND SYSTIME < BIS AND\r\n\tTYP = 2\r\nINTO\t:nTage_f ";
            // A failed query refuses the login.
            if (!ExecuteSql(ctx.cSql_p, CurrentSession.sErrorSql, ctx, 10049L))
                return false;
            while (FetchSql(ctx.cSql_p, ref ctx.nInd_f, ctx, 10049L))
            {
                // Example: TAGE 65 is 64 + 1 and allows the days numbered 2 and 1; with today
                // numbered 3 (bit 32), 65 & 32 = 0 and the next row is tried.
                if (((long)ctx.nTage_f & (long)ctx.nTag_f) != 0L)
                    return true;
            }
            // No row, no row with today's bit, or a fetch error all give false.
            return false;
        }
        public virtual SalDecimal ConnectHandle(ref SqlHandle hSql_p, bool bPreserve_p, bool bAutoCommit_p)
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            // Uses the main connection string from Login or LoginFree; the Memo, Dateiarchiv and
            // Profile variants below differ only in the string they pass.
            return Flat.Sql.ConnectDotNet(ref hSql_p, sConnectionString_i, "System.Data.SqlClient", 9L, true);
        }
        public virtual SalDecimal ConnectHandleMemo(ref SqlHandle hSql_p, bool bPreserve_p, bool bAutoCommit_p)
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            return Flat.Sql.ConnectDotNet(ref hSql_p, sConnectionStringMemo_i, "System.Data.SqlClient", 9L, true);
        }
        public virtual SalDecimal ConnectHandleDateiarchiv(ref SqlHandle hSql_p, bool bPreserve_p, bool bAutoCommit_p)
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            return Flat.Sql.ConnectDotNet(ref hSql_p, sConnectionStringDateiarchiv_i, "System.Data.SqlClient", 9L, true);
        }
        public virtual SalDecimal ConnectHandleDateiarchivJahrgang(ref SqlHandle hSql_p, SalDecimal nJahrgang_p, bool bPreserve_p, bool bAutoCommit_p)
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            SalDecimal nInd1_f = default(SalDecimal);
            SalDecimal nDatenbank1_f = default(SalDecimal);
            string sConnectionStringDateiarchivJahrgang1_f = string.Empty;
            sConnectionStringDateiarchivJahrgang1_f = string.Empty;
            nInd1_f = 0L;
            // The upper bound is -1 when no archive database was configured, so the loop doesn't
            // run.
            Flat.Sal.ArrayGetUpperBound(cArchivDatabases_i, 1L, ref nDatenbank1_f);
            while ((nInd1_f <= nDatenbank1_f))
            {
                // The first entry with that year wins.
                if ((nJahrgang_p == cArchivDatabases_i[(int)nInd1_f].nJahrgang_i))
                {
                    sConnectionStringDateiarchivJahrgang1_f = cArchivDatabases_i[(int)nInd1_f].sConnectionString_i;
                    break;
                }
                nInd1_f = nInd1_f + 1L;
            }
            // A year with no entry returns 0 without attempting a connection.
            if (sConnectionStringDateiarchivJahrgang1_f == "")
                return 0L;
            return Flat.Sql.ConnectDotNet(ref hSql_p, sConnectionStringDateiarchivJahrgang1_f, "System.Data.SqlClient", 9L, true);
        }
        public virtual SalDecimal ConnectHandleProfile(ref SqlHandle hSql_p, bool bPreserve_p, bool bAutoCommit_p)
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            return Flat.Sql.ConnectDotNet(ref hSql_p, sConnectionStringProfile_i, "System.Data.SqlClient", 9L, true);
        }
        public virtual SalDecimal DeleteDateiarchivSessions()
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            DeleteSessionsContext ctx = new DeleteSessionsContext(this);
            ctx.sSession_f = string.Empty;
            ctx.cSqlSelect_f = new fcSqlHandle();
            ctx.cSqlUpdate_f = new fcSqlHandle();
            ctx.nInd_f = default(SalDecimal);
            ctx.sFile_f = string.Empty;
            ctx.cFile_f = 0;
            // The select runs on its own preserving handle while the deletes go through a second,
            // auto-committing handle, so the open result set and the deletes don't share a handle.
            ctx.cSqlSelect_f.SetPreserve(true);
            ctx.cSqlUpdate_f.SetAutoCommit(true);
            // Selects sessions whose LAST_USED is older than the fixed margin;
            // GetDateiarchivSession sets LAST_USED to the current time on each call, so sessions
            // still in use are not selected.
            CurrentSession.sErrorSql = "SELECT\tSESSION\r\nFROM\tSYSADM.S11DATEIARCHIV_SESSION\r\nWHERE\tLAST_USED < SYSDATETIME - 0.013888\r\nINTO\t:sSession_f ";
            ExecuteSql(ctx.cSqlSelect_f, CurrentSession.sErrorSql, ctx, 10050L);
            while (FetchSql(ctx.cSqlSelect_f, ref ctx.nInd_f, ctx, 10050L))
            {
                if (ctx.sSession_f != "")
                {
                    // Same folder path that GetDateiarchivSession creates: sDir_i, a backslash,
                    // the server part and the session ID. The wildcard open with OF_Delete removes
                    // the files in it.
                    ctx.sFile_f = sDir_i + "\\" + sDateiarchivServer_i + ctx.sSession_f + "\\*.*";
                    SalFile.Open(ref ctx.cFile_f, ctx.sFile_f, OF_Delete);
                    ctx.sFile_f = sDir_i + "\\" + sDateiarchivServer_i + ctx.sSession_f;
                    // The row is deleted only when the folder could be removed, so a session whose
                    // folder remains is selected again on the next run.
                    if (SalFile.RemoveDirectory(ctx.sFile_f))
                    {
                        CurrentSession.sErrorSql = "DELETE FROM\tSYSADM.S11DATEIARCHIV_SESSION\r\nWHERE\tSESSION = :sSession_f ";
                        ExecuteSql(ctx.cSqlUpdate_f, CurrentSession.sErrorSql, ctx, 10051L);
                    }
                }
            }
            ctx.cSqlSelect_f.Disconnect();
            ctx.cSqlUpdate_f.Disconnect();
            return _FC_ReturnValue_p;
        }
        public virtual SalDecimal FileRename(string sOld_p, string sNew_p)
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            int hFile1_f = 0;
            hFile1_f = 0;
            // The rename is done as copy and then delete. Copy overwrites an existing target, and
            // the source is only removed through the OF_Delete open, once the copy succeeded.
            if (SalFile.Copy(sOld_p, sNew_p, true))
                SalFile.Open(ref hFile1_f, sOld_p, OF_Delete);
            return _FC_ReturnValue_p;
        }
        public virtual bool GetElriliaIntern() { return bElriliaIntern_i; }
        /// <summary>
        /// Builds a quoted, comma-separated list, e.g. { "A", "", "B" } gives "'A', 'B'"; an empty
        /// array gives "".
        /// </summary>
        public virtual string GetBearbeiterADienste()
        {
            string sReturn1_f = string.Empty;
            SalDecimal nInd1_f = default(SalDecimal);
            SalDecimal nMaxInd1_f = default(SalDecimal);
            Flat.Sal.ArrayGetUpperBound(sBearbeiterADienste_i, 1L, ref nMaxInd1_f);
            while ((nInd1_f <= nMaxInd1_f))
            {
                if ((sBearbeiterADienste_i[(int)nInd1_f] != ""))
                {
                    if ((sReturn1_f != ""))
                        sReturn1_f = sReturn1_f + ", ";
                    sReturn1_f = sReturn1_f + "'" + sBearbeiterADienste_i[(int)nInd1_f] + "'";
                }
                nInd1_f = nInd1_f + 1L;
            }
            return sReturn1_f;
        }
        public virtual string GetDateiarchivSession()
        {
            const string sZeichen1_f = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            DateiarchivSessionContext ctx = new DateiarchivSessionContext(this);
            ctx.sPath_f = string.Empty;
            ctx.nCount_f = default(SalDecimal);
            ctx.nRandom_f = default(SalDecimal);
            ctx.bExists_f = false;
            ctx.cSql_f = new fcSqlHandle();
            // The ID is created once per instance and reused, so later calls only refresh the same
            // row and folder.
            if (sDateiarchivSession_i == "")
            {
                using (RandomNumberGenerator cRandom1_f = RandomNumberGenerator.Create())
                {
                    byte[] aByte1_f = new byte[1];
                    // Loops until 20 characters are accepted, however many bytes are rejected.
                    while (ctx.nCount_f < 20L)
                    {
                        cRandom1_f.GetBytes(aByte1_f);
                        // Bytes 252 to 255 are discarded: 252 is 7 × 36, so the remaining 0 to 251
                        // map evenly onto the 36 characters through the modulo; e.g. byte 40 gives
                        // 40 % 36 = 4, the character "E".
                        if (aByte1_f[0] >= 252)
                            continue;
                        ctx.nRandom_f = aByte1_f[0] % 36;
                        sDateiarchivSession_i += sZeichen1_f.Substring((int)ctx.nRandom_f, 1);
                        ctx.nCount_f = ctx.nCount_f + 1L;
                    }
                }
            }
            CurrentSession.sErrorSql = "SELECT\tLAST_USED\r\nFROM\tSYSADM.S11DATEIARCHIV_SESSION\r\nWHERE\tSESSION = :sDateiarchivSession_i ";
            SqlStatement cStatement1_f = new SqlStatement(true);
            cStatement1_f.SQLStatement = CurrentSession.sErrorSql;
            // Checks for the row: an existing one gets LAST_USED set to the current time, a new ID
            // gets a row inserted. Either way the session drops out of DeleteDateiarchivSessions'
            // selection for now.
            SqlHandle.Exists(cStatement1_f, ref ctx.bExists_f, new SalContext(ctx));
            if (ctx.bExists_f)
            {
                CurrentSession.sErrorSql = "UPDATE\tSYSADM.S11DATEIARCHIV_SESSION\r\nSET\tLAST_USED = SYSDATETIME\r\nWHERE\tSESSION = :sDateiarchivSession_i ";
                ExecuteSql(ctx.cSql_f, CurrentSession.sErrorSql, ctx, 10045L);
            }
            else
            {
                CurrentSession.sErrorSql = "INSERT INTO\tSYSADM.S11DATEIARCHIV_SESSION\r\n\t( SESSION, LAST_USED )\r\nVALUES\t( :sDateiarchivSession_i, SYSDATETIME ) ";
                ExecuteSql(ctx.cSql_f, CurrentSession.sErrorSql, ctx, 10046L);
            }
            ctx.cSql_f.Disconnect();
            // The folder that DeleteDateiarchivSessions later empties and removes.
            ctx.sPath_f = sDir_i + "\\" + sDateiarchivServer_i + sDateiarchivSession_i;
            SalFile.CreateDirectory(ctx.sPath_f);
            return sDateiarchivSession_i;
        }
        /// <summary>
        /// Returns only the first line of the company name.
        /// </summary>
        public virtual string GetFirmaKurz()
        {
            string _FC_ReturnValue_p = "";
            string sReturn1_f = string.Empty;
            sReturn1_f = string.Empty;
            return sFirmaName1_i;
        }
        /// <summary>
        /// Joins the non-empty name lines with spaces and adds the town after a comma; e.g. "A",
        /// "", "C" and town "X" give "A C, X", and a town alone gives "X" with no comma.
        /// </summary>
        public virtual string GetFirmaLang()
        {
            string _FC_ReturnValue_p = "";
            string sReturn1_f = string.Empty;
            sReturn1_f = string.Empty;
            if ((sFirmaName1_i != ""))
            {
                if ((sReturn1_f != ""))
                    sReturn1_f = sReturn1_f + " ";
                sReturn1_f = sReturn1_f + sFirmaName1_i;
            }
            if ((sFirmaName2_i != ""))
            {
                if ((sReturn1_f != ""))
                    sReturn1_f = sReturn1_f + " ";
                sReturn1_f = sReturn1_f + sFirmaName2_i;
            }
            if ((sFirmaName3_i != ""))
            {
                if ((sReturn1_f != ""))
                    sReturn1_f = sReturn1_f + " ";
                sReturn1_f = sReturn1_f + sFirmaName3_i;
            }
            if ((sFirmaOrt_i != ""))
            {
                if ((sReturn1_f != ""))
                    sReturn1_f = sReturn1_f + ", ";
                sReturn1_f = sReturn1_f + sFirmaOrt_i;
            }
            return sReturn1_f;
        }
        public virtual fcKalenderFilter GetKalenderFilter() { fcKalenderFilter _FC_ReturnValue_p = null; return cKalenderFilter_i; }
        public virtual string GetSqlPasswortStandard() { string _FC_ReturnValue_p = "";
            return "<standard-sql-password>";
        }
        public virtual string GetProfileStringDB(string sSection_p, string sEntry_p, string sDefault_p, string sFileName_p, SalDecimal nHKey_p)
        {
            ProfileStringContext ctx = new ProfileStringContext(this);
            ctx.sSection_p = sSection_p;
            ctx.sEntry_p = sEntry_p;
            ctx.sDefault_p = sDefault_p;
            ctx.sFileName_p = sFileName_p;
            ctx.nHKey_p = nHKey_p;
            ctx.nInd_f = default(SalDecimal);
            ctx.nUserID_f = default(SalDecimal);
            ctx.sValue_f = string.Empty;
            ctx.sErrorSql_f = string.Empty;
            ctx.cSqlProfile_f = new fcSqlHandle();
            ctx.cSqlProfile_f.SetProfile();
            // Before login, or with any empty key part or a Null HKEY, the default comes back
            // without a query.
            if (nSqlBearbeiterID_i == SalDecimal.Null)
                return ctx.sDefault_p;
            if (ctx.sSection_p == "")
                return ctx.sDefault_p;
            if (ctx.sEntry_p == "")
                return ctx.sDefault_p;
            if (ctx.sFileName_p == "")
                return ctx.sDefault_p;
            if (ctx.nHKey_p == SalDecimal.Null)
                return ctx.sDefault_p;
            // Only HKEY 1 is supported; it selects the rows of the logged-in employee.
            switch ((long)ctx.nHKey_p)
            {
                case 1L:
                    ctx.nUserID_f = nSqlBearbeiterID_i;
                    break;
                default:
                    return ctx.sDefault_p;
            }
            // Uppercasing matches the form that SetProfileStringDB stores.
            ctx.sSection_p = Flat.Sal.StrUpperX(ctx.sSection_p);
            ctx.sEntry_p = Flat.Sal.StrUpperX(ctx.sEntry_p);
            ctx.sFileName_p = Flat.Sal.StrUpperX(ctx.sFileName_p);
            // HKEY and USER_ID are written into the statement as text; section, entry and file
            // name are bound.
            ctx.sErrorSql_f = "SELECT\tVALUE\r\nFROM\tSYSADM.S11FIRMA_PROFILE\r\nWHERE\tHKEY = " + GlobalDefinitions.NSX(ctx.nHKey_p) +
                " AND\r\n\tUSER_ID = " + GlobalDefinitions.NSX(ctx.nUserID_f) +
                " AND\r\n\tSECTION = :sSection_p AND\r\n\tENTRY = :sEntry_p AND\r\n\tFILENAME = :sFileName_p\r\nINTO\t:sValue_f";
            ExecuteSql(ctx.cSqlProfile_f, ctx.sErrorSql_f, ctx, 10000L);
            // No row, or a fetch error, gives the default.
            if (!FetchSql(ctx.cSqlProfile_f, ref ctx.nInd_f, ctx, 10000L))
                ctx.sValue_f = ctx.sDefault_p;
            ctx.cSqlProfile_f.Disconnect();
            return ctx.sValue_f;
        }
        /// <summary>
        /// Stores each right the employee has, through a group or directly, at its own index as
        /// text, e.g. right 175 puts "175" in slot 175. The UNION drops a right that comes from
        /// both sources.
        /// </summary>
        public virtual SalArray<string> GetRollen(fcSqlHandle cSql_p)
        {
            RollenContext ctx = new RollenContext(this);
            ctx.cSql_p = cSql_p;
            ctx.sRollen_f = new SalArray<string>(new Vallara.TD.Runtime.SalSystem.Bounds(0L, 2147483648L));
            ctx.nRecht_f = default(SalDecimal);
            ctx.nInd_f = default(SalDecimal);
            CurrentSession.sErrorSql = "SELECT\tDISTINCT RECHT\r\nFROM\tSYSADM.S11FIRMA_GRECHTE\r\nWHERE\tGRUPPE IN (\tSELECT\tGRUPPE\r\n\t\t\tFROM\tSYSADM.S11FIRMA_MGRUPPEN\r\n\t\t\tWHERE\tMITARB = :nSqlBearbeiterID_i)\r\nUNION\r\nSELECT\tRECHT\r\nFROM\tSYSADM.S11FIRMA_MRECHTE\r\nWHERE\tMITARB = :nSqlBearbeiterID_i\r\nINTO\t:nRecht_f";
            ExecuteSql(ctx.cSql_p, CurrentSession.sErrorSql, ctx, 10001L);
            while (FetchSql(ctx.cSql_p, ref ctx.nInd_f, ctx, 10001L))
            {
                ctx.sRollen_f[(int)ctx.nRecht_f] = GlobalDefinitions.NSX(ctx.nRecht_f);
            }
            return ctx.sRollen_f;
        }
        public virtual SalDecimal GetModule(fcSqlHandle cSql_p)
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            ModuleContext ctx = new ModuleContext(this);
            ctx.cSql_p = cSql_p;
            ctx.nCount_f = default(SalDecimal);
            ctx.bOK_f = false;
            ctx.sFreischaltung_f = string.Empty;
            ctx.nID_f = default(SalDecimal);
            ctx.nInd_f = default(SalDecimal);
            // Resets the list before reading; module IDs are then stored from index 0 in ID order.
            Flat.Sal.ArraySetUpperBound(nModule_i, 1L, 0L);
            CurrentSession.sErrorSql = "SELECT\tID, FREISCHALTUNG2\r\nFROM\tS11FIRMA_MODULE\r\nWHERE\tFREISCHALTUNG2 IS NOT NULL\r\nORDER BY ID\r\nINTO\t:nID_f, :sFreischaltung_f";
            ExecuteSql(ctx.cSql_p, CurrentSession.sErrorSql, ctx, 10002L);
            while (FetchSql(ctx.cSql_p, ref ctx.nInd_f, ctx, 10002L))
            {
                // Rows with an empty FREISCHALTUNG2 are skipped; the query already leaves out Null
                // ones.
                if (ctx.sFreischaltung_f != "")
                    ctx.bOK_f = true;
                else
                {
                    ctx.bOK_f = false;
                }
                if (ctx.bOK_f)
                {
                    nModule_i[(int)ctx.nCount_f] = ctx.nID_f;
                    ctx.nCount_f = ctx.nCount_f + 1L;
                }
            }
            return _FC_ReturnValue_p;
        }
        /// <summary>
        /// Delegates to the register list loaded at login.
        /// </summary>
        public virtual fcDateiarchivRegister IsDateiarchivRegister(string sRegister_p)
        {
            fcDateiarchivRegister _FC_ReturnValue_p = null;
            return cDateiarchivRegister_i.IsRegister(sRegister_p);
        }
        /// <summary>
        /// Only signs out of the web session; fields, connection strings and rights keep their
        /// values.
        /// </summary>
        public virtual SalDecimal Logout()
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            Flat.Sal.SalWebLogout();
            return _FC_ReturnValue_p;
        }
        public virtual bool Modul(SalDecimal nModul_p)
        {
            SalDecimal nMaxInd1_f = default(SalDecimal);
            SalDecimal nInd1_f = default(SalDecimal);
            bool bReturn_f = false;
            nMaxInd1_f = 0L;
            nInd1_f = 0L;
            // A module number of zero or less is rejected at once; otherwise nModule_i is searched
            // from index 0.
            if (!(nModul_p > 0L))
                return 0L != 0;
            Flat.Sal.ArrayGetUpperBound(nModule_i, 1L, ref nMaxInd1_f);
            while ((nInd1_f <= nMaxInd1_f))
            {
                if ((nModule_i[(int)nInd1_f] == nModul_p))
                {
                    return 1L != 0;
                }
                nInd1_f = nInd1_f + 1L;
            }
            return 0L != 0;
        }
        /// <summary>
        /// Same preconditions and key handling as GetProfileStringDB. Once past them the result is
        /// true whatever the delete and commit did; their errors are only reported through Fehler.
        /// </summary>
        public virtual bool ProfileDeleteDB(string sSection_p, string sEntry_p, string sFileName_p, SalDecimal nHKey_p)
        {
            ProfileDeleteContext ctx = new ProfileDeleteContext(this);
            ctx.sSection_p = sSection_p;
            ctx.sEntry_p = sEntry_p;
            ctx.sFileName_p = sFileName_p;
            ctx.nHKey_p = nHKey_p;
            ctx.nUserID_f = default(SalDecimal);
            ctx.cSqlProfile_f = new fcSqlHandle();
            ctx.cSqlProfile_f.SetProfile();
            if (nSqlBearbeiterID_i == SalDecimal.Null)
                return false;
            if (ctx.sSection_p == "")
                return false;
            if (ctx.sEntry_p == "")
                return false;
            if (ctx.sFileName_p == "")
                return false;
            if (ctx.nHKey_p == SalDecimal.Null)
                return false;
            switch ((long)ctx.nHKey_p)
            {
                case 1L:
                    ctx.nUserID_f = nSqlBearbeiterID_i;
                    break;
                default:
                    return false;
            }
            ctx.sSection_p = Flat.Sal.StrUpperX(ctx.sSection_p);
            ctx.sEntry_p = Flat.Sal.StrUpperX(ctx.sEntry_p);
            ctx.sFileName_p = Flat.Sal.StrUpperX(ctx.sFileName_p);
            // ToStrX with 0 decimals puts HKEY and USER_ID into the text as whole numbers.
            CurrentSession.sErrorSql = "DELETE FROM\tSYSADM.S11FIRMA_PROFILE\r\nWHERE\tHKEY = " + SalNumber.ToStrX(ctx.nHKey_p, 0L) +
                " AND\r\n\tUSER_ID = " + SalNumber.ToStrX(ctx.nUserID_f, 0L) +
                " AND\r\n\tSECTION = :sSection_p AND\r\n\tENTRY = :sEntry_p AND\r\n\tFILENAME = :sFileName_p";
            ExecuteSql(ctx.cSqlProfile_f, CurrentSession.sErrorSql, ctx, 10005L);
            try
            {
                Flat.Sql.Commit(ctx.cSqlProfile_f.GetHandle(), true);
            }
            catch (SalSqlException)
            {
                GlobalDefinitions.Fehler(10005L);
            }
            ctx.cSqlProfile_f.Disconnect();
            return true;
        }
        /// <summary>
        /// Appends to sDir_i\name.txt, creating the file when it is missing; each entry is a
        /// timestamp line, the text and an empty line. Returns false when the file can't be opened.
        /// </summary>
        public virtual bool Protokol(string sText_p, string sFileName_p)
        {
            bool _FC_ReturnValue_p = false;
            int hFile1_f = 0;
            string sFile1_f = string.Empty;
            bool bFile1_f = false;
            hFile1_f = 0;
            sFile1_f = string.Empty;
            bFile1_f = false;
            sFile1_f = sDir_i + "\\" + sFileName_p + ".txt";
            if (SalFile.Open(ref hFile1_f, sFile1_f, OF_Exist))
                bFile1_f = SalFile.Open(ref hFile1_f, sFile1_f, OF_Write | OF_Append);
            else
            {
                bFile1_f = SalFile.Open(ref hFile1_f, sFile1_f, OF_Write | OF_Create);
            }
            if (bFile1_f)
            {
                SalFile.PutStr(hFile1_f, GlobalDefinitions.SalDateToStrX((SalDate)DateTime.Now));
                SalFile.PutStr(hFile1_f, sText_p);
                SalFile.PutStr(hFile1_f, "");
                SalFile.Close(hFile1_f);
                return 1L != 0;
            }
            else
            {
                return 0L != 0;
            }
        }
        /// <summary>
        /// Writes only when Debug.txt already exists; unlike the other logs it never creates the
        /// file. Each line starts with database and user, and bTime_p adds a timestamp line first.
        /// </summary>
        public virtual bool ProtokolDebug(string sText_p, bool bTime_p)
        {
            bool _FC_ReturnValue_p = false;
            int hFile1_f = 0;
            string sFile1_f = string.Empty;
            bool bFile1_f = false;
            hFile1_f = 0;
            sFile1_f = string.Empty;
            bFile1_f = false;
            sFile1_f = sDir_i + "\\" + "Debug.txt";
            if (SalFile.Open(ref hFile1_f, sFile1_f, OF_Exist))
                bFile1_f = SalFile.Open(ref hFile1_f, sFile1_f, OF_Write | OF_Append);
            if (bFile1_f)
            {
                if (bTime_p == true)
                    SalFile.PutStr(hFile1_f, sSqlDatabase_i + " " + sSqlBearbeiter_i + " " + GlobalDefinitions.SalDateToStrX((SalDate)DateTime.Now));
                SalFile.PutStr(hFile1_f, sSqlDatabase_i + " " + sSqlBearbeiter_i + " " + sText_p);
                SalFile.Close(hFile1_f);
                return 1L != 0;
            }
            else
            {
                return 0L != 0;
            }
        }
        /// <summary>
        /// Appends one line to error.txt, creating the file when needed; timestamp and text are
        /// joined with no separator.
        /// </summary>
        public virtual bool ProtokolError(string sText_p)
        {
            bool _FC_ReturnValue_p = false;
            int hFile1_f = 0;
            string sFile1_f = string.Empty;
            bool bFile1_f = false;
            hFile1_f = 0;
            sFile1_f = string.Empty;
            bFile1_f = false;
            sFile1_f = sDir_i + "\\" + "error.txt";
            if (SalFile.Open(ref hFile1_f, sFile1_f, OF_Exist))
                bFile1_f = SalFile.Open(ref hFile1_f, sFile1_f, OF_Write | OF_Append);
            else
            {
                bFile1_f = SalFile.Open(ref hFile1_f, sFile1_f, OF_Write | OF_Create);
            }
            if (bFile1_f)
            {
                SalFile.PutStr(hFile1_f, GlobalDefinitions.SalDateToStrX((SalDate)DateTime.Now) + sText_p);
                SalFile.Close(hFile1_f);
                return 1L != 0;
            }
            else
            {
                return 0L != 0;
            }
        }
        public virtual SalDecimal PopulateWaehrungen()
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            WaehrungenContext ctx = new WaehrungenContext(this);
            ctx.nId_f = default(SalDecimal);
            ctx.nInd_f = default(SalDecimal);
            ctx.nWaehrung_f = default(SalDecimal);
            ctx.sName_f = string.Empty;
            ctx.sZeichen_f = string.Empty;
            ctx.sIsoCode_f = string.Empty;
            ctx.cSql_f = new fcSqlHandle();
            // Loaded once per instance: later calls return 1 at once, the first returns 0.
            if (bPopulatedWaehrungen_i)
                return 1L;
            // Blocked currencies are left out; ORDER BY 5 DESC puts rows with the standard flag
            // first, then sorts by name, which GetWaehrung relies on for its fallback.
            CurrentSession.sErrorSql = "SELECT\tID, BEZ, WAEHRUNG, ISO_CODE, @NULLVALUE( KZ_STANDARD, 0 )\r\nFROM\tSYSADM.S41WAEHRUNG\r\nWHERE\t@NULLVALUE( KZ_GESPERRT, 0 ) = 0\r\nORDER BY 5 DESC, 2\r\nINTO\t:nId_f, :sName_f, :sZeichen_f, :sIsoCode_f ";
            ExecuteSql(ctx.cSql_f, CurrentSession.sErrorSql, ctx, 10048L);
            while (FetchSql(ctx.cSql_f, ref ctx.nInd_f, ctx, 10048L))
            {
                cWaehrungen_i[(int)ctx.nWaehrung_f] = new fcWaehrung();
                cWaehrungen_i[(int)ctx.nWaehrung_f].Init(ctx.nId_f, ctx.sName_f, ctx.sZeichen_f, ctx.sIsoCode_f);
                ctx.nWaehrung_f = ctx.nWaehrung_f + 1L;
            }
            ctx.cSql_f.Disconnect();
            bPopulatedWaehrungen_i = true;
            return _FC_ReturnValue_p;
        }
        public virtual SalDecimal PopulateBearbieterADienste()
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            ADiensteContext ctx = new ADiensteContext(this);
            ctx.cSql_f = new fcSqlHandle();
            ctx.nInd_f = default(SalDecimal);
            ctx.nCount_f = default(SalDecimal);
            ctx.sADienst_f = string.Empty;
            ctx.nCount_f = 0L;
            // Emptied first, so a second login doesn't keep the previous employee's entries.
            Flat.Sal.ArraySetUpperBound(sBearbeiterADienste_i, 1L, -1L);
            // Only non-blocked entries with a non-empty text that belong to the logged-in
            // employee.
            CurrentSession.sErrorSql = "SELECT\tTXT\r\nFROM\tSYSADM.S41ADIENST\r\nWHERE\t@NULLVALUE( KZ_GESPERRT, 0 ) = 0 AND\r\n\tMITARBEITER_FIRMA = :nSqlBearbeiterID_i AND\r\n\t@LENGTH( TXT ) > 0\r\nINTO\t:sADienst_f ";
            ExecuteSql(ctx.cSql_f, CurrentSession.sErrorSql, ctx, 10079L);
            while (FetchSql(ctx.cSql_f, ref ctx.nInd_f, ctx, 10079L))
            {
                sBearbeiterADienste_i[(int)ctx.nCount_f] = ctx.sADienst_f;
                ctx.nCount_f = ctx.nCount_f + 1L;
            }
            ctx.cSql_f.Disconnect();
            return _FC_ReturnValue_p;
        }
        public virtual bool Recht(SalDecimal nRecht_p)
        {
            bool _FC_ReturnValue_p = false;
            // True only when that slot holds its own number as text, e.g. Recht(175) needs
            // sRollen_i[175] == "175"; slots GetRollen never filled fail the test.
            if ((sRollen_i[(int)nRecht_p] == GlobalDefinitions.NSX(nRecht_p)))
                return 1L != 0;
            return _FC_ReturnValue_p;
        }
        /// <summary>
        /// Only the configuration is reset; login state and loaded lists stay.
        /// </summary>
        public virtual SalDecimal Reset()
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            cConfig_i.Reset();
            return _FC_ReturnValue_p;
        }
        public virtual SalDecimal TestArchivDB(SalDecimal nJahr_p)
        {
            SalDecimal _FC_ReturnValue_p = 0L;
            bool bKey1_f = false;
            bool bData1_f = false;
            SalDecimal nAnzahl1_f = default(SalDecimal);
            SalDecimal nCurrentDatabase1_f = default(SalDecimal);
            SalDecimal nDatabase1_f = default(SalDecimal);
            bKey1_f = false;
            bData1_f = false;
            if ((nJahr_p == -1L))
            {
            }
            return _FC_ReturnValue_p;
        }

        /// <summary>
        /// Each nested context holds one method's parameters and locals as public fields, so
        /// SalContext can bind the statement's :names to them. The base receives this fcSystem,
        /// which supplies names the context doesn't declare.
        /// </summary>
        private class ClientNameContext : SalFunctionContext
        {
            public string sSqlBaseClientName_p;
            public string sSqlBaseClientName_f;
            public SalDecimal nDummy_f;
            public fcSqlHandle cSql_f;
            public ClientNameContext(IVariableLookup pCtx) : base(pCtx) { }
        }
        /// <summary>
        /// nTage_f receives each row's TAGE value and nTag_f holds today's bit.
        /// </summary>
        private class CheckTimeContext : SalFunctionContext
        {
            public fcSqlHandle cSql_p;
            public SalDecimal nTage_f;
            public SalDecimal nTag_f;
            public SalDecimal nInd_f;
            public CheckTimeContext(IVariableLookup pCtx) : base(pCtx) { }
        }
        private class DeleteSessionsContext : SalFunctionContext
        {
            public string sSession_f;
            public fcSqlHandle cSqlSelect_f;
            public fcSqlHandle cSqlUpdate_f;
            public SalDecimal nInd_f;
            public string sFile_f;
            public int cFile_f;
            public DeleteSessionsContext(IVariableLookup pCtx) : base(pCtx) { }
        }
        private class DateiarchivSessionContext : SalFunctionContext
        {
            public string sPath_f;
            public SalDecimal nCount_f;
            public SalDecimal nRandom_f;
            public bool bExists_f;
            public fcSqlHandle cSql_f;
            public DateiarchivSessionContext(IVariableLookup pCtx) : base(pCtx) { }
        }
        private class ProfileStringContext : SalFunctionContext
        {
            public string sSection_p;
            public string sEntry_p;
            public string sDefault_p;
            public string sFileName_p;
            public SalDecimal nHKey_p;
            public SalDecimal nInd_f;
            public SalDecimal nUserID_f;
            public string sValue_f;
            public string sErrorSql_f;
            public fcSqlHandle cSqlProfile_f;
            public ProfileStringContext(IVariableLookup pCtx) : base(pCtx) { }
        }
        private class RollenContext : SalFunctionContext
        {
            public fcSqlHandle cSql_p;
            public SalArray<string> sRollen_f;
            public SalDecimal nRecht_f;
            public SalDecimal nInd_f;
            public RollenContext(IVariableLookup pCtx) : base(pCtx) { }
        }
        private class ModuleContext : SalFunctionContext
        {
            public fcSqlHandle cSql_p;
            public SalDecimal nCount_f;
            public bool bOK_f;
            public string sFreischaltung_f;
            public SalDecimal nID_f;
            public SalDecimal nInd_f;
            public ModuleContext(IVariableLookup pCtx) : base(pCtx) { }
        }
        /// <summary>
        /// Login's statement binds :sAnmeldename_p and fills nID_f and nReturn_f by these names.
        /// </summary>
        private class LoginContext : SalFunctionContext
        {
            public string sDatenbank_p;
            public string sAnmeldename_p;
            public string sPasswort_p;
            public bool bReturn_f;
            public SalDecimal nCount_f;
            public SalDecimal nID_f;
            public SalDecimal nInd_f;
            public SalDecimal nJahrgang_f;
            public SalDecimal nMax_f;
            public SalDecimal nReturn_f;
            public SalDecimal nSize_f;
            public SalDecimal nZeichen_f;
            public string sSqlBaseClientName_f;
            public string sDatabase_f;
            public string sLine_f;
            public string sPasswort_f;
            public int hFile_f;
            public fcSqlHandle cSql_f;
            public LoginContext(IVariableLookup pCtx) : base(pCtx) { }
        }
        private class LoginFreeContext : SalFunctionContext
        {
            public fcLoginFree cLogin_p;
            public SalDecimal nTyp_f;
            public SalDecimal nId_f;
            public fcSqlHandle cSql_f;
            public SalDecimal nInd_f;
            public SalDate dRechnung_f;
            public int hFile_f;
            public string sLine_f;
            public LoginFreeContext(IVariableLookup pCtx) : base(pCtx) { }
        }
        private class ProfileDeleteContext : SalFunctionContext
        {
            public string sSection_p;
            public string sEntry_p;
            public string sFileName_p;
            public SalDecimal nHKey_p;
            public SalDecimal nUserID_f;
            public fcSqlHandle cSqlProfile_f;
            public ProfileDeleteContext(IVariableLookup pCtx) : base(pCtx) { }
        }
        private class WaehrungenContext : SalFunctionContext
        {
            public SalDecimal nId_f;
            public SalDecimal nInd_f;
            public SalDecimal nWaehrung_f;
            public string sName_f;
            public string sZeichen_f;
            public string sIsoCode_f;
            public fcSqlHandle cSql_f;
            public WaehrungenContext(IVariableLookup pCtx) : base(pCtx) { }
        }
        private class ADiensteContext : SalFunctionContext
        {
            public fcSqlHandle cSql_f;
            public SalDecimal nInd_f;
            public SalDecimal nCount_f;
            public string sADienst_f;
            public ADiensteContext(IVariableLookup pCtx) : base(pCtx) { }
        }
        /// <summary>
        /// Bound by name in SetProfileStringDB's delete and insert, e.g. :nHKey_p and :sValue_p.
        /// </summary>
        private class ProfileWriteContext : SalFunctionContext
        {
            public string sSection_p;
            public string sEntry_p;
            public string sValue_p;
            public string sFileName_p;
            public SalDecimal nHKey_p;
            public SalDecimal nUserID_f;
            public SalDecimal nInd_f;
            public fcSqlHandle cSqlProfile_f;
            public ProfileWriteContext(IVariableLookup pCtx) : base(pCtx) { }
        }
    }
}
