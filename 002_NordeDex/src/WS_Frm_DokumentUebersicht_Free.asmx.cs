/*
 * Lets a client fetch document headers by sending its own login object instead of relying on an
 * authenticated session. The session's system object checks the login. Only a result of 0 leads to
 * the document lookup; any other result is written to the debug log, and the empty array goes
 * back.
 */
using System.Web.Services;
using System.Web.Script.Services;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
    /// <summary>
    /// Zusammenfassungsbeschreibung für DokumentUebersichtFree
       /// </summary>
    [System.Web.Script.Services.ScriptService]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [GenerateScriptType(typeof(SalDecimal))]
    [GenerateScriptType(typeof(SalDate))]
    [WebService(Namespace = "NordeDex")]
    public class DokumentUebersichtFree : SalWebService, IDokumentUebersichtFree
    {
        private IDokumentUebersichtFree root;

        public DokumentUebersichtFree()
        {
            root = this;
        }
        public DokumentUebersichtFree(IDokumentUebersichtFree alternateRoot)
        {
            root = alternateRoot;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalArray<fcDokumentKopf> oLogin(fcLoginFree cLogin_p)
        {
            SalDecimal nLoginState_l = new SalDecimal( 0 );
            fcDokumentKopf cDocument_l = new fcDokumentKopf();
            // The array is created before the login check, so a failed login still returns an
            // empty array rather than null.
            SalArray<fcDokumentKopf> cResult_l = new SalArray<fcDokumentKopf>( new Bounds( 0, 2147483648L ) );

            // The result is 0 on success, as the test below treats it; any other value counts as a
            // failed login.
            nLoginState_l = (GlobalSessionState.Get as Globals).cSystem_g.LoginFree(cLogin_p);
            if ((nLoginState_l == 0))
            {
                // The login object is passed along as the second argument, so the lookup works
                // with the same credentials that were just accepted.
                cDocument_l.GetDokumente(cResult_l, cLogin_p);
            }
            else
            {
                (GlobalSessionState.Get as Globals).cSystem_g.ProtokolDebug( "Free Connected - Error: " + GlobalDefinitions.NSX(nLoginState_l), false );
            }

            return cResult_l;
        }
    }
}
