/*
 * Exposes one JSON web method that returns addresses matching an fcAdresse object sent by the
 * client. The class requires authentication and carries the "3" authorization attribute. The
 * method calls CheckSecurity, creates a new result array, passes it to the incoming object's
 * GetAdressen and returns that same array.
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
  public class AdressenUebersicht: SalWebService, IAdressenUebersicht 
  {
    /// <summary>
    /// The constructors set this to the instance itself or to a supplied IAdressenUebersicht
    /// implementation.
    /// </summary>
    private IAdressenUebersicht root;
    public AdressenUebersicht () { root = this; }
    public AdressenUebersicht (IAdressenUebersicht alternateRoot) { root = alternateRoot; }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual SalArray<fcAdresse> oGetAdressen(fcAdresse cAdresse_p)
    {
      CheckSecurity();
      global::Vallara.TD.Runtime.SalSystem.SalArray<fcAdresse> adressen;
      // The bounds run from 0 to 2147483648L. The same array object is passed to GetAdressen and
      // then returned, so the client receives whatever that call put into it.
      adressen = new global::Vallara.TD.Runtime.SalSystem.SalArray<fcAdresse>(new global::Vallara.TD.Runtime.SalSystem.Bounds(0,2147483648L));
      cAdresse_p.GetAdressen(adressen);
      return adressen;
    }
  }
}
