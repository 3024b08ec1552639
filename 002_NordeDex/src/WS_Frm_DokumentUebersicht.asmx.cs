/*
 * Returns to an authenticated client, as JSON, the document headers that match a filter object the
 * client sends. The filter object runs the lookup itself and fills a fresh array, and that array
 * is returned as it is.
 */
using System.Web.Services;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
    /// <summary>
    /// Zusammenfassungsbeschreibung für DokumentUebersicht
       /// </summary>
    [System.Web.Script.Services.ScriptService]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.GenerateScriptType(typeof(SalDecimal))]
    [System.Web.Script.Services.GenerateScriptType(typeof(SalDate))]
    [RequiresAuthentication]
    [WebService(Namespace = "NordeDex")]
    public class DokumentUebersicht : SalWebService, IDokumentUebersicht
    {
        /// <summary>
        /// Set by the constructors to this instance or to the IDokumentUebersicht passed in.
        /// </summary>
        private IDokumentUebersicht root;

        public DokumentUebersicht()
        {
            root = this;
        }
        public DokumentUebersicht(IDokumentUebersicht alternateRoot)
        {
            root = alternateRoot;
        }

        [WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public virtual SalArray<fcDokumentKopf> oGetDokumente(fcDokumentKopf cDokument_p)
        {
            CheckSecurity();
            SalArray<fcDokumentKopf> cResult_l = null;

            SalArray<fcDokumentKopf> acLocal = new SalArray<fcDokumentKopf>(new Bounds(0, 2147483648L));
            // The second argument is null here, while the free login service passes the login
            // object it has just checked.
            cDokument_p.GetDokumente( acLocal, null );

            return acLocal;
        }
    }
}
