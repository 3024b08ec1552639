using System;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.SalSystem;
namespace NordeDex
{
    /// <summary>
    /// Holds search criteria for a business case (Vorgang). Filled fields become filter conditions
    /// in GetWhere. After a query, the same fields receive one result row.
    /// </summary>
    public class fcVorgang : SalFunctionalClass, IfcVorgang
    {
        /// <summary>Reads the case its fields describe into this object, with its status text; 1 when found, else 0.</summary>
        public virtual SalDecimal GetVorgang()
        {
            WhereContext ctx = new WhereContext(this);
            ctx.cSql_f = new fcSqlHandle();
            ctx.sTable_f = fcAdresse.GetTable(nAdressTyp_i, "_VOR");
            // One case is found whether it is open or closed; Finish sets the flag from its row.
            bAbgeschlossen_i = true;
            ctx.sWhere_f = GetWhere();
            bAbgeschlossen_i = false;
            if (ctx.sTable_f == "")
                return 0;
            ctx.nAnzahl_f = GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\t" + ctx.sTable_f +
                (ctx.sWhere_f != "" ? "\r\nWHERE\t" + ctx.sWhere_f : "") + "\r\nINTO\t" + GetIntoInstance(), ctx, 10026, 1);
            if (ctx.nAnzahl_f > 0)
                Finish(this);
            return ctx.nAnzahl_f;
        }

