/*
 * Records one link between an archived document and a module plus up to seven reference ids in
 * SYSADM.DOKARCHIVREF, and adds it only when no equal link exists yet. Callers set nModul_i and
 * nRef1_i to nRef7_i, then call Insert with the document id and an open SQL handle, and Init
 * clears the ids again. Insert builds three matching text fragments (extra columns, their values,
 * and WHERE conditions), runs a SELECT with the conditions, and on no fetched row takes a new id
 * from GetMaxNumber, commits, and runs the INSERT. Each statement is first written to the
 * session-global sErrorSql and then executed from there.
 */
using System;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Flat;
using Vallara.TD.Runtime.Web;
namespace NordeDex
{
    public class fcDateiarchivRef : SalFunctionalClass, IfcDateiarchivRef, IVarLookupFunClass
    {
        private IfcDateiarchivRef _root;
        /// <summary>
        /// Gate for Insert: at zero or below nothing is queried or written; the values 1, 2 and 3
        /// also fill ID_ADR and ID_ADRTYP.
        /// </summary>
        public SalDecimal nModul_i = (SalDecimal)0;
        /// <summary>
        /// Besides ID_REF1, this value goes into ID_ADR when nModul_i is 1, 2 or 3, but ID_ADR is
        /// not part of the duplicate check.
        /// </summary>
        public SalDecimal nRef1_i = (SalDecimal)0;
        public SalDecimal nRef2_i = (SalDecimal)0;
        public SalDecimal nRef3_i = (SalDecimal)0;
        public SalDecimal nRef4_i = (SalDecimal)0;
        public SalDecimal nRef5_i = (SalDecimal)0;
        public SalDecimal nRef6_i = (SalDecimal)0;
        public SalDecimal nRef7_i = (SalDecimal)0;

        /// <summary>
        /// Holds Insert's arguments and working values so the bind names in its SQL (:nIdItem_p,
        /// :nIdRef_f) can be found through this context; names such as :nModul_i are looked up on
        /// the outer object passed to the constructor.
        /// </summary>
        class fcInsert : SalFunctionContext
        {
            public fcInsert(IVariableLookup pCtx) : base(pCtx)
            {
            }

            public SalDecimal nIdItem_p;
            public fcSqlHandle cSql_p;
            public SalDecimal nIdRef_f;
            /// <summary>
            /// sColums_f, sVariables_f and sCompare_f grow in step: each column added to the first
            /// gets exactly one value in the second, and each fragment starts with a separator so
            /// it can be appended to a fixed list.
            /// </summary>
            public string sColums_f;
            public string sVariables_f;
            public string sCompare_f;
            /// <summary>
            /// Receives the fetch indicator from FetchNext.
            /// </summary>
            public SalDecimal nInd_f;
        }

        /// <summary>
        /// _root is this object itself unless another implementation is handed to the second
        /// constructor.
        /// </summary>
        public fcDateiarchivRef()
        {
            _root = this;
        }

        public fcDateiarchivRef(IfcDateiarchivRef alternateRoot)
        {
            _root = alternateRoot;
        }

