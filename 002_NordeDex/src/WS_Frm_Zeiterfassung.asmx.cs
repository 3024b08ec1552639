/*
 * Records time-tracking events for the logged-in user and lists today's entries and the internal
 * carriers. Most event methods create an empty fcZeiterfassung, call Save with a fixed negative
 * code and return Save's result unchanged. oProjektStart instead saves the object the client sent,
 * and oFahrtStart first copies the carrier's name into the entry. All three stop methods pass the
 * same code, -13. The lists are filled into fresh arrays: times are filtered by today's date and
 * the session user's ID, carriers by nIntern_i.
 */
using System;
using System.Web.Services;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;
using System.Web.Script.Services;

namespace NordeDex
{
    /// <summary>
    /// Summary description for Zeiterfassung
       /// </summary>
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [ScriptService]
    [RequiresAuthentication]
    [GenerateScriptType(typeof(SalDecimal))]
    [GenerateScriptType(typeof(SalDate))]
    [WebService(Namespace = "NordeDex")]
    public class Zeiterfassung : SalWebService, IZeiterfassung
    {
        /// <summary>
        /// Set by the constructors to this instance or to the IZeiterfassung passed in.
        /// </summary>
        private IZeiterfassung root;

        public Zeiterfassung()
        {
            root = this;
        }
        public Zeiterfassung(IZeiterfassung alternateRoot)
        {
            root = alternateRoot;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual fcPageZeiterfassung oInit()
        {
            CheckSecurity();
            fcPageZeiterfassung cResult_l = null;

            fcPageZeiterfassung fcPageZeiterfassungLocal = new fcPageZeiterfassung();
            // Returns a new page object after Init has filled it.
            fcPageZeiterfassungLocal.Init();

            return fcPageZeiterfassungLocal;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalDecimal oKommen( )
        {
            CheckSecurity();
            SalDecimal nResult_l = new SalDecimal( 0 );

            fcZeiterfassung cZeiterfassungLocal = new fcZeiterfassung();
            // Saves an empty entry with code -11; Save's return value goes straight back to the
            // client.
            nResult_l = cZeiterfassungLocal.Save(new SalDecimal(-11));

            return nResult_l;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalDecimal oProjektStart( fcZeiterfassung cProjekt_p)
        {
            CheckSecurity();
            SalDecimal nResult_l = new SalDecimal( 0 );

            // Saves the object exactly as the request delivered it, with no code argument, so all
            // its fields come from the client.
            nResult_l = cProjekt_p.Save();

            return nResult_l;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalDecimal oProjektStop()
        {
            CheckSecurity();
            SalDecimal nResult_l = new SalDecimal( 0 );

            fcZeiterfassung cZeiterfassungLocal = new fcZeiterfassung();
            // Uses the same code, -13, as oFahrtStop and oPauseStop, so Save receives nothing that
            // tells it which activity ends.
            nResult_l = cZeiterfassungLocal.Save(new SalDecimal(-13));

            return nResult_l;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalDecimal oFahrtStart( fcSpedition cSpedition_p )
        {
            CheckSecurity();
            SalDecimal nResult_l = new SalDecimal( 0 );

            fcZeiterfassung cZeiterfassungLocal = new fcZeiterfassung();
            // Without a carrier nothing is saved and the method returns -1. With one, its sName1_i
            // becomes the entry text and the entry is saved with code -14.
            if ((cSpedition_p != null))
            {
                cZeiterfassungLocal.sText_i = cSpedition_p.sName1_i;
                nResult_l = cZeiterfassungLocal.Save(new SalDecimal(-14));

            }
            else
            {
                nResult_l = new SalDecimal(-1);

            }

            return nResult_l;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalDecimal oFahrtStop()
        {
            CheckSecurity();
            SalDecimal nResult_l = new SalDecimal( 0 );

            fcZeiterfassung cZeiterfassungLocal = new fcZeiterfassung();
            // Same code -13 as the other two stop methods.
            nResult_l = cZeiterfassungLocal.Save(new SalDecimal(-13));

            return nResult_l;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalDecimal oPauseStart()
        {
            CheckSecurity();
            SalDecimal nResult_l = new SalDecimal( 0 );

            fcZeiterfassung cZeiterfassungLocal = new fcZeiterfassung();
            // Saves an empty entry with code -9.
            nResult_l = cZeiterfassungLocal.Save(new SalDecimal(-9));

            return nResult_l;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalDecimal oPauseStop()
        {
            CheckSecurity();
            SalDecimal nResult_l = new SalDecimal( 0 );

            fcZeiterfassung cZeiterfassungLocal = new fcZeiterfassung();
            // Same code -13 as the other two stop methods.
            nResult_l = cZeiterfassungLocal.Save(new SalDecimal(-13));

            return nResult_l;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalDecimal oGehen()
        {
            CheckSecurity();
            SalDecimal nResult_l = new SalDecimal( 0 );

            fcZeiterfassung cZeiterfassungLocal = new fcZeiterfassung();
            // Saves an empty entry with code -12.
            nResult_l = cZeiterfassungLocal.Save(new SalDecimal(-12));

            return nResult_l;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalArray<fcZeiterfassung> oGetZeiten()
        {
            CheckSecurity();
            SalArray<fcZeiterfassung> cResult_l = null;

            SalArray<fcZeiterfassung> aclFcZeiterfassungLocal = new SalArray<fcZeiterfassung>(new Bounds(0, 2147483648L));
            fcZeiterfassung fcZeiterfassungLocal = new fcZeiterfassung();
            // The date is rebuilt from today's year, month and day with hour, minute and second
            // set to 0, so the filter holds today's date at midnight rather than the current time.
            fcZeiterfassungLocal.dDatum_i = SalDate.Construct(new decimal(SalDate.Year((SalDate)DateTime.Now)), new decimal(SalDate.Month((SalDate)DateTime.Now)), new decimal(SalDate.Day((SalDate)DateTime.Now)), new decimal(0), new decimal(0), new decimal(0));
            // The session's user ID limits the list to the calling user's entries.
            fcZeiterfassungLocal.nBearbeiter_i = (GlobalSessionState.Get as Globals).cSystem_g.nSqlBearbeiterID_i;
            fcZeiterfassungLocal.GetZeiten(aclFcZeiterfassungLocal);

            return aclFcZeiterfassungLocal;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalArray<fcSpedition> oGetSpeditionen()
        {
            CheckSecurity();
            SalArray<fcSpedition> cResult_l = null;

            fcSpedition fcSpeditionLocal = new fcSpedition();
            SalArray<fcSpedition> aclSpedition_p = new SalArray<fcSpedition>(new Bounds(0, 2147483648L));
            // Clear runs first, so GetSpeditionen sees nIntern_i at 1 and every other field as
            // Clear left it.
            fcSpeditionLocal.Clear();
            fcSpeditionLocal.nIntern_i = new SalDecimal(1);
            fcSpeditionLocal.GetSpeditionen( aclSpedition_p );

            return aclSpedition_p;
        }
    }
}
