/*
 * Exposes an authenticated, session-enabled JSON web method that takes uploaded file bytes with a
 * name, type and reference and passes them to fcDateiarchiv.Insert, returning that call's decimal
 * result.
 */
using System.Web.Services;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
    /// <summary>
    /// Zusammenfassungsbeschreibung für DateiarchivUpload
       /// </summary>
    [System.Web.Script.Services.ScriptService]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.GenerateScriptType(typeof(SalDecimal))]
    [System.Web.Script.Services.GenerateScriptType(typeof(SalDate))]
    [RequiresAuthentication]
    [WebService(Namespace = "NordeDex")]
    public class DateiarchivUpload : SalWebService, IDateiarchivUpload
    {
        /// <summary>
        /// Set to this instance by the default constructor, or to the instance passed to the other
        /// constructor.
        /// </summary>
        private IDateiarchivUpload root;

        public DateiarchivUpload()
        {
            root = this;
        }
        public DateiarchivUpload(IDateiarchivUpload alternateRoot)
        {
            root = alternateRoot;
        }

        [WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public virtual SalDecimal oUpload(byte[] binFile_p, string sFileName_p, string sFileType_p, fcDateiarchivRef cRef_p)
        {
            CheckSecurity();
            // Runs only after CheckSecurity returns; the string names the parameter, and ref lets
            // LoadFile replace the array.
            LoadFile("binFile_p", ref binFile_p);
            SalDecimal nResult_l = new SalDecimal( 0 );

            fcDateiarchiv cDateiarchivLocal = new fcDateiarchiv();
            // Replaces the initial zero, so the caller receives exactly what Insert returns.
            nResult_l = cDateiarchivLocal.Insert(binFile_p, sFileName_p, sFileType_p, cRef_p);

            return nResult_l;
        }
    }
}
