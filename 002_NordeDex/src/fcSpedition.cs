using System;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.SalSystem;
namespace NordeDex
{
    /// <summary>
    /// Holds search criteria for a freight carrier (Spedition). Filled fields become filter
    /// conditions in GetWhere, and a query result fills the same fields.
    /// </summary>
    public class fcSpedition : SalFunctionalClass, IfcSpedition
    {
        /// <summary>Lists the carriers its fields describe, by name; returns their number.</summary>
        public virtual SalDecimal GetSpeditionen(SalArray<fcSpedition> sSpeditionen_p)
        {
            SpeditionArrayContext ctx = new SpeditionArrayContext(this);
            ctx.sSpeditionen_p = sSpeditionen_p;
            ctx.nCount_f = 0;
            ctx.cSql_f = new fcSqlHandle();
            ctx.sTable_f = "SYSADM.S41SPEDITIONEN";
            ctx.sWhere_f = GetWhere();
            GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\t" + ctx.sTable_f +
                (ctx.sWhere_f != "" ? "\r\nWHERE\t" + ctx.sWhere_f : "") + "\r\nORDER BY NAME1\r\nINTO\t" + GetIntoLocalArray(), ctx, 10073, 0, () => ctx.nCount_f = ctx.nCount_f + 1);
            return ctx.nCount_f;
        }

        #region Boilerplate: field and constructors
        /// <summary>Holds the delegating object for C# "this" references.</summary>
        private IfcSpedition root = null;
        public fcSpedition() { root = this; }
        public fcSpedition(IfcSpedition alternateRoot) { root = alternateRoot; }
        #endregion Boilerplate: field and constructors

        #region Meta

        #endregion Meta

        #region Design

        #endregion Design

        #region Fields
        /// <summary>Fields are variables that hold data or time slice
        /// parameters so that they can be manipulated. Fields are members of
        /// the class, like methods and properties.</summary>
        public SalDecimal nID_i = default(SalDecimal);
        /// <summary>Field of type Decimal</summary>
        public SalDecimal nIDSpedition_i = default(SalDecimal);
        /// <summary>Field of type String</summary>
        public string sMcode_i = string.Empty;
        /// <summary>Field of type String</summary>
        public string sName1_i = string.Empty;
        /// <summary>Field of type Decimal</summary>
        public SalDecimal nIntern_i = default(SalDecimal);
        #endregion Fields

        #region Methods
        /// <summary>Resets the search fields of the instance.</summary>
        /// <returns>[out]  Always 0.</returns>
        virtual public SalDecimal Clear()
        {
            SalDecimal nResult_l = 0;
            nID_i = SalDecimal.Null;
            nIDSpedition_i = SalDecimal.Null;
            sMcode_i = "";
            sName1_i = "";
            // nIntern_i = -1 means "no filter on INTERN", because GetWhere only adds a condition
            // for the values 0 and 1.
            nIntern_i = -1;
            return nResult_l;
        }

        /// <summary>Returns the column list of the select.</summary>
        /// <returns>[out]  The column list.</returns>
        virtual public string GetFrom()
        {
            // The column order must match GetIntoLocalArray. A null INTERN is read as 0, so
            // nIntern_i receives either the stored value or 0.
            return "ID, SPNR, MCODE, NAME1, @NULLVALUE( INTERN, 0 )";
        }

        /// <summary>Returns the INTO list that binds the columns to a local array.</summary>
        /// <returns>[out]  The INTO list.</returns>
        virtual public string GetIntoLocalArray()
        {
            // The bind targets name sSpeditionen_p and nCount_f, the fields of
            // SpeditionArrayContext.
            return ":sSpeditionen_p[nCount_f].nID_i, :sSpeditionen_p[nCount_f].nIDSpedition_i, :sSpeditionen_p[nCount_f].sMcode_i,\r\n\t:sSpeditionen_p[nCount_f].sName1_i, :sSpeditionen_p[nCount_f].nIntern_i ";
        }

        /// <summary>Local variables of a query into an array.</summary>
        class SpeditionArrayContext : SalFunctionContext
        {
            internal SpeditionArrayContext(IVariableLookup pCtx) : base(pCtx) {}
            public SalArray<fcSpedition> sSpeditionen_p;
            public SalDecimal nAnzahl_f;
            public SalDecimal nCount_f;
            public SalDecimal nError_f;
            public string sTable_f;
            public string sWhere_f;
            public fcSqlHandle cSql_f;
        };

        /// <summary>Builds the WHERE clause from the filled instance fields.</summary>
        /// <returns>[out]  The WHERE clause, empty if no field is filled.</returns>
        virtual public string GetWhere()
        {
            bool bOK_l = true;
            string sResult_l = "";
            sResult_l = string.Empty;
            if (nID_i != SalDecimal.Null)
            {
                if (sResult_l != "")
                    sResult_l = sResult_l + " AND " + "\r\n" + "\t";

                sResult_l = sResult_l + "ID = " + GlobalDefinitions.NSX(nID_i);
            }

            if (nIDSpedition_i != SalDecimal.Null)
            {
                if (sResult_l != "")
                    sResult_l = sResult_l + " AND " + "\r\n" + "\t";

                sResult_l = sResult_l + "SPNR = " + GlobalDefinitions.NSX(nIDSpedition_i);
            }

            if (sMcode_i != string.Empty)
            {
                if (sResult_l != "")
                    sResult_l = sResult_l + " AND " + "\r\n" + "\t";

                // MCODE is uppercased on the client, and only the column is uppercased in SQL.
                // Quotes are doubled after uppercasing, and the trailing % makes this a prefix
                // match.
                sResult_l = sResult_l + "@UPPER(MCODE) LIKE '" + Vallara.TD.Runtime.Flat.Sal.StrUpperX(sMcode_i).Replace("'", "''") + "%'";
            }

            if (sName1_i != string.Empty)
            {
                if (sResult_l != "")
                    sResult_l = sResult_l + " AND " + "\r\n" + "\t";

                // NAME1 is compared case-insensitively by applying @UPPER on both sides, with
                // quotes doubled and a prefix match.
                sResult_l = sResult_l + "@UPPER(NAME1) LIKE @UPPER('" + sName1_i.Replace("'", "''") + "%')";
            }

            // bOK_l is always true here, so the test reduces to nIntern_i being 1 or 0. Any other
            // value, such as the -1 set by Clear, adds no condition.
            if (nIntern_i == 1 == bOK_l || nIntern_i == 0)
            {
                if (sResult_l != "")
                    sResult_l = sResult_l + " AND " + "\r\n" + "\t";

                // The same null-to-0 mapping as in GetFrom is used, so rows with a null INTERN
                // match a filter of 0.
                sResult_l = sResult_l + "@NULLVALUE( INTERN, 0 ) = " + GlobalDefinitions.NSX(nIntern_i) + "";
            }

            return sResult_l;
        }
        #endregion Methods
    }
}
