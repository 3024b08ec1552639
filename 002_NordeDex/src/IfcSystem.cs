/*
 * Declares the largest contract here, which extends IVarLookupFunClass and holds no logic of its
 * own. Its members return SalDecimal, bool, String, arrays or project types such as fcWaehrung,
 * fcKalenderFilter and fcDateiarchivRegister. Several take an fcSqlHandle, so callers need such an
 * object before calling them.
 */
using System;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Wpf;
using Vallara.TD.Runtime.Wpf.Controls;
using Vallara.TD.Runtime.Wpf.Mail;
using System.Windows;
using Vallara.TD.Reporting;
using Vallara.TD.Runtime.ErrorDialog.View;
using Vallara.TD.Runtime.ErrorDialog.View.MessageBox;
namespace NordeDex
{
  public interface IfcSystem : IVarLookupFunClass
  {
    SalDecimal ChangeSqlIni(SalArray<String> sNewDatabases_p, String sWhenDatabase_p);
    SalDecimal CheckSqlBaseClientName(String sSqlBaseClientName_p);
    bool CheckTime(fcSqlHandle cSql_p);
    /// <summary>
    /// The SqlHandle is passed by ref, so an implementation can assign a new handle that the
    /// caller's variable then holds. All four ConnectHandle variants below share this shape. The
    /// Jahrgang variant adds a SalDecimal before the two flags.
    /// </summary>
    SalDecimal ConnectHandle(ref SqlHandle hSql_p, bool bPreserve_p, bool bAutoCommit_p);
    SalDecimal ConnectHandleMemo(ref SqlHandle hSql_p, bool bPreserve_p, bool bAutoCommit_p);
    SalDecimal ConnectHandleDateiarchiv(ref SqlHandle hSql_p, bool bPreserve_p, bool bAutoCommit_p);
    SalDecimal ConnectHandleDateiarchivJahrgang(ref SqlHandle hSql_p, SalDecimal nJahrgang_p, bool bPreserve_p, bool bAutoCommit_p);
    SalDecimal ConnectHandleProfile(ref SqlHandle hSql_p, bool bPreserve_p, bool bAutoCommit_p);
    SalDecimal DeleteDateiarchivSessions();
    SalDecimal FileRename(String sOld_p, String sNew_p);
    bool GetElriliaIntern();
    String GetBearbeiterADienste();
    String GetDateiarchivSession();
    String GetFirmaKurz();
    String GetFirmaLang();
    fcKalenderFilter GetKalenderFilter();
    String GetSqlPasswortStandard();
    /// <summary>
    /// GetProfileNumberDB, GetProfileStringDB and their SetProfile*DB counterparts share one
    /// parameter order: section, entry, default or value, file name, then nHKey_p. ProfileDeleteDB
    /// drops the value slot.
    /// </summary>
    SalDecimal GetProfileNumberDB(String sSection_p, String sEntry_p, SalDecimal nDefault_p, String sFileName_p, SalDecimal nHKey_p);
    String GetProfileStringDB(String sSection_p, String sEntry_p, String sDefault_p, String sFileName_p, SalDecimal nHKey_p);
    SalArray<String> GetRollen(fcSqlHandle cSql_p);
    SalDecimal GetModule(fcSqlHandle cSql_p);
    String GetOneDatabase();
    fcWaehrung GetWaehrung(String sZeichen_p);
    bool Init();
    fcDateiarchivRegister IsDateiarchivRegister(String sRegister_p);
    /// <summary>
    /// Login takes three strings, while LoginFree takes a single fcLoginFree object. Both return
    /// SalDecimal, as Logout does.
    /// </summary>
    SalDecimal Login(String sDatenbank_p, String sAnmeldename_p, String sPasswort_p);
    SalDecimal LoginFree(fcLoginFree cLogin_p);
    SalDecimal Logout();
    bool Modul(SalDecimal nModul_p);
    bool ProfileDeleteDB(String sSection_p, String sEntry_p, String sFileName_p, SalDecimal nHKey_p);
    bool Protokol(String sText_p, String sFileName_p);
    bool ProtokolDebug(String sText_p, bool bTime_p);
    bool ProtokolError(String sText_p);
    SalDecimal PopulateWaehrungen();
    SalDecimal PopulateBearbieterADienste();
    bool Recht(SalDecimal nRecht_p);
    SalDecimal RechtAlleADienste();
    SalDecimal RechtAlleBereiche();
    SalDecimal Reset();
    bool SetProfileNumberDB(String sSection_p, String sEntry_p, SalDecimal nValue_p, String sFileName_p, SalDecimal nHKey_p);
    bool SetProfileStringDB(String sSection_p, String sEntry_p, String sValue_p, String sFileName_p, SalDecimal nHKey_p);
    SalDecimal TestArchivDB(SalDecimal nJahr_p);
  }
}
