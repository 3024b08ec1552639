/*
 * Declares the web service for the appointment dialog; it offers no web methods, only its two
 * constructors.
 */
using System.Web.Services;
using System.Web.Script.Services;
using Vallara.TD.Runtime.SalSystem;

namespace NordeDex
{
    /// <summary>
    /// Zusammenfassungsbeschreibung für dlgKalenderTermin
       /// </summary>
    [System.Web.Script.Services.ScriptService]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [GenerateScriptType(typeof(SalDecimal))]
    [GenerateScriptType(typeof(SalDate))]
    [WebService(Namespace = "NordeDex")]
    public class dlgKalenderTermin : SalWebService, IdlgKalenderTermin
    {
        /// <summary>
        /// Set by the constructors to this instance or to the IdlgKalenderTermin passed in.
        /// </summary>
        private IdlgKalenderTermin root;

        public dlgKalenderTermin()
        {
            root = this;
        }
        public dlgKalenderTermin(IdlgKalenderTermin alternateRoot)
        {
            root = alternateRoot;
        }
    }
}
