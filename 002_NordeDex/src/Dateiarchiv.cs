/*
 * Returns the file list for an archive reference as JSON to authenticated callers. oGetDateien
 * calls CheckSecurity, then creates a result array and a fresh fcDateiarchiv. That object loads
 * entries for the client's fcDateiarchivRef into the array, which is returned unchanged.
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
  public class Dateiarchiv: SalWebService, IDateiarchiv 
  {
    /// <summary>
    /// The constructors set this to the instance itself or to a supplied IDateiarchiv
    /// implementation.
    /// </summary>
    private IDateiarchiv root;
    public Dateiarchiv () { root = this; }
    public Dateiarchiv (IDateiarchiv alternateRoot) { root = alternateRoot; }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual SalArray<fcDateiarchiv> oGetDateien(fcDateiarchivRef cRef_p)
    {
      CheckSecurity();
      global::Vallara.TD.Runtime.SalSystem.SalArray<fcDateiarchiv> dateien;
      fcDateiarchiv archiv;
      dateien = new global::Vallara.TD.Runtime.SalSystem.SalArray<fcDateiarchiv>(new global::Vallara.TD.Runtime.SalSystem.Bounds(0,2147483648L));
      archiv = new fcDateiarchiv();
      // The call receives the reference, the result array and the flag true. The array returned
      // below is the same object passed in here.
      archiv.GetDateien(cRef_p, dateien, (SalLogic) true);
      return dateien;
    }
  }
}
