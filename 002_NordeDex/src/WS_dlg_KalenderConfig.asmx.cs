/*
 * Stores the calendar view chosen in a dialog in the session's calendar configuration. The value
 * goes unchanged to SetKalenderAnsicht, and the method answers true once that call returns.
 */
using System.Web.Services;
using System.Web.Script.Services;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
    /// <summary>
    /// Summary description for dlgKalenderConfig
    /// </summary>
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [ScriptService]
    [GenerateScriptType(typeof(SalDecimal))]
    [GenerateScriptType(typeof(SalDate))]
    [WebService(Namespace = "NordeDex")]
    public class dlgKalenderConfig : SalWebService, IdlgKalenderConfig
    {
        /// <summary>
        /// Set by the constructors to this instance or to the IdlgKalenderConfig passed in.
        /// </summary>
        private IdlgKalenderConfig root;

        public dlgKalenderConfig()
        {
            root = this;
        }
        public dlgKalenderConfig(IdlgKalenderConfig alternateRoot)
        {
            root = alternateRoot;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual bool oChangeKalenderAnsicht(SalDecimal nMonat_p)
        {
            bool bResult_l = false;

            (GlobalSessionState.Get as Globals).cSystem_g.cConfig_i.cKalenderConfig_i.SetKalenderAnsicht(nMonat_p);
            // The value true is set without reading anything back; if the setter throws, the
            // exception reaches the caller.
            bResult_l = true;

            return bResult_l;
        }
    }
}
