/*
 * Serves ticker data as JSON to authenticated callers holding the "156" authorization attribute.
 * Both methods run Populate on the fcTickerParameter sent by the client. oPopulateParameter
 * returns the whole object. oPopulateDokumente returns only its cTickerDokumente_i array, which
 * lets a caller that needs only the document list skip the other parameter fields.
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
  public class DokumentTicker: SalWebService, IDokumentTicker 
  {
    private IDokumentTicker root;
    public DokumentTicker () { root = this; }
    public DokumentTicker (IDokumentTicker alternateRoot) { root = alternateRoot; }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual fcTickerParameter oPopulateParameter(fcTickerParameter cTickerParameter_p)
    {
      CheckSecurity();
      // Populate fills the client's object in place, and that object is what comes back.
      cTickerParameter_p.Populate();
      return cTickerParameter_p;
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual SalArray<fcTickerDokument> oPopulateDokumente(fcTickerParameter cTickerParameter_p)
    {
      CheckSecurity();
      cTickerParameter_p.Populate();
      // Only the cTickerDokumente_i member is sent back, as it stands after Populate.
      return cTickerParameter_p.cTickerDokumente_i;
    }
  }
}
