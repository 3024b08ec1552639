/*
 * Declares Logout with base class e and ILogout. It has no web methods and no authentication
 * attribute, only the root field and two constructors.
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
  public class Logout: e, ILogout 
  {
    /// <summary>
    /// The constructors set this to the instance itself or to a supplied ILogout implementation.
    /// </summary>
    private ILogout root;
    public Logout () { root = this; }
    public Logout (ILogout alternateRoot) { root = alternateRoot; }
  }
}
