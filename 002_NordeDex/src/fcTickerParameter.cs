/*
 * Fills cTickerDokumente_i with the documents of one ticker that a stored query finds within a
 * date window and the sBereich_i and sBearbeiter_i filters. Populate first reads or saves the day
 * offsets in the user profile. It then reads per-ticker flags from SYSADM.ST02_RECHERCHEN to
 * choose which header table supplies type, date and KUNDEN_MC for each document. A stored command
 * lists the matching rows, and for each fetched row a second SQL handle loads the header fields
 * into the next array element. SQL variables are bound by name through PopulateContext, which sees
 * both its own locals and the instance fields.
 */
using System;

using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Database;

using Vallara.TD.Runtime.Web;

using Flat = Vallara.TD.Runtime.Flat;
using Sql = Vallara.TD.Runtime.Flat.Sql;

namespace NordeDex
{
    /// <summary>
    /// The public _i fields are the inputs set before Populate runs, and cTickerDokumente_i holds
    /// its result.
    /// </summary>
    public class fcTickerParameter : SalFunctionalClass, IfcTickerParameter
    {




        #region Instance member variables
        public SalDecimal nTickerID_i = SalDecimal.Null;
        public SalDecimal nVon_i = SalDecimal.Null;
        public SalDecimal nBis_i = SalDecimal.Null;
        public String sBereich_i = String.Empty;
        public String sBearbeiter_i = String.Empty;
        /// <summary>
        /// Receives one element per fetched document and is emptied at the start of each Populate
        /// call.
        /// </summary>
        public SalArray<fcTickerDokument> cTickerDokumente_i = new SalArray<fcTickerDokument>(new Bounds(0, 2147483648L));
        #endregion
        #region Function RootClass Definition
        /// <summary>
        /// Define the alternate root class that provides the definition of child-callable 
        /// functions. This allows the child to invoke functions in this class (or derived 
        /// classes) that would normally shadowed because the most derived class that 
        /// inherits this class overrides those member functions.
        /// </summary>
        private IfcTickerParameter cx;
        public fcTickerParameter() : base()
        {
            this.cx = this;
        }
        public fcTickerParameter(IfcTickerParameter alternateRoot) : base()
        {
            this.cx = alternateRoot;
        }
        #endregion
        #region Member Functions
        #region Function Populate
        public virtual SalDecimal Populate()
        {
            var pCtx = new PopulateContext(this);
            
            // INIT-Abschnitt
            SalDecimal retValue = 0;
            
            pCtx.dVon_f = SalDate.Null;
            pCtx.dBis_f = SalDate.Null;
            pCtx.nAGakt_f = SalDecimal.Null;
            pCtx.nAGhist_f = SalDecimal.Null;
            pCtx.nAUakt_f = SalDecimal.Null;
            pCtx.nBSakt_f = SalDecimal.Null;
            pCtx.nAdressTyp_f = SalDecimal.Null;
            pCtx.nAdressID_f = SalDecimal.Null;
            pCtx.nCount_f = SalDecimal.Null;

            pCtx.nInd_f = SalDecimal.Null;
            pCtx.sInto_f = String.Empty;
            pCtx.sSelect_f = String.Empty;
            pCtx.sTable_f = String.Empty;
            pCtx.sWhere_f = String.Empty;
            pCtx.sWert1_f = String.Empty;
            pCtx.sWert2_f = String.Empty;
            pCtx.sWert3_f = String.Empty;
            pCtx.sWert4_f = String.Empty;
            pCtx.cSql_f = new fcSqlHandle();
            pCtx.cSql0_f = new fcSqlHandle();
            
            bool pSqlOk = false;
            
            // Body
            Flat.Sal.ArraySetUpperBound(cTickerDokumente_i, 1, -1);

            // The value 'Alle' is turned into an empty string before these two fields are bound to
            // the stored command, so that choice reaches the query as an empty filter.
            if (sBereich_i == "Alle") sBereich_i = "";

            if (sBearbeiter_i == "Alle") sBearbeiter_i = "";

            // A null nVon_i is loaded from the STATISTIK profile entry keyed by the ticker ID plus
            // DaysBefore, with default 30. A given value is written back there instead, so a later
            // call without a value reuses it. nBis_i below does the same with DaysAfter and
            // default 10.
            if (nVon_i == SalDecimal.Null)
                nVon_i = ((Globals)GlobalSessionState.Get).cSystem_g.GetProfileNumberDB(
                   "STATISTIK",
                   GlobalDefinitions.NSX(nTickerID_i) + "DaysBefore",
                   30,
                   "VUSER.INI",
                   1);

            else
                ((Globals)GlobalSessionState.Get).cSystem_g.SetProfileNumberDB(
                   "STATISTIK",
                   GlobalDefinitions.NSX(nTickerID_i) + "DaysBefore",
                   nVon_i,
                   "VUSER.INI",
                   1);

            if (nBis_i == SalDecimal.Null)
                nBis_i = ((Globals)GlobalSessionState.Get).cSystem_g.GetProfileNumberDB(
                   "STATISTIK",
                   GlobalDefinitions.NSX(nTickerID_i) + "DaysAfter",
                   10,
                   "VUSER.INI",
                   1);

            else
                ((Globals)GlobalSessionState.Get).cSystem_g.SetProfileNumberDB(
                   "STATISTIK",
                   GlobalDefinitions.NSX(nTickerID_i) + "DaysAfter",
                   nBis_i,
                   "VUSER.INI",
                   1);

            // With the defaults, nVon_i 30 and nBis_i 10 give dVon_f = now - 30 and dBis_f = now +
            // 10, and both bounds are bound to the stored command below.
            pCtx.dVon_f = (SalDate)DateTime.Now - nVon_i;
            pCtx.dBis_f = (SalDate)DateTime.Now + nBis_i;
            
            ((Globals)GlobalSessionState.Get).sErrorSql = "SELECT\tDATENAG, DATENAG_HIST, DATENAU_AKT, DATENBS_AKT\r\nFROM\tSYSADM.ST02_RECHERCHEN \r\nWHERE\tID = :nTickerID_i\r\nINTO\t:nAGakt_f, :nAGhist_f, :nAUakt_f, :nBSakt_f";
            
           
            // The statement text is kept in the session's sErrorSql before it runs. Any SQL
            // exception is reported through Fehler(10010) rather than thrown, and execution
            // continues to the fetch.
            try
            {
                SqlStatement pStatement = new SqlStatement(true);
                pStatement.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
                pSqlOk = Sql.PrepareAndExecute(
                                 pCtx.cSql_f.GetHandle(),
                                 pStatement,
                                 new SalContext(pCtx),
                                 true);
            }
            catch (SalSqlException)
            {
            // Unerwarteter MPG-Fehler (beim SQL-Prepare MPG Fehler)
                GlobalDefinitions.Fehler(10010);
            }
            
            
            // This single fetch fills the four flags from the row whose ID equals nTickerID_i.
            try
            {
                pSqlOk = Sql.FetchNext(
                                 pCtx.cSql_f.GetHandle(),
                                 ref pCtx.nInd_f,
                                 new SalContext(pCtx), true);
            }
            catch (SalSqlException)
            {
                // Unerwarteter MPG-Fehler (beim SQL-Next MPG Fehler)
                pSqlOk = false;
                GlobalDefinitions.Fehler(10010);
            }

            // The three checks run in this order, so if more than one flag is nonzero the later
            // block overrides the earlier one: nBSakt_f wins over nAUakt_f, which wins over
            // nAGakt_f. Each block selects a numeric literal into nDokTyp_i, followed by a date
            // column and KUNDEN_MC.
            if (pCtx.nAGakt_f != 0)
            {
                pCtx.sSelect_f = GlobalDefinitions.NSX(5) + ", ERSTDAT, KUNDEN_MC";
                pCtx.sTable_f = new SalString("SYSADM.A21ANGKOPF");
                // The WHERE and INTO texts bind cTickerDokumente_i[nCount_f], so each detail query
                // in the loop reads and writes the element at the current value of nCount_f.
                pCtx.sWhere_f = new SalString("ANGNR = :cTickerDokumente_i[nCount_f].nDokID_i");
                pCtx.sInto_f = ":cTickerDokumente_i[nCount_f].nDokTyp_i,\r\n\t:cTickerDokumente_i[nCount_f].dDatum_i,\r\n\t:cTickerDokumente_i[nCount_f].sMcode_i";
            
            }

            if (pCtx.nAUakt_f != 0)
            {
                pCtx.sSelect_f = GlobalDefinitions.NSX(6) + ", L_TERMIN, KUNDEN_MC";
                pCtx.sTable_f = new SalString("SYSADM.A21AUFTRAGKOPF");
                pCtx.sWhere_f = new SalString("AUFNR = :cTickerDokumente_i[nCount_f].nDokID_i");
                pCtx.sInto_f = ":cTickerDokumente_i[nCount_f].nDokTyp_i,\r\n\t:cTickerDokumente_i[nCount_f].dDatum_i,\r\n\t:cTickerDokumente_i[nCount_f].sMcode_i";
            
            }

            if (pCtx.nBSakt_f != 0)
            {
                pCtx.sSelect_f = GlobalDefinitions.NSX(10) + ", L_TERMIN, KUNDEN_MC";
                pCtx.sTable_f = new SalString("SYSADM.B21AUFTRAGKOPF");
                pCtx.sWhere_f = new SalString("AUFNR = :cTickerDokumente_i[nCount_f].nDokID_i");
                pCtx.sInto_f = ":cTickerDokumente_i[nCount_f].nDokTyp_i,\r\n\t:cTickerDokumente_i[nCount_f].dDatum_i,\r\n\t:cTickerDokumente_i[nCount_f].sMcode_i";
            
            }

            // Loads the stored command named C_STATIST_1_ plus the absolute ticker ID, so IDs 7
            // and -7 use the same command. It binds the window dates and both filters and delivers
            // four strings per row.
            Sql.SqlRetrieve(pCtx.cSql_f.GetHandle(), 
                "C_STATIST_1_" + GlobalDefinitions.NSX(SalNumber.AbsValue(nTickerID_i)), 
                ":dVon_f, :dBis_f, :sBereich_i, :sBearbeiter_i", 
                ":sWert1_f, :sWert2_f, :sWert3_f, :sWert4_f");

            try
            {
                pSqlOk = Sql.Execute(
                                 pCtx.cSql_f.GetHandle(),
                                 new SalContext(pCtx), true);
            }
            catch (SalSqlException)
            {
            // Unerwarteter MPG-Fehler (beim SQL-Execute MPG Fehler)
                GlobalDefinitions.Fehler(10011);
            }

            // The loop ends on the first fetch that returns false or throws, because the catch
            // also sets pSqlOk to false.
            while(true)
            {
                
                try
                {
                    pSqlOk = Sql.FetchNext(
                                 pCtx.cSql_f.GetHandle(),
                                 ref pCtx.nInd_f,
                                 new SalContext(pCtx), true);
                }
                catch (SalSqlException)
                {
                    // Unerwarteter MPG-Fehler (beim SQL-Next MPG Fehler)
                    pSqlOk = false;
                    GlobalDefinitions.Fehler(10011);
                }

                    if (!(pSqlOk))
                    {
                        break;
                    }
            

                // The document number is taken from the second string column of the stored
                // command's row.
                cTickerDokumente_i[pCtx.nCount_f].nDokID_i = SalString.ToNumber(pCtx.sWert2_f);
                ((Globals)GlobalSessionState.Get).sErrorSql = "SELECT\t" + pCtx.sSelect_f + "\r\nFROM\t" + pCtx.sTable_f + "\r\nWHERE\t" + pCtx.sWhere_f + "\r\nINTO\t" + pCtx.sInto_f;
                
                try
                {
                    SqlStatement pStatement = new SqlStatement(true);
                    pStatement.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
                    // Runs on cSql0_f rather than cSql_f, because the outer result set on cSql_f
                    // is still being fetched by the loop.
                    pSqlOk = Sql.PrepareAndExecute(
                                 pCtx.cSql0_f.GetHandle(),
                                 pStatement,
                                 new SalContext(pCtx),
                                 true);
                }
                catch (SalSqlException)
                {
                // Unerwarteter MPG-Fehler (beim SQL-Prepare MPG Fehler)
                    GlobalDefinitions.Fehler(10013);
                }
                
                
                try
                {
                    // Fills nDokTyp_i, dDatum_i and sMcode_i of the current element. sDatum_i is
                    // then derived from dDatum_i by FmtDatum.
                    pSqlOk = Sql.FetchNext(
                                 pCtx.cSql0_f.GetHandle(),
                                 ref pCtx.nInd_f,
                                 new SalContext(pCtx), true);
                }
                catch (SalSqlException)
                {
                    // Unerwarteter MPG-Fehler (beim SQL-Next MPG Fehler)
                    GlobalDefinitions.Fehler(10013);
                }
                cTickerDokumente_i[pCtx.nCount_f].sDatum_i = GlobalDefinitions.FmtDatum(cTickerDokumente_i[pCtx.nCount_f].dDatum_i);

                // Advancing nCount_f moves both the array index and the bind targets of the next
                // detail query to the next element.
                pCtx.nCount_f = pCtx.nCount_f + 1;

            }

            // Both handles are released here, after the loop has finished.
            pCtx.cSql_f.Disconnect();
            pCtx.cSql0_f.Disconnect();            
            
            // retValue is not changed after its initialization, so callers get 0.
            return retValue;
        }
        #endregion
        #endregion