        /// <summary>
        /// Always returns 0, whether a row was inserted, already existed, or nModul_i was unset.
        /// </summary>
        public virtual SalDecimal Insert(SalDecimal nIdItem_p, fcSqlHandle cSql_p)
        {
            fcInsert instance = new fcInsert(this);
            SalDecimal retVal_l = (SalDecimal)0;
            instance.nIdItem_p = nIdItem_p;
            instance.cSql_p = cSql_p;
            instance.nIdRef_f = (SalDecimal)0;
            instance.sColums_f = string.Empty;
            instance.sVariables_f = string.Empty;
            instance.sCompare_f = string.Empty;
            instance.nInd_f = (SalDecimal)0;
            // The module condition comes first, so the WHERE text always starts with ID_MODUL;
            // without a module the method returns before building any SQL.
            if ((nModul_i > 0))
            {
                instance.sColums_f = instance.sColums_f + ", ID_MODUL";
                instance.sVariables_f = instance.sVariables_f + ", :nModul_i";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_MODUL = :nModul_i";
                // Example: nModul_i = 2, nRef1_i = 15 gives columns ", ID_MODUL, ID_ADR,
                // ID_ADRTYP" with values ", :nModul_i, :nRef1_i, :nModul_i", so ID_ADRTYP holds
                // the module number.
                if (nModul_i == 1 || nModul_i == 2 || nModul_i == 3)
                {
                    instance.sColums_f = instance.sColums_f + ", ID_ADR, ID_ADRTYP";
                    instance.sVariables_f = instance.sVariables_f + ", :nRef1_i, :nModul_i";
                }
            }
            else
            {
                return (SalDecimal)retVal_l;
            }
            // Each of ID_REF1 to ID_REF7 is always written and always compared; an id of zero or
            // below is stored and matched as the literal 0, so an unset ref and a ref of 0 are the
            // same link.
            instance.sColums_f = instance.sColums_f + ", ID_REF1";
            if ((nRef1_i > 0))
            {
                instance.sVariables_f = instance.sVariables_f + ", :nRef1_i";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF1 = :nRef1_i";
            }
            else
            {
                // With nRef1_i = 0 the value list gets ", 0" and the check gets "ID_REF1 = 0"
                // instead of a bind variable.
                instance.sVariables_f = instance.sVariables_f + ", 0";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF1 = 0";
            }
            instance.sColums_f = instance.sColums_f + ", ID_REF2";
            if ((nRef2_i > 0))
            {
                instance.sVariables_f = instance.sVariables_f + ", :nRef2_i";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF2 = :nRef2_i";
            }
            else
            {
                instance.sVariables_f = instance.sVariables_f + ", 0";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF2 = 0";
            }
            instance.sColums_f = instance.sColums_f + ", ID_REF3";
            if ((nRef3_i > 0))
            {
                instance.sVariables_f = instance.sVariables_f + ", :nRef3_i";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF3 = :nRef3_i";
            }
            else
            {
                instance.sVariables_f = instance.sVariables_f + ", 0";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF3 = 0";
            }
            instance.sColums_f = instance.sColums_f + ", ID_REF4";
            if ((nRef4_i > 0))
            {
                instance.sVariables_f = instance.sVariables_f + ", :nRef4_i";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF4 = :nRef4_i";
            }
            else
            {
                instance.sVariables_f = instance.sVariables_f + ", 0";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF4 = 0";
            }
            instance.sColums_f = instance.sColums_f + ", ID_REF5";
            if ((nRef5_i > 0))
            {
                instance.sVariables_f = instance.sVariables_f + ", :nRef5_i";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF5 = :nRef5_i";
            }
            else
            {
                instance.sVariables_f = instance.sVariables_f + ", 0";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF5 = 0";
            }
            instance.sColums_f = instance.sColums_f + ", ID_REF6";
            if ((nRef6_i > 0))
            {
                instance.sVariables_f = instance.sVariables_f + ", :nRef6_i";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF6 = :nRef6_i";
            }
            else
            {
                instance.sVariables_f = instance.sVariables_f + ", 0";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF6 = 0";
            }
            instance.sColums_f = instance.sColums_f + ", ID_REF7";
            if ((nRef7_i > 0))
            {
                instance.sVariables_f = instance.sVariables_f + ", :nRef7_i";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF7 = :nRef7_i";
            }
            else
            {
                instance.sVariables_f = instance.sVariables_f + ", 0";
                instance.sCompare_f = instance.sCompare_f + " AND" + System.Environment.NewLine + "	ID_REF7 = 0";
            }
            ((Globals)(object)GlobalSessionState.Get).sErrorSql = "SELECT	1" + System.Environment.NewLine + "FROM	SYSADM.DOKARCHIVREF" + System.Environment.NewLine + "WHERE	ID_DOKUMENT = :nIdItem_p" + instance.sCompare_f;
            System.Boolean localBool = false;
            // The existence check selects a constant for rows of this document whose module and
            // all seven refs equal the current values.
            try
            {
                SqlHandle hSql = instance.cSql_p.GetHandle();
                _ = ((Globals)(object)GlobalSessionState.Get).sErrorSql;
                SqlStatement tmpStmt = new SqlStatement(true);
                tmpStmt.SQLStatement = ((Globals)(object)GlobalSessionState.Get).sErrorSql;
                // The SalContext over the fcInsert context resolves the bind variables at
                // execution time from the current field values.
                localBool = Sql.PrepareAndExecute(hSql, tmpStmt, new SalContext((IVariableLookup)instance), true);
            }
            catch (SalSqlException exception)
            {
                // A failing SELECT is reported with error 10075, and the fetch below still runs.
                GlobalDefinitions.Fehler((SalDecimal)10075);
            }
            try
            {
                // Only whether one row comes back matters; the selected value itself is not kept.
                localBool = Sql.FetchNext(instance.cSql_p.GetHandle(), ref instance.nInd_f
                                  , new SalContext((IVariableLookup)instance), true);
            }
            catch (SalSqlException exception)
            {
                // A fetch that throws leaves localBool false, so it is treated like no existing
                // row and leads on to the INSERT.
                localBool = false;
                GlobalDefinitions.Fehler((SalDecimal)10075);
            }
            // Without a matching row a new link is written; with one, nothing changes.
            if (!localBool)
            {
                // The new row id comes from GetMaxNumber under the key DOKARCHIV_REF_ID on the
                // same handle.
                instance.nIdRef_f = GlobalDefinitions.GetMaxNumber((SalString)"DOKARCHIV_REF_ID", instance.cSql_p);
                // Whatever GetMaxNumber did on this handle is committed before the INSERT; the
                // INSERT itself is not committed here.
                instance.cSql_p.FctSqlCommit(true);
                ((Globals)(object)GlobalSessionState.Get).sErrorSql = "INSERT INTO SYSADM.DOKARCHIVREF" + System.Environment.NewLine + "	( ID, DAT_BEARB, ID_BEARBEITER, BEARBEITER," + System.Environment.NewLine + "	ID_DOKUMENT, KZ_UNI1, KZ_UNI2, KZ_UNI3" + instance.sColums_f + " )" + System.Environment.NewLine + "VALUES	( :nIdRef_f, " + GlobalDefinitions.SalDateToStrX((SalDate)System.DateTime.Now) + ", :cSystem_g.nSqlBearbeiterID_i, :cSystem_g.sSqlBearbeiter_i," + System.Environment.NewLine + "	:nIdItem_p, 0, 0, 0" + instance.sVariables_f + " )";
                // The INSERT sets a fixed list first (id, current date as a text literal from
                // SalDateToStrX, editor id and name bound from cSystem_g, document id, KZ_UNI1 to
                // KZ_UNI3 as 0), then appends sColums_f and sVariables_f, so with no module
                // columns the lists match exactly.
                try
                {
                    SqlHandle hSql = instance.cSql_p.GetHandle();
                    _ = ((Globals)(object)GlobalSessionState.Get).sErrorSql;
                    SqlStatement tmpStmt = new SqlStatement(true);
                    tmpStmt.SQLStatement = ((Globals)(object)GlobalSessionState.Get).sErrorSql;
                    localBool = Sql.PrepareAndExecute(hSql, tmpStmt, new SalContext((IVariableLookup)instance), true);
                }
                catch (SalSqlException exception)
                {
                    // A failing INSERT is reported with error 10074.
                    GlobalDefinitions.Fehler((SalDecimal)10074);
                }
            }
            return (SalDecimal)retVal_l;
        }

        /// <summary>
        /// Sets the module and all seven refs back to 0, so a following Insert does nothing until
        /// nModul_i is set again; always returns 0.
        /// </summary>
        public virtual SalDecimal Init()
        {
            SalDecimal retVal_l = (SalDecimal)0;
            nModul_i = (SalDecimal)0;
            nRef1_i = (SalDecimal)0;
            nRef2_i = (SalDecimal)0;
            nRef3_i = (SalDecimal)0;
            nRef4_i = (SalDecimal)0;
            nRef5_i = (SalDecimal)0;
            nRef6_i = (SalDecimal)0;
            nRef7_i = (SalDecimal)0;
            return (SalDecimal)retVal_l;
        }
    }
}
