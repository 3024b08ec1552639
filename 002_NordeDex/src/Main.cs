/*
 * Serves start data for the main page as JSON to authenticated callers. oInit creates an
 * fcPageMain, runs its _Init and returns it. oGetToday returns the current date and time after a
 * security check.
 */
using System;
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
  public class Main: SalWebService, IMain 
  {
    private IMain root;
    public Main () { root = this; }
    public Main (IMain alternateRoot) { root = alternateRoot; }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual fcPageMain oInit()
    {
      CheckSecurity();
      fcPageMain page;
      page = new fcPageMain();
      // _Init runs on the new page object before it is sent to the client.
      page._Init();
      return page;
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual SalDate oGetToday()
    {
      CheckSecurity();
      // DateTime.Now reads the server's local clock, not the client's, and is cast to SalDate.
      return (SalDate) DateTime.Now;
    }
  }
}
