/*
 * Loads one address's revenue figures for the current year, the two previous years and all time,
 * and formats them as currency strings. Populate picks the address table from nAdressTyp_p and
 * selects the revenue columns directly into the instance fields. It proceeds only when exactly one
 * row matches nAdressID_p. That row's currency code chooses the fcWaehrung used by FmtWaehrung,
 * and the year labels are derived from the database's current year. Without right 170 the call
 * returns at once and leaves every field unchanged.
 */
using System;

using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Database;

using Vallara.TD.Runtime.Web;

using Sql = Vallara.TD.Runtime.Flat.Sql;

namespace NordeDex
{
    public class fcUmsätze : SalFunctionalClass, IfcUmsätze
    {




        #region Instance member variables
        /// <summary>
        /// These year labels are set only when the matching revenue value is not null.
        /// </summary>
        public SalDecimal nAktJahr_i = SalDecimal.Null;
        public SalDecimal nVJahr_i = SalDecimal.Null;
        public SalDecimal nVVJahr_i = SalDecimal.Null;
        public String sAlle_i = String.Empty;
        /// <summary>
        /// Filled directly by the SELECT INTO in Populate; the string fields below hold their
        /// formatted text.
        /// </summary>
        public SalDecimal nUmsatzAktJahr_i = SalDecimal.Null;
        public SalDecimal nUmsatzVJahr_i = SalDecimal.Null;
        public SalDecimal nUmsatzVVJahr_i = SalDecimal.Null;
        public SalDecimal nUmsatzAlle_i = SalDecimal.Null;
        public String sUmsatzAktJahr_i = String.Empty;
        public String sUmsatzVJahr_i = String.Empty;
        public String sUmsatzVVJahr_i = String.Empty;
        public String sUmsatzAlle_i = String.Empty;
        /// <summary>
        /// Replaced in Populate by the currency for the row's WAEHRUNG code.
        /// </summary>
        public fcWaehrung cWaehrung_i = new fcWaehrung();
        #endregion
        #region Function RootClass Definition
        /// <summary>
        /// Define the alternate root class that provides the definition of child-callable 
        /// functions. This allows the child to invoke functions in this class (or derived 
        /// classes) that would normally shadowed because the most derived class that 
        /// inherits this class overrides those member functions.
        /// </summary>
        private IfcUmsätze cy;
        public fcUmsätze() : base()
        {
            this.cy = this;
        }
        public fcUmsätze(IfcUmsätze alternateRoot) : base()
        {
            this.cy = alternateRoot;
        }
        #endregion
        #region Member Functions
        #region Function Populate
        public virtual SalDecimal Populate(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p)
        {
            var pCtx = new PopulateContext(this);
            
            // The parameters are copied into the context so the statement can bind :nAdressID_p.
            pCtx.nAdressID_p = nAdressID_p;
            pCtx.nAdressTyp_p = nAdressTyp_p;
            
            // INIT-Abschnitt
            SalDecimal retValue = 0;
            
            pCtx.nAnzahl_f = SalDecimal.Null;
            pCtx.nInd_f = SalDecimal.Null;
            pCtx.nJahr_f = SalDecimal.Null;
            pCtx.sTable_f = String.Empty;
            pCtx.sWaehrung_f = String.Empty;
            pCtx.cSql_f = new fcSqlHandle();
            
            bool pSqlOk = false;
            
            // Body
            if (!(GlobalDefinitions.Recht(170)))
            {
                return retValue;
            }
            

            // Types 1, 2 and 3 map to S42KUNDEN, S43LIEFER and S43PARTNER. Any other value leaves
            // sTable_f empty.
            switch (Convert.ToInt64(pCtx.nAdressTyp_p))
            {
                case 1:
                    pCtx.sTable_f = ("SYSADM.S42KUNDEN");
                    break;
                case 2:
                    pCtx.sTable_f = ("SYSADM.S43LIEFER");
                    break;
                case 3:
                    pCtx.sTable_f = ("SYSADM.S43PARTNER");
                    break;
                
            }
            ((Globals)GlobalSessionState.Get).sErrorSql = "SELECT\t@YEAR(SYSDATE) + 1900, UMSATZ, UMSATZ_VJ, UMSATZ_VVJ, UMSATZ_ALL, WAEHRUNG\r\nFROM\t" + pCtx.sTable_f + "\r\nWHERE\tIDENT = :nAdressID_p\r\nINTO\t:nJahr_f, :nUmsatzAktJahr_i, :nUmsatzVJahr_i, :nUmsatzVVJahr_i, :nUmsatzAlle_i, :sWaehrung_f";
            
            
            // The SELECT puts @YEAR(SYSDATE) + 1900 into nJahr_f and the revenue columns straight
            // into the instance fields. SQL errors are reported through Fehler(10032) and are not
            // thrown.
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
                GlobalDefinitions.Fehler(10032);
            }
            
            
            try
            {
                // Counts the rows of the result so that zero or several matches can be skipped.
                pSqlOk = Sql.GetResultSetCount(
                                 pCtx.cSql_f.GetHandle(),
                                 ref pCtx.nAnzahl_f,
                                 true);
            }
            catch (SalSqlException)
            {
            // Unerwarteter MPG-Fehler (beim SQL-Next MPG Fehler)
                GlobalDefinitions.Fehler(10032);
            }
            