        #region FunctionContext Definition
        /// <summary>
        /// Holds Populate's locals as fields so the runtime can resolve bind names such as
        /// :nAGakt_f through SalContext. The owning object is passed to the base, which lets
        /// :nTickerID_i and :cTickerDokumente_i resolve to instance fields.
        /// </summary>
        private class PopulateContext : SalFunctionContext
        {
            #region Local Declarations
            public SalDate dVon_f;
            public SalDate  dBis_f;
            public SalDecimal  nAGakt_f;
            public SalDecimal  nAGhist_f;
            public SalDecimal  nAUakt_f;
            public SalDecimal  nBSakt_f;
            public SalDecimal  nAdressTyp_f;
            public SalDecimal  nAdressID_f;
            public SalDecimal  nCount_f;
            public SalDecimal  nInd_f;
            public String  sInto_f;
            public String  sSelect_f;
            public String  sTable_f;
            public String  sWhere_f;
            public String  sWert1_f;
            public String  sWert2_f;
            public String  sWert3_f;
            public String  sWert4_f;
            public fcSqlHandle  cSql_f;
            public fcSqlHandle  cSql0_f;
            #endregion
            #region Constructor
            public PopulateContext(IVariableLookup pCtx) : base(pCtx) 
            {
            }
            #endregion
        }
        #endregion
        
    }
}
