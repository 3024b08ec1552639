/*
 * Declares an authenticated service class with no web methods. It holds only the root reference,
 * which its two constructors set to the instance itself or to a supplied IMainAdressen.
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
  public class MainAdressen: SalWebService, IMainAdressen 
  {
    private IMainAdressen root;
    public MainAdressen () { root = this; }
    public MainAdressen (IMainAdressen alternateRoot) { root = alternateRoot; }
  }
}
