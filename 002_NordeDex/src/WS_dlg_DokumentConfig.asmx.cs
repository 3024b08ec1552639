/*
 * Switches two price-display settings in the session's document configuration from a dialog. Both
 * methods pass the flag straight to a setter on cSystem_g.cConfig_i.cDokumentConfig_i and answer
 * true once that setter returns. If the setter throws, the exception reaches the caller instead of
 * false.
 */
using System.Web.Services;
using System.Web.Script.Services;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
    /// <summary>
    /// Summary description for dlgDokumentConfig
    /// </summary>
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [ScriptService]
    [GenerateScriptType(typeof(SalDecimal))]
    [GenerateScriptType(typeof(SalDate))]
    [WebService(Namespace = "NordeDex")]
    public class dlgDokumentConfig : SalWebService, IdlgDokumentConfig
    {
        /// <summary>
        /// Set by the constructors to this instance or to the IdlgDokumentConfig passed in.
        /// </summary>
        private IdlgDokumentConfig root;

        public dlgDokumentConfig()
        {
            root = this;
        }
        public dlgDokumentConfig(IdlgDokumentConfig alternateRoot)
        {
            root = alternateRoot;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual bool oChangePrieseShowStandard(bool bSet_p)
        {
            bool bResult_l = false;

            (GlobalSessionState.Get as Globals).cSystem_g.cConfig_i.cDokumentConfig_i.SetPreiseShowStandard(bSet_p);
            // The value true only means the setter returned; it is not read back from the
            // configuration.
            bResult_l = true;

            return bResult_l;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual bool oChangePrieseShow(bool bSet_p)
        {
            bool bResult_l = false;

            (GlobalSessionState.Get as Globals).cSystem_g.cConfig_i.cDokumentConfig_i.SetPreiseShow(bSet_p);
            // As above, true is not checked against the stored setting.
            bResult_l = true;

            return bResult_l;
        }
    }
}
