/*
 * Exposes the session's configuration to script clients as JSON web methods. Two of them read the
 * country list and the selected formatting country, and the third changes that selection. Each
 * method first runs the base class's security check. It then takes the Globals object from the
 * session state and works on its cSystem_g.cConfig_i, so every call within one session shares the
 * same configuration instance.
 */
using System.Web.Services;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;
using System.Web.Script.Services;

namespace NordeDex
{
    /// <summary>
    /// Summary description for Config
    /// </summary>
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [ScriptService]
    [RequiresAuthentication]
    [GenerateScriptType(typeof(SalDecimal))]
    [GenerateScriptType(typeof(SalDate))]
    [WebService(Namespace = "NordeDex")]
    public class Config : SalWebService, IConfig
    {
        /// <summary>
        /// Holds the IConfig implementation chosen at construction: this instance by default, or
        /// the one passed to the second constructor.
        /// </summary>
        private IConfig root;

        public Config()
        {
            root = this;
        }
        public Config(IConfig alternateRoot)
        {
            root = alternateRoot;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual fcLaender GetLaender()
        {
            CheckSecurity();
            fcLaender cResult_l = null;

            Globals cSystemLocal = (GlobalSessionState.Get as Globals);
            // The list is populated before cLaender_i is read, so the result reflects whatever
            // PopulateLaender has just loaded.
            cSystemLocal.cSystem_g.cConfig_i.PopulateLaender();
            cResult_l = cSystemLocal.cSystem_g.cConfig_i.cLaender_i;

            return cResult_l;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual fcLand GetFormatierungLand()
        {
            CheckSecurity();
            fcLand cResult_l = null;

            Globals cSystemLocal = (GlobalSessionState.Get as Globals);
            // The country list is populated here as well, before cFormatierungLand_i is read, in
            // the same order as GetLaender.
            cSystemLocal.cSystem_g.cConfig_i.PopulateLaender();
            cResult_l = cSystemLocal.cSystem_g.cConfig_i.cFormatierungLand_i;

            return cResult_l;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalDecimal SetFormatierungLand( fcLand cLand_p )
        {
            CheckSecurity();
            // This value is never changed below, so the caller gets 0 whenever SetFormatierungLand
            // returns without throwing.
            SalDecimal nResult_l = new SalDecimal( 0 );

            Globals cSystemLocal = (GlobalSessionState.Get as Globals);
            cSystemLocal.cSystem_g.cConfig_i.SetFormatierungLand(cLand_p);

            return nResult_l;
        }

    }
}
