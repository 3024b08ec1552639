/*
 * Returns company data and its employee list as JSON to authenticated callers holding the "3"
 * authorization attribute. Each method calls CheckSecurity, creates a fresh domain object and has
 * it load the data. oGetMitarbeiter returns a newly created array filled by GetMitarbeiterListe.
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
  [global::Vallara.TD.Runtime.Web.AuthorizeAttribute("3")]
  public class Firma: SalWebService, IFirma 
  {
    private IFirma root;
    public Firma () { root = this; }
    public Firma (IFirma alternateRoot) { root = alternateRoot; }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual fcFirma oGetFirma()
    {
      CheckSecurity();
      fcFirma firma;
      firma = new fcFirma();
      // GetFirma loads into the new object, which is then returned.
      firma.GetFirma();
      return firma;
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual SalArray<fcFirmaMitarbeiter> oGetMitarbeiter()
    {
      CheckSecurity();
      global::Vallara.TD.Runtime.SalSystem.SalArray<fcFirmaMitarbeiter> mitarbeiterListe;
      fcFirmaMitarbeiter mitarbeiter;
      mitarbeiterListe = new global::Vallara.TD.Runtime.SalSystem.SalArray<fcFirmaMitarbeiter>(new global::Vallara.TD.Runtime.SalSystem.Bounds(0,2147483648L));
      mitarbeiter = new fcFirmaMitarbeiter();
      // As in DokumentTickerAuswahl, Clear runs before loading. Here, though, no ID is set and no
      // rights are checked, so the list is always loaded with the flag false.
      mitarbeiter.Clear();
      mitarbeiter.GetMitarbeiterListe(mitarbeiterListe, (SalLogic) false);
      return mitarbeiterListe;
    }
  }
}