            // With a count other than 1, none of the revenue fields or strings is touched, and any
            // values from an earlier call remain.
            if (pCtx.nAnzahl_f == 1) 
            {
            
            
                Sql.FetchNext(
                           pCtx.cSql_f.GetHandle(),
                           ref pCtx.nInd_f,
                           new SalContext(pCtx), true);

                cWaehrung_i = 
                    
                    ((Globals)GlobalSessionState.Get).cSystem_g.GetWaehrung(pCtx.sWaehrung_f);
                
                // Each year label follows nJahr_f: if nJahr_f is N, the previous years become N -
                // 1 and N - 2. A null revenue leaves both its label and its string as they were.
                if (nUmsatzAktJahr_i != SalDecimal.Null) {
                    nAktJahr_i = pCtx.nJahr_f;
                    sUmsatzAktJahr_i = 
                        GlobalDefinitions.FmtWaehrung(nUmsatzAktJahr_i, cWaehrung_i);
                }
                
                if(nUmsatzVJahr_i != SalDecimal.Null) {
                    nVJahr_i = pCtx.nJahr_f - 1;
                    sUmsatzVJahr_i = 
                        GlobalDefinitions.FmtWaehrung(nUmsatzVJahr_i, cWaehrung_i);
                }

                if(nUmsatzVVJahr_i != SalDecimal.Null) {
                    nVVJahr_i = pCtx.nJahr_f - 2;
                    sUmsatzVVJahr_i = 
                        GlobalDefinitions.FmtWaehrung(nUmsatzVVJahr_i, cWaehrung_i);
                }

                // Unlike the yearly values, the total is formatted without a null check.
                sAlle_i = new SalString("Gesamt");
                sUmsatzAlle_i = 
                    GlobalDefinitions.FmtWaehrung(nUmsatzAlle_i, cWaehrung_i);
            }
            
            
            // The handle is released on every path past the right check, whether or not a row
            // matched.
            pCtx.cSql_f.Disconnect();            
            return retValue;
        }
        #endregion
        #endregion

        #region FunctionContext Definition
        /// <summary>
        /// Holds Populate's parameters and locals so SQL bind names resolve to them, with the
        /// instance fields reachable through the owning object.
        /// </summary>
        private class PopulateContext : SalFunctionContext
        {
            #region Local Declarations
            public SalDecimal nAdressID_p;
            public SalDecimal nAdressTyp_p;
            public SalDecimal  nAnzahl_f;
            public SalDecimal  nInd_f;
            public SalDecimal  nJahr_f;
            public String  sTable_f;
            public String  sWaehrung_f;
            public fcSqlHandle  cSql_f;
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