        /// <summary>Status text, delivery date text and closed flag of a case read from the table.</summary>
        private void Finish(fcVorgang cVorgang_p)
        {
            cVorgang_p.sStatus_i = GetStatus(cVorgang_p.nStatus_i);
            cVorgang_p.sLiefertermin_i = GlobalDefinitions.FmtDatum(cVorgang_p.dLiefertermin_i);
            SetAbgeschlossen(cVorgang_p);
        }
        /// <summary>Lists the cases its fields describe (open ones unless bAbgeschlossen_i), newest first; returns their number.</summary>
        public virtual SalDecimal GetVorgänge(SalArray<fcVorgang> cVorgänge_p)
        {
            ArrayReadContext ctx = new ArrayReadContext(this);
            ctx.cVorgänge_p = cVorgänge_p;
            ctx.cSql_f = new fcSqlHandle();
            ctx.sTable_f = fcAdresse.GetTable(nAdressTyp_i, "_VOR");
            ctx.sWhere_f = GetWhere();
            if (ctx.sTable_f == "")
                return 0;
            GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\t" + ctx.sTable_f +
                (ctx.sWhere_f != "" ? "\r\nWHERE\t" + ctx.sWhere_f : "") + "\r\nORDER BY IDENT DESC\r\nINTO\t" + GetIntoParameterArray(), ctx, 10027, 0, () =>
                {
                    cVorgänge_p[(int)ctx.nCount_f].nAdressTyp_i = nAdressTyp_i;
                    Finish(cVorgänge_p[(int)ctx.nCount_f]);
                    ctx.nCount_f = ctx.nCount_f + 1;
                });
            return ctx.nCount_f;
        }

        #region Boilerplate: field and constructors
        /// <summary>Holds the delegating object for C# "this" references.</summary>
        private IfcVorgang root = null;
        public fcVorgang() { root = this; }
        public fcVorgang(IfcVorgang alternateRoot) { root = alternateRoot; }
        #endregion Boilerplate: field and constructors

        #region Meta

        #endregion Meta

        #region Design

        #endregion Design

        #region Fields
        /// <summary>Fields are variables that hold data or time slice
        /// parameters so that they can be manipulated. Fields are members of
        /// the class, like methods and properties.</summary>
        public bool bAbgeschlossen_i = false;
        /// <summary>Field of type Decimal</summary>
        public SalDecimal nAdressID_i = default(SalDecimal);
        /// <summary>Field of type Decimal</summary>
        public SalDecimal nAdressTyp_i = default(SalDecimal);
        /// <summary>Field of type Decimal</summary>
        public SalDecimal nErledigt_i = default(SalDecimal);
        /// <summary>Field of type Decimal</summary>
        public SalDecimal nID_i = default(SalDecimal);
        /// <summary>Field of type Decimal</summary>
        public SalDecimal nLfnr_i = default(SalDecimal);
        /// <summary>Field of type Decimal</summary>
        public SalDecimal nStatus_i = default(SalDecimal);
        /// <summary>Field of type String</summary>
        public string sBetreff_i = string.Empty;
        /// <summary>Field of type String</summary>
        public string sEreignis_i = string.Empty;
        /// <summary>Field of type String</summary>
        public string sFestlegung_i = string.Empty;
        /// <summary>Field of type String</summary>
        public string sProjekt_i = string.Empty;
        /// <summary>Field of type String</summary>
        public string sStatus_i = string.Empty;
        /// <summary>Field of type String</summary>
        public string sTyp_i = string.Empty;
        /// <summary>Field of type Date</summary>
        public SalDate dLiefertermin_i = default(SalDate);
        /// <summary>Field of type String</summary>
        public string sLiefertermin_i = string.Empty;
        #endregion Fields

        #region Methods
        /// <summary>Resets the search fields of the instance.</summary>
        /// <returns>[out]  Always 0.</returns>
        virtual public SalDecimal Clear()
        {
            // Clear resets only the criteria that GetWhere turns into conditions. sFestlegung_i,
            // sProjekt_i, sTyp_i, dLiefertermin_i and bAbgeschlossen_i keep their values.
            SalDecimal nResult_l = 0;
            nID_i = SalDecimal.Null;
            nAdressID_i = SalDecimal.Null;
            nLfnr_i = SalDecimal.Null;
            sBetreff_i = "";
            nStatus_i = SalDecimal.Null;
            nErledigt_i = SalDecimal.Null;
            sEreignis_i = "";
            return nResult_l;
        }

        /// <summary>Returns the column list of the select.</summary>
        /// <returns>[out]  The column list.</returns>
        virtual public string GetFrom()
        {
            // The column order must match GetIntoInstance and GetIntoParameterArray position by
            // position, because each column binds to the target at the same index. All three lists
            // have eleven entries.
            return "IDENT, PNR, LFNR, BETREFF, STATUS, KZ_ERLEDIGT, EREIGNIS, FESTLEGUNG, PROJEKT, VORGANGSART, TERMIN";
        }

        /// <summary>Returns the INTO list that binds the columns to this instance.</summary>
        /// <returns>[out]  The INTO list.</returns>
        virtual public string GetIntoInstance()
        {
            // The eleventh entry, dLiefertermin_i, receives TERMIN. sStatus_i and sLiefertermin_i
            // are not bound here.
            return ":nID_i, :nAdressID_i, :nLfnr_i, :sBetreff_i, :nStatus_i, :nErledigt_i, :sEreignis_i, :sFestlegung_i, :sProjekt_i, :sTyp_i, :dLiefertermin_i";
        }

        /// <summary>Returns the INTO list that binds the columns to a parameter array.</summary>
        /// <returns>[out]  The INTO list.</returns>
        virtual public string GetIntoParameterArray()
        {
            // The bind targets name cVorgänge_p and nCount_f. The query must run where those names
            // resolve, as in ArrayReadContext. The row index nCount_f selects the array element
            // that receives the current row.
            return ":cVorgänge_p[nCount_f].nID_i, :cVorgänge_p[nCount_f].nAdressID_i,\r\n\t:cVorgänge_p[nCount_f].nLfnr_i, :cVorgänge_p[nCount_f].sBetreff_i,\r\n\t:cVorgänge_p[nCount_f].nStatus_i, :cVorgänge_p[nCount_f].nErledigt_i,\r\n\t:cVorgänge_p[nCount_f].sEreignis_i, :cVorgänge_p[nCount_f].sFestlegung_i,\r\n\t:cVorgänge_p[nCount_f].sProjekt_i, :cVorgänge_p[nCount_f].sTyp_i,\r\n\t:cVorgänge_p[nCount_f].dLiefertermin_i";
        }

        /// <summary>Local variables of a query.</summary>
        class WhereContext : SalFunctionContext
        {
            internal WhereContext(IVariableLookup pCtx) : base(pCtx) {}
            public SalDecimal nAnzahl_f;
            public SalDecimal nInd_f;
            public string sTable_f;
            public string sWhere_f;
            public fcSqlHandle cSql_f;
        };

        /// <summary>Builds the WHERE clause from the filled instance fields.</summary>
        /// <returns>[out]  The WHERE clause, empty if no field is filled.</returns>
        virtual public string GetWhere()
        {
            // Each filled criterion adds one condition. From the second condition on, " AND " and
            // a line break come first. For example, nID_i = 5 and nStatus_i = 2 give "IDENT = 5
            // AND", then a new line with "STATUS = 2".
            string sResult_l = "";
            sResult_l = string.Empty;
            if (nID_i != SalDecimal.Null)
            {
                if (sResult_l != "")
                    sResult_l = sResult_l + " AND " + "\r\n" + "\t";

                sResult_l = sResult_l + "IDENT = " + GlobalDefinitions.NSX(nID_i);
            }

            if (nAdressID_i != SalDecimal.Null)
            {
                if (sResult_l != "")
                    sResult_l = sResult_l + " AND " + "\r\n" + "\t";

                sResult_l = sResult_l + "PNR = " + GlobalDefinitions.NSX(nAdressID_i);
            }

            if (nLfnr_i != SalDecimal.Null)
            {
                if (sResult_l != "")
                    sResult_l = sResult_l + " AND " + "\r\n" + "\t";

                sResult_l = sResult_l + "LFNR= " + GlobalDefinitions.NSX(nLfnr_i);
            }

            // Single quotes in the text are doubled so the value stays inside the SQL literal. The
            // trailing % turns the search into a prefix match, and @UPPER on both sides makes it
            // case-insensitive.
            if (sBetreff_i != string.Empty)
            {
                if (sResult_l != "")
                    sResult_l = sResult_l + " AND " + "\r\n" + "\t";

                sResult_l = sResult_l + "@UPPER(BETREFF) LIKE @UPPER('" + sBetreff_i.Replace("'", "''") + "%')";
            }

            if (nStatus_i != SalDecimal.Null)
            {
                if (sResult_l != "")
                    sResult_l = sResult_l + " AND " + "\r\n" + "\t";

                sResult_l = sResult_l + "STATUS = " + GlobalDefinitions.NSX(nStatus_i);
            }

            if (nErledigt_i != SalDecimal.Null)
            {
                if (sResult_l != "")
                    sResult_l = sResult_l + " AND " + "\r\n" + "\t";

                sResult_l = sResult_l + "KZ_ERLEDIGT = " + GlobalDefinitions.NSX(nErledigt_i);
            }

            // This condition is added unless bAbgeschlossen_i is set. Because the flag starts
            // false, a query with no other criteria still returns this condition instead of an
            // empty string. It keeps rows whose KZ_ERLEDIGT is null or 0 and whose status is not
            // 6. Status 6 and a nonzero KZ_ERLEDIGT are the same two conditions SetAbgeschlossen
            // uses to mark a case closed.
            if (bAbgeschlossen_i == false)
            {
                if (sResult_l != "")
                    sResult_l = sResult_l + " AND " + "\r\n" + "\t";

                sResult_l = sResult_l + "(@NULLVALUE(KZ_ERLEDIGT, 0) = 0 AND STATUS != " + GlobalDefinitions.NSX(6) + ")";
            }

            return sResult_l;
        }

        /// <summary>Returns the label of a status code.</summary>
        /// <returns>[out]  The label, empty for an unknown code.</returns>
        virtual public string GetStatus(SalDecimal nStatus_p)
        {
            string sResult_l = "";
            // The decimal is truncated to int before matching. Only the codes 0 to 7 yield a
            // label, and any other code returns the empty string.
            switch ((int)(decimal)nStatus_p)
            {
                case 0 :
                    sResult_l = "Erfasst";
                    break;
                case 1 :
                    sResult_l = "AUFGENOMMEN";
                    break;
                case 2 :
                    sResult_l = "Offen";
                    break;
                case 3 :
                    sResult_l = "In Bearbeitung";
                    break;
                case 4 :
                    sResult_l = "Zurückgegeben";
                    break;
                case 5 :
                    sResult_l = "Fertig";
                    break;
                case 6 :
                    sResult_l = "Versendet";
                    break;
                case 7 :
                    sResult_l = "Erledigt";
                    break;
            }

            return sResult_l;
        }

        /// <summary>Local variables of a query into an array.</summary>
        class ArrayReadContext : SalFunctionContext
        {
            internal ArrayReadContext(IVariableLookup pCtx) : base(pCtx) {}
            /// <summary>
            /// cVorgänge_p and nCount_f are the names that GetIntoParameterArray refers to.
            /// </summary>
            public SalArray<fcVorgang> cVorgänge_p;
            public SalDecimal nAnzahl_f;
            public SalDecimal nCount_f;
            public SalDecimal nInd_f;
            public string sTable_f;
            public string sWhere_f;
            public fcSqlHandle cSql_f;
        };

        /// <summary>Marks the Vorgang as closed when it is done or sent.</summary>
        /// <param name="cVorgang_p"> Parameter [in] of type fcVorgang. An instance of
        ///     the fcVorgang class containing the Vorgang</param>
        /// <returns>[out]  Always 0.</returns>
        virtual public SalDecimal SetAbgeschlossen(fcVorgang cVorgang_p)
        {
            SalDecimal nResult_l = 0;
            // The flag is true when nErledigt_i is nonzero or the status is 6. This is the
            // condition that GetWhere otherwise filters out, so closed cases can be recognised
            // after loading.
            cVorgang_p.bAbgeschlossen_i = cVorgang_p.nErledigt_i != 0 || cVorgang_p.nStatus_i == 6;
            return nResult_l;
        }
        #endregion Methods
    }
}
