/*
 * Declares an authenticated service class marked as a page without a master page. It has no web
 * methods, only the root reference that its constructors set to the instance itself or to a
 * supplied IMainAuswertungen.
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
  [global::Vallara.TD.Runtime.Web.PageTypeAttribute(PageTypes.PageWithoutMaster)]
  public class MainAuswertungen: SalWebService, IMainAuswertungen 
  {
    private IMainAuswertungen root;
    public MainAuswertungen () { root = this; }
    public MainAuswertungen (IMainAuswertungen alternateRoot) { root = alternateRoot; }
  }
}
