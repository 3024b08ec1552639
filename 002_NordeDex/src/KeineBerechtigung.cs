/*
 * Declares a service class with no web methods. It is marked as a page with a master page and
 * carries no authentication attribute. It holds only the root field and its two constructors.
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
  [global::Vallara.TD.Runtime.Web.PageTypeAttribute(PageTypes.PageWithMaster)]
  public class KeineBerechtigung: SalWebService, IKeineBerechtigung 
  {
    /// <summary>
    /// The constructors set this to the instance itself or to a supplied IKeineBerechtigung
    /// implementation.
    /// </summary>
    private IKeineBerechtigung root;
    public KeineBerechtigung () { root = this; }
    public KeineBerechtigung (IKeineBerechtigung alternateRoot) { root = alternateRoot; }
  }
}
