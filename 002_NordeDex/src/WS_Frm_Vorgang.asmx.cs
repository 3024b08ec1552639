/*
 * Loads a Vorgang record, its address and its archived files for the client, and builds the
 * archive reference and the page data. Each method creates a fresh object, sets its key fields
 * from the arguments and lets that object do the loading, so no state is kept between calls.
 * Besides RequiresAuthentication, the class carries an Authorize attribute, and every method
 * starts with the base class's security check.
 */
using System.Web.Services;
using System.Web.Script.Services;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
    /// <summary>
    /// Summary description for Vorgang
       /// </summary>
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [ScriptService]
    [RequiresAuthentication]
    [GenerateScriptType(typeof(SalDecimal))]
    [GenerateScriptType(typeof(SalDate))]
    [Authorize("75")]
    [WebService(Namespace = "NordeDex")]
    public class Vorgang : SalWebService, IVorgang
    {
        /// <summary>
        /// Set by the constructors to this instance or to the IVorgang passed in.
        /// </summary>
        private IVorgang root;

        public Vorgang()
        {
            root = this;
        }
        public Vorgang(IVorgang alternateRoot)
        {
            root = alternateRoot;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual fcVorgang oPopulate(SalDecimal nID_p, SalDecimal nAdressID_p, SalDecimal nAdressTyp_p )
        {
            CheckSecurity();
            fcVorgang cResult_l = null;

            fcVorgang fcVorgangLocal = new fcVorgang();
            // Clear runs before the key fields are assigned, so nothing it resets can undo the IDs
            // that GetVorgang reads.
            fcVorgangLocal.Clear();
            // Arguments arrive in the order ID, address ID, address type; other methods here take
            // them in a different order.
            fcVorgangLocal.nID_i = nID_p;
            fcVorgangLocal.nAdressID_i = nAdressID_p;
            fcVorgangLocal.nAdressTyp_i = nAdressTyp_p;
            fcVorgangLocal.GetVorgang();

            return fcVorgangLocal;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual fcAdresse oGetAdresse( SalDecimal nAdressTyp_p, SalDecimal nAdressID_p )
        {
            CheckSecurity();
            fcAdresse cResult_l = null;

            fcAdresse fcAdresseLocal = new fcAdresse();
            // The parameter order here is address type, then address ID, the reverse of oPopulate.
            fcAdresseLocal.nID_i = nAdressID_p;
            fcAdresseLocal.nAdressTyp_i = nAdressTyp_p;
            fcAdresseLocal.GetAdresse();

            return fcAdresseLocal;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual SalArray<fcDateiarchiv> oGetDateiarchiv( SalDecimal nAdressID_p, SalDecimal nAdressTyp_p, SalDecimal nVorgangID_p )
        {
            CheckSecurity();
            SalArray<fcDateiarchiv> cResult_l = null;

            SalArray<fcDateiarchiv> aclFcDateiarchivLocal = new SalArray<fcDateiarchiv>( new Bounds( 0, 2147483648L ) );
            fcDateiarchiv fcDateiarchivLocal = new fcDateiarchiv();
            // The client sends address ID, address type and case ID, but GetDateienVorgänge takes
            // the type first. The arguments are reordered here, so keep both orders in step when
            // changing either signature.
            fcDateiarchivLocal.GetDateienVorgänge(nAdressTyp_p, nAdressID_p, nVorgangID_p, 
                                                           aclFcDateiarchivLocal );

            return aclFcDateiarchivLocal;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual fcDateiarchivRef oGetDateiarchivRef( fcVorgang cVorgang_p )
        {
            CheckSecurity();
            fcDateiarchivRef cResult_l = null;

            fcDateiarchivRef fcDateiarchivRefLocal = new fcDateiarchivRef();
            // Init runs before the fields are set, so it cannot overwrite them; nRef3_i and
            // nRef4_i keep whatever Init gave them.
            fcDateiarchivRefLocal.Init();
            // Nothing is loaded: the reference is built only from the address type, address ID and
            // ID of the fcVorgang that was passed in, under module 80.
            fcDateiarchivRefLocal.nModul_i = new SalDecimal( 80 );
            fcDateiarchivRefLocal.nRef1_i = cVorgang_p.nAdressTyp_i;
            fcDateiarchivRefLocal.nRef2_i = cVorgang_p.nAdressID_i;
            fcDateiarchivRefLocal.nRef5_i = cVorgang_p.nID_i;

            return fcDateiarchivRefLocal;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public virtual fcPageVorgang oInit()
        {
            CheckSecurity();
            fcPageVorgang cResult_l = null;

            fcPageVorgang fcPageVorgangLocal = new fcPageVorgang();
            // Returns a new page object after _Init has filled it.
            fcPageVorgangLocal._Init();

            return fcPageVorgangLocal;
        }
    }
}
