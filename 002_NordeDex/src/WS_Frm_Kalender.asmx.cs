/*
 * Serves the calendar page: the period on display, the calendar settings and the appointments for
 * a day. The period is a single fcKalenderZeitraum kept in the session. oGetZeitraumInit sets it,
 * and oGetZeitraumNext and oGetZeitraumPrevious move on from whatever it last held, so their
 * results depend on the calls made before them. nMonat_p selects the month view when it is not 0
 * and the week view when it is 0. Every method that reads or changes the period returns the shared
 * session object itself.
 */
using System;
using System.Web.Services;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;
using System.Web.Script.Services;

namespace NordeDex
{
    /// <summary>
    /// Summary description for Kalender
    /// </summary>
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [ScriptService]
    [RequiresAuthentication]
    [GenerateScriptType(typeof(SalDecimal))]
    [GenerateScriptType(typeof(SalDate))]
    [WebService(Namespace = "NordeDex")]
    public class Kalender : SalWebService, IKalender
    {
		/// <summary>The period (nMonat_p not 0: the month) of the day given, or of today.</summary>
		[WebMethod(EnableSession = true)]
		[ScriptMethod(ResponseFormat = ResponseFormat.Json)]
		public virtual fcKalenderZeitraum oGetZeitraumInit(SalDecimal nMonat_p, SalDate dTag_p)
		{
			CheckSecurity();
			// A null day falls back to today through GetZeitraum with type 0.
			if (dTag_p == SalDate.Null)
				return GetZeitraum(0, nMonat_p);
			cZeitraum.Init(nMonat_p != 0, dTag_p);
			return cZeitraum;
		}
		/// <summary>The period after the one shown last in this session.</summary>
		[WebMethod(EnableSession = true)]
		[ScriptMethod(ResponseFormat = ResponseFormat.Json)]
		public virtual fcKalenderZeitraum oGetZeitraumNext(SalDecimal nMonat_p) { CheckSecurity(); return GetZeitraum(1, nMonat_p); }
		/// <summary>The period before the one shown last in this session.</summary>
		[WebMethod(EnableSession = true)]
		[ScriptMethod(ResponseFormat = ResponseFormat.Json)]
		public virtual fcKalenderZeitraum oGetZeitraumPrevious(SalDecimal nMonat_p) { CheckSecurity(); return GetZeitraum(2, nMonat_p); }

        private IKalender root;

        public Kalender()
        {
            root = this;
        }
        public Kalender(IKalender alternateRoot)
        {
            root = alternateRoot;
        }

        /// <summary>The period shown last, one for each session.</summary>
        public fcKalenderZeitraum cZeitraum => (fcKalenderZeitraum)(Session["cZeitraum"] ?? (Session["cZeitraum"] = new fcKalenderZeitraum()));

        /// <summary>
        /// Computes a new date from dVon_i of the session period. Type 0 means today, 1 the first
        /// of the following month and 2 the first of the preceding month. It then re-initialises
        /// the session object with that date and returns it. Any other type leaves the date as a
        /// new SalDate in month view.
        /// </summary>
        public virtual fcKalenderZeitraum GetZeitraum(SalDecimal nTyp_p, SalDecimal nMonat_p)
        {
            SalDate dDatumAnzeige_l = new SalDate();
            fcKalenderZeitraum cResult_l = null;
            switch ((long)(decimal)nTyp_p)
            {
                case 2:

                    // Example: a period that starts in month 1 of year Y gives the first of month
                    // 12 of Y-1. Any other month m gives the first of month m-1 in the same year.
                    if ((SalDate.Month(cZeitraum.dVon_i) == 1))
                    {
                        dDatumAnzeige_l = SalDate.Construct(new decimal((SalDate.Year(cZeitraum.dVon_i) - 1)), new decimal(12), new decimal(1), new decimal(0), new decimal(0), new decimal(0));

                    }
                    else
                    {
                        dDatumAnzeige_l = SalDate.Construct(new decimal(SalDate.Year(cZeitraum.dVon_i)), new decimal((SalDate.Month(cZeitraum.dVon_i) - 1)), new decimal(1), new decimal(0), new decimal(0), new decimal(0));

                    }

                    break;
                case 0:

                    // Type 0 ignores the stored period and takes the current server time.
                    dDatumAnzeige_l = (SalDate)DateTime.Now;

                    break;
                case 1:

                    // Example: month 12 of year Y rolls over to the first of month 1 of Y+1. Any
                    // other month m gives the first of month m+1 in the same year.
                    if ((SalDate.Month(cZeitraum.dVon_i) == 12))
                    {
                        dDatumAnzeige_l = SalDate.Construct(new decimal((SalDate.Year(cZeitraum.dVon_i) + 1)), new decimal(1), new decimal(1), new decimal(0), new decimal(0), new decimal(0));

                    }
                    else
                    {
                        dDatumAnzeige_l = SalDate.Construct(new decimal(SalDate.Year(cZeitraum.dVon_i)), new decimal((SalDate.Month(cZeitraum.dVon_i) + 1)), new decimal(1), new decimal(0), new decimal(0), new decimal(0));

                    }

                    break;
            }
            // In week view next and previous step a week from the one shown.
            if (nMonat_p == 0 && nTyp_p != 0)
                dDatumAnzeige_l = cZeitraum.dVon_i + (nTyp_p == 1 ? 7 : -7);
            // Init receives true for month view. The initialised object stays in the session, so
            // the next Next or Previous call starts from it.
            cZeitraum.Init(!((decimal)nMonat_p == decimal.Zero), dDatumAnzeige_l);
            cResult_l = cZeitraum;

            return cResult_l;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual fcKalenderConfig oGetConfig()
        {
            CheckSecurity();
            fcKalenderConfig cResult_l = null;

            fcKalenderConfig fcKalenderConfigLocal = new fcKalenderConfig();
            // A new settings object is created and loaded on every call; nothing is cached between
            // requests.
            fcKalenderConfigLocal.Load();

            return fcKalenderConfigLocal;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalArray<fcKalenderTermin> oGetTermine( SalDate dTag_p )
        {
            CheckSecurity();
            SalArray<fcKalenderTermin> cResult_l = null;

            SalArray<fcKalenderTermin> aclFcKalenderTerminLocal = new SalArray<fcKalenderTermin>( new Bounds( 0, 2147483648L ) );
            fcKalenderTermin fcKalenderTerminLocal = new fcKalenderTermin();
            // Populate fills the array passed in with the appointments for dTag_p, and the filled
            // array is returned.
            fcKalenderTerminLocal.Populate(dTag_p, aclFcKalenderTerminLocal );

            return aclFcKalenderTerminLocal;
        }
    }
}
