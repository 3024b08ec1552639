/*
 * Handles sign-in. Unlike the data services, this class has no authentication attribute and its
 * methods do not call CheckSecurity. oLogin passes the database, user name and password to the
 * session's global system object and logs the outcome. It returns the string "0" on success, or
 * otherwise a German message for the numeric code. oTest returns fixed text, and oGetOneDatabase
 * passes through the system object's database name.
 */
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
  [global::System.Web.Script.Services.ScriptService()]
  [global::System.Web.Script.Services.GenerateScriptType(typeof(SalDecimal))]
  [global::System.Web.Script.Services.GenerateScriptType(typeof(SalDate))]
  [global::System.Web.Services.WebServiceBinding(ConformsTo=global::System.Web.Services.WsiProfiles.BasicProfile1_1)]
  [global::System.Web.Services.WebServiceAttribute(Namespace="NordeDex")]
  [global::Vallara.TD.Runtime.Web.PageTypeAttribute(PageTypes.Page)]
  public class Login: SalWebService, ILogin 
  {
    private ILogin root;
    public Login () { root = this; }
    public Login (ILogin alternateRoot) { root = alternateRoot; }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual string oLogin(string sDatenbank_p, string sNutzer_p, string sPasswort_p)
    {
      Vallara.TD.Runtime.SalSystem.SalDecimal loginResult;
      string message;
      loginResult = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
      message = string.Empty;
      // Login returns a SalDecimal code. A value of 0 means success, and any other code selects a
      // message below.
      loginResult = ((Globals)GlobalSessionState.Get).cSystem_g.Login(sDatenbank_p, sNutzer_p, sPasswort_p);
      string result;
      if (loginResult == (SalNumber) 0)
      {
        ((Globals)GlobalSessionState.Get).cSystem_g.Protokol("Anmeldung erfolgreich\r\nDatenbank: " + ((Globals)GlobalSessionState.Get).cSystem_g.sSqlDatabase_i + "\r\nAnmeldename: " + ((Globals)GlobalSessionState.Get).cSystem_g.sSqlBearbeiter_i, "Protokol");
        ((Globals)GlobalSessionState.Get).cSystem_g.ProtokolDebug("Login done", (SalLogic) false);
        ((Globals)GlobalSessionState.Get).cSystem_g.ProtokolDebug("Login done", (SalLogic) false);
        // On success the string "0" is returned instead of a message, so any other returned text
        // is an error message.
        result = "0";
      }
      else
      {
        ((Globals)GlobalSessionState.Get).cSystem_g.Protokol("Anmeldung fehlgeschlagen (" + GlobalDefinitions.NSX(loginResult) + ")\r\nDatenbank: " + ((Globals)GlobalSessionState.Get).cSystem_g.sSqlDatabase_i + "\r\nAnmeldename: " + ((Globals)GlobalSessionState.Get).cSystem_g.sSqlBearbeiter_i, "Protokol");
        ((Globals)GlobalSessionState.Get).cSystem_g.ProtokolDebug("Login failed (" + GlobalDefinitions.NSX(loginResult) + ")", (SalLogic) false);
        // The code is cast through decimal to long for the switch. Codes 6 and 7 give the
        // invalid-credentials text, 1 the no-password text and 14 the outside-activity-time text.
        // Any other code, for example 9, gives the generic text followed by NSX of 9.
        switch ((long) ((decimal) loginResult))
        {
          case 0:
            message = "0";
            break;
          case 1:
            message = "Es wurde kein Passwort eingegeben.";
            break;
          case 6:
          case 7:
            message = "Anmeldedaten sind ungültig.";
            break;
          case 14:
            message = "Sie versuchen sich außerhalb der Aktivitätszeit von NordeDex anzumelden.";
            break;
          default:
            message = "Es ist ein Fehler bei der Anmeldung aufgetreten. Fehlernummer: " + GlobalDefinitions.NSX(loginResult);
            break;
        }

        result = message;
      }

      return result;
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual string oTest()
    {
      // Returns a fixed reply without a security check or any session data.
      return "Test Erfolgreich";
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual string oGetOneDatabase()
    {
      // Returns the result of the system object's GetOneDatabase unchanged.
      return ((Globals)GlobalSessionState.Get).cSystem_g.GetOneDatabase();
    }
  }
}
