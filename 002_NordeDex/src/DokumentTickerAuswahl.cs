/*
 * Supplies the selection data for ticker settings as JSON: a newly initialised fcTicker, the
 * employees to choose from, and the list of areas. Access requires authentication and the "156"
 * authorization attribute. The employee list depends on the user's rights. When
 * GlobalDefinitions.Recht grants 157, the list is loaded with the flag true. Otherwise the
 * employee object first receives the session's nSqlBearbeiterID_i, and the list is then loaded
 * with the flag false.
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
  [global::Vallara.TD.Runtime.Web.RequiresAuthenticationAttribute()]
  [global::Vallara.TD.Runtime.Web.AuthorizeAttribute("156")]
  public class DokumentTickerAuswahl: SalWebService, IDokumentTickerAuswahl 
  {
    private IDokumentTickerAuswahl root;
    public DokumentTickerAuswahl () { root = this; }
    public DokumentTickerAuswahl (IDokumentTickerAuswahl alternateRoot) { root = alternateRoot; }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual fcTicker oInitTicker(fcFirmaMitarbeiter cMitarbeiter_p)
    {
      CheckSecurity();
      fcTicker ticker;
      ticker = new fcTicker();
      // Init prepares the new ticker before it is returned to the client.
      ticker.Init();
      return ticker;
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual SalArray<fcFirmaMitarbeiter> oInitMitarbeiter()
    {
      CheckSecurity();
      global::Vallara.TD.Runtime.SalSystem.SalArray<fcFirmaMitarbeiter> mitarbeiterListe;
      fcFirmaMitarbeiter mitarbeiter;
      mitarbeiterListe = new global::Vallara.TD.Runtime.SalSystem.SalArray<fcFirmaMitarbeiter>(new global::Vallara.TD.Runtime.SalSystem.Bounds(0,2147483648L));
      mitarbeiter = new fcFirmaMitarbeiter();
      // Clear resets the employee object before an ID may be set on it and the list is loaded.
      mitarbeiter.Clear();
      // With right 157 no ID is set, and the list is loaded with the flag true.
      if (GlobalDefinitions.Recht((decimal) 157)) mitarbeiter.GetMitarbeiterListe(mitarbeiterListe, (SalLogic) true);
      else
      {
        // The session's editor ID must be set before the call below, so the flag-false load runs
        // for that ID.
        mitarbeiter.nID_i = ((Globals)GlobalSessionState.Get).cSystem_g.nSqlBearbeiterID_i;
        mitarbeiter.GetMitarbeiterListe(mitarbeiterListe, (SalLogic) false);
      }

      return mitarbeiterListe;
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual SalArray<fcBereich> oInitBereich()
    {
      CheckSecurity();
      fcBereich bereich;
      global::Vallara.TD.Runtime.SalSystem.SalArray<fcBereich> bereiche;
      bereich = new fcBereich();
      bereiche = new global::Vallara.TD.Runtime.SalSystem.SalArray<fcBereich>(new global::Vallara.TD.Runtime.SalSystem.Bounds(0,2147483648L));
      // The areas are loaded with the flag true into the new array, and that array is returned.
      bereich.GetBereiche(bereiche, (SalLogic) true);
      return bereiche;
    }
  }
}
