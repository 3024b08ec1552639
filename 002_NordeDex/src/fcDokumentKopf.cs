/*
 * Reads document heads of types 5, 6, 9 and 10, and the history types 11 and 12, from SQL tables
 * and turns them into display-ready instances. GetDokument reads one head into this instance and
 * GetDokumente fills an array; both assemble a SELECT from GetTables, GetFrom, GetWhere and one of
 * the two INTO builders. The column list and the INTO list must match position for position.
 * GetWhere turns the instance's filled fields, the user's rights or an access code into the WHERE
 * text. After each row, Finish derives the flags, type name, date and amount texts, currency and
 * mail subject, while nDokTyp_i decides the table, the key column and the type written back.
 */
using Vallara.TD.Runtime.SalSystem;
using System;
using Vallara.TD.Runtime.Web;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.Flat;


namespace NordeDex {
    /// <summary>
    /// The public fields serve twice: set by the caller before a read they act as search criteria
    /// in GetWhere, and after the read they hold the row, because the INTO lists name them
    /// directly, as in :nDokID_i.
    /// </summary>
    public 	class fcDokumentKopf : Vallara.TD.Runtime.SalSystem.SalFunctionalClass, IfcDokumentKopf, Vallara.TD.Runtime.SalSystem.IVarLookupFunClass {
        /// <summary>
        /// Completes a head read from the table: status flags, type name, date and amount texts,
        /// currency, the archive flag (the history types 11 and 12) and the mail subject.
        /// </summary>
        public virtual SalDecimal Finish()
        {
            // FinishStatus and SetDokTyp only look at fields already read, so their order among
            // the first steps does not matter.
            FinishStatus();
            SetDokTyp();
            // The currency must be set before the amounts below, because FmtWaehrung formats with
            // cWaehrung_i.
            SetWaehrung(sWaehrung_i);
            sErstellt_i = GlobalDefinitions.FmtDatum(dErstellt_i);
            sAU_i = GlobalDefinitions.FmtDatum(dAU_i);
            sLS_i = GlobalDefinitions.FmtDatum(dLS_i);
            sRG_i = GlobalDefinitions.FmtDatum(dRG_i);
            sFertig_i = GlobalDefinitions.FmtDatum(dFertig_i);
            sVersand_i = GlobalDefinitions.FmtDatum(dVersand_i);
            sDisponiert_i = GlobalDefinitions.FmtDatum(dDisponiert_i);
            sFS_i = GlobalDefinitions.FmtDatum(dFS_i);
            sLiefertermin_i = GlobalDefinitions.FmtDatum(dLiefertermin_i);
            // The amounts are formatted only when prices are shown, as for the positions.
            bool bPreis_l = ((Globals)GlobalSessionState.Get).cSystem_g.cConfig_i.GetShowPreis();
            // When prices are hidden, GetFrom and GetIntoInstance also leave the two amount
            // columns out, so nNetto_i and nBrutto_i were not read and the texts stay empty.
            sNetto_i = bPreis_l ? GlobalDefinitions.FmtWaehrung(nNetto_i, cWaehrung_i) : "";
            sBrutto_i = bPreis_l ? GlobalDefinitions.FmtWaehrung(nBrutto_i, cWaehrung_i) : "";
            // The flag follows the type after the read, so a head found in a history table, read
            // with type 11 or 12, is marked; type 6 or 10 is not.
            bArchiviert_i = nDokTyp_i == 11 || nDokTyp_i == 12;
            sArchiviert_i = bArchiviert_i ? "archiviert" : "";
            // Runs last; the subject uses nDokID_i, sBetreff_i, the main address and
            // dLiefertermin_i, all set by the read.
            MakeMailBetreff();
            return 0;
        }
        /// <summary>The head table of a document type, and that of its history (orders and purchase orders only).</summary>
        private void GetTables(ref string sTable1_p, ref string sTable2_p)
        {
            // Only the first table is set for types 5 and 9, so sTable2_p keeps its value, which
            // the callers preset to "". For any other type neither argument is touched and callers
            // see an empty first table.
            switch ((long)(decimal)nDokTyp_i)
            {
            case 5: sTable1_p = "SYSADM.A21ANGKOPF"; break;
            case 9: sTable1_p = "SYSADM.B21ANGKOPF"; break;
            // History types share the current table of their base type, so 6 and 11 both give the
            // same pair, as do 10 and 12.
            case 6: case 11: sTable1_p = "SYSADM.A21AUFTRAGKOPF"; sTable2_p = "SYSADM.H21AUFTRAGKOPF"; break;
            case 10: case 12: sTable1_p = "SYSADM.B21AUFTRAGKOPF"; sTable2_p = "SYSADM.H21BESTKOPF"; break;
            }
        }
        /// <summary>
        /// Reads the document its fields describe; when it is not among the current ones and
        /// archived documents are searched too (nArchiviertSuche_i not 0), from the history.
        /// Returns 1 when found, else 0.
        /// </summary>
        public virtual SalDecimal GetDokument()
        {
            // The context carries the variables the SQL refers to; the instance is passed to it so
            // names such as :nDokID_i can be looked up.
            CountContext ctx = new CountContext(this);
            ctx.cSql_f = new fcSqlHandle();
            ctx.sTable1_f = "";
            ctx.sTable2_f = "";
            // The tables are chosen with the type as given, before it is changed below; 11 and 6
            // give the same pair, so the change does not matter here.
            GetTables(ref ctx.sTable1_f, ref ctx.sTable2_f);
            // An unknown type has no table and the method returns 0 without any SQL.
            if (ctx.sTable1_f == "")
                return 0;
            // The type in the select list and the key column follow nDokTyp_i, so it is set before each read.
            SalDecimal Read(string sTable_p)
            {
                // The WHERE text is rebuilt on each call, and GetFrom writes nDokTyp_i as a
                // literal column, so the value in the row follows the type set just before each
                // read.
                ctx.sWhere_f = GetWhere(null);
                // The statement reads the columns of GetFrom(null) into the instance's own fields.
                // The return value of SelectInto is used as the count found.
                return GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom(null) + "\r\nFROM\t" + sTable_p +
                    (ctx.sWhere_f != "" ? "\r\nWHERE\t" + ctx.sWhere_f : "") + "\r\nINTO\t" + GetIntoInstance(null), ctx, 10080, 1);
            }
            // A history type asked for directly is first looked up among the current heads: 11
            // becomes 6, 12 becomes 10.
            if (nDokTyp_i == 11 || nDokTyp_i == 12)
                nDokTyp_i = nDokTyp_i == 11 ? 6 : 10;
            // With nArchiviertSuche_i at 0, GetWhere adds the filter that the history date is
            // empty; at 1 it asks for a set history date; other values add no filter.
            ctx.nAnzahl_f = Read(ctx.sTable1_f);
            // The history table is tried only when nothing was found, a history table exists
            // (types 6, 10, 11, 12) and the search includes archived documents. For example, type
            // 11 with search 1: read 6 from the current table, find nothing, read again as 11 from
            // the history table.
            if (ctx.nAnzahl_f == 0 && ctx.sTable2_f != "" && nArchiviertSuche_i != 0)
            {
                // Switching the type before the second read makes GetFrom put 11 or 12 into the
                // row, so Finish marks the head as archived.
                nDokTyp_i = nDokTyp_i == 6 ? 11 : 12;
                ctx.nAnzahl_f = Read(ctx.sTable2_f);
            }
            // Finish runs only on a found row; when nothing is found the type stays as last set,
            // so a call with 11 and no hit leaves 6 or 11 in nDokTyp_i.
            if (ctx.nAnzahl_f > 0)
                Finish();
            // The caller gets the count of the last read performed.
            return ctx.nAnzahl_f;
        }
        /// <summary>
        /// Lists the documents its fields describe, newest first; with an access code
        /// (cLogin_p) the open orders of that code's customer. Returns their number.
        /// </summary>
        public virtual SalDecimal GetDokumente(SalArray<fcDokumentKopf> cDok_p, fcLoginFree cLogin_p)
        {
            // The context fields cDok_p and nCount_f are the names the INTO list uses
            // (:cDok_p[nCount_f]), so each row goes into the array element at the current count.
            ListContext ctx = new ListContext(this);
            ctx.cDok_p = cDok_p;
            ctx.cLogin_p = cLogin_p;
            ctx.cSql_f = new fcSqlHandle();
            ctx.sTable1_f = "";
            ctx.sTable2_f = "";
            // GetWhere runs before GetTables on purpose: in access-code mode it sets nDokTyp_i to
            // 6 when the code is found, which then selects the current order table.
            ctx.sWhere_f = GetWhere(ctx.cLogin_p);
            // Without an access code the type is not changed here.
            GetTables(ref ctx.sTable1_f, ref ctx.sTable2_f);
            if (ctx.sTable1_f == "")
                return 0;
            // The history types 11 and 12 are read from the history table.
            if (nDokTyp_i == 11 || nDokTyp_i == 12)
                ctx.sTable1_f = ctx.sTable2_f;
            // Column 1 is the document number (ANGNR or AUFNR), so the list comes out by
            // descending number.
            GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom(ctx.cLogin_p) + "\r\nFROM\t" + ctx.sTable1_f +
                (ctx.sWhere_f != "" ? "\r\nWHERE\t" + ctx.sWhere_f : "") + "\r\nORDER BY 1 DESC\r\nINTO\t" + GetIntoLocalArray(ctx.cLogin_p), ctx, 10081, 0, () =>
                {
                    // Called once per fetched row; the row has just been read into element
                    // nCount_f, so Finish works on it before the index moves on.
                    cDok_p[(int)ctx.nCount_f].Finish();
                    // Raising the count after Finish makes the next row land in the next element;
                    // after the last row it equals the number of rows.
                    ctx.nCount_f = ctx.nCount_f + 1;
                });
            // 0 when no table was found for the type or no row matched.
            return ctx.nCount_f;
        }

        /// <summary>
        /// Set by the constructors: this instance by default, or the alternate root passed in.
        /// </summary>
        private IfcDokumentKopf root;
        /// <summary>
        /// Locals of GetDokument kept in a context object so the SQL text can refer to them by
        /// name.
        /// </summary>
        private sealed class CountContext : Vallara.TD.Runtime.SalSystem.SalFunctionContext{
            public CountContext(Vallara.TD.Runtime.SalSystem.IVariableLookup pCtx) : base(pCtx) {}
            /// <summary>
            /// Count returned by the read or reads.
            /// </summary>
            public Vallara.TD.Runtime.SalSystem.SalDecimal nAnzahl_f;
            public Vallara.TD.Runtime.SalSystem.SalDecimal nError_f;
            public string sHistorie_f;
            public string sTable1_f;
            public string sTable2_f;
            public string sWhere_f;
            public fcSqlHandle cSql_f;
        }
        /// <summary>
        /// Locals of GetDokumente; cDok_p and nCount_f are named in the INTO list, so they must be
        /// context fields of exactly these names.
        /// </summary>
        private sealed class ListContext : Vallara.TD.Runtime.SalSystem.SalFunctionContext{
            public ListContext(Vallara.TD.Runtime.SalSystem.IVariableLookup pCtx) : base(pCtx) {}
            public Vallara.TD.Runtime.SalSystem.SalArray<fcDokumentKopf> cDok_p;
            public fcLoginFree cLogin_p;
            public Vallara.TD.Runtime.SalSystem.SalDecimal nAnzahl_f;
            public Vallara.TD.Runtime.SalSystem.SalDecimal nCount_f;
            public Vallara.TD.Runtime.SalSystem.SalDecimal nError_f;
            public string sTable1_f;
            public string sTable2_f;
            public string sWhere_f;
            public fcSqlHandle cSql_f;
        }
        /// <summary>
        /// Locals of GetWhere; cLogin_p and nKnr_f are bound by name in the access-code query.
        /// </summary>
        private sealed class WhereContext : Vallara.TD.Runtime.SalSystem.SalFunctionContext{
            public WhereContext(Vallara.TD.Runtime.SalSystem.IVariableLookup pCtx) : base(pCtx) {}
            public fcLoginFree cLogin_p;
            public string sWhere_f;
            public string sTemp_f;
            public string sSpalte_f;
            /// <summary>
            /// Customer number fetched for an access code, used to build the WHERE text.
            /// </summary>
            public Vallara.TD.Runtime.SalSystem.SalDecimal nKnr_f;
            public fcSqlHandle cSql_f;
            public Vallara.TD.Runtime.SalSystem.SalDecimal nInd_f;
        }
        //******************************************************************************/
        // ATTRIBUTES
        //******************************************************************************/
        public  	Vallara.TD.Runtime.SalSystem.SalDecimal			nDokID_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        /// <summary>
        /// Document type: 5, 6, 9, 10, or 11 and 12 for heads from a history table. It chooses the
        /// table, the key column and the name in SetDokTyp.
        /// </summary>
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nDokTyp_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   string                                         sDokTyp_i = string.Empty;
        /// <summary>
        /// Dates read from the head; FinishStatus turns some of them into flags and Finish formats
        /// them into the s... fields below.
        /// </summary>
        public   Vallara.TD.Runtime.SalSystem.SalDate             dAU_i= default(Vallara.TD.Runtime.SalSystem.SalDate);
        public   Vallara.TD.Runtime.SalSystem.SalDate             dErstellt_i= default(Vallara.TD.Runtime.SalSystem.SalDate);
        public   Vallara.TD.Runtime.SalSystem.SalDate             dFertig_i= default(Vallara.TD.Runtime.SalSystem.SalDate);
        public   Vallara.TD.Runtime.SalSystem.SalDate             dDisponiert_i= default(Vallara.TD.Runtime.SalSystem.SalDate);
        public   Vallara.TD.Runtime.SalSystem.SalDate             dLiefertermin_i= default(Vallara.TD.Runtime.SalSystem.SalDate);
        public   Vallara.TD.Runtime.SalSystem.SalDate             dLS_i= default(Vallara.TD.Runtime.SalSystem.SalDate);
        public   Vallara.TD.Runtime.SalSystem.SalDate             dFS_i= default(Vallara.TD.Runtime.SalSystem.SalDate);
        public   Vallara.TD.Runtime.SalSystem.SalDate             dRG_i= default(Vallara.TD.Runtime.SalSystem.SalDate);
        public   Vallara.TD.Runtime.SalSystem.SalDate             dVersand_i= default(Vallara.TD.Runtime.SalSystem.SalDate);
        /// <summary>
        /// Date texts filled by Finish from the d... fields of the same name.
        /// </summary>
        public   string                                         sAU_i = string.Empty;
        public   string                                         sErstellt_i = string.Empty;
        public   string                                         sFertig_i = string.Empty;
        public   string                                         sDisponiert_i = string.Empty;
        public   string                                         sLiefertermin_i = string.Empty;
        /// <summary>
        /// Read as a text directly from L_TERMIN_ZUSAGE, not derived from a date.
        /// </summary>
        public   string                                         sLieferterminZusage_i = string.Empty;
        public   string                                         sLS_i = string.Empty;
        public   string                                         sFS_i = string.Empty;
        public   string                                         sRG_i = string.Empty;
        public   string                                         sVersand_i = string.Empty;
        /// <summary>
        /// Short labels set by FinishStatus, shown next to the matching numeric flag.
        /// </summary>
        public   string                                         sStatusAuftragGedruckt_i = string.Empty;
        public   string                                         sStatusBestellungGedruckt_i = string.Empty;
        public   string                                         sStatusFertigungsscheinGedruckt_i = string.Empty;
        public   string                                         sStatusLieferscheinGedruckt_i = string.Empty;
        public   string                                         sStatusRechnungGedruckt_i = string.Empty;
        public   string                                         sStatusAufmassscheinGedruckt_i = string.Empty;
        public   string                                         sStatusVersicherungsabtretungGedruckt_i = string.Empty;
        public   string                                         sStatusPacklisteGedruckt_i = string.Empty;
        public   string                                         sStatusKontrolllisteGedruckt_i = string.Empty;
        public   string                                         sStatusEtikettGedruckt_i = string.Empty;
        public   string                                         sStatusOptimiert_i = string.Empty;
        public   string                                         sStatusFertig_i = string.Empty;
        public   string                                         sStatusDisponiert_i = string.Empty;
        public   string                                         sStatusVersendet_i = string.Empty;
        /// <summary>
        /// Flags 0 or 1 for the labels above; FinishStatus derives only the ones that have a date
        /// field.
        /// </summary>
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusAuftragGedruckt_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusBestellungGedruckt_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusFertigungsscheinGedruckt_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusLieferscheinGedruckt_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusRechnungGedruckt_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusAufmassscheinGedruckt_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusVersicherungsabtretungGedruckt_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusPacklisteGedruckt_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusKontrolllisteGedruckt_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusEtikettGedruckt_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusOptimiert_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusFertig_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusDisponiert_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nStatusVersendet_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        /// <summary>
        /// Amounts read only when prices are shown; Finish formats them into sNetto_i and
        /// sBrutto_i.
        /// </summary>
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nNetto_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nBrutto_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   string                                         sNetto_i = string.Empty;
        public   string                                         sBrutto_i = string.Empty;
        public   string                                         sAD_i = string.Empty;
        public   string                                         sBearbeiter_i = string.Empty;
        public   string                                         sBearbeiterTelefon_i = string.Empty;
        public   string                                         sBereich_i = string.Empty;
        public   string                                         sBetreff_i = string.Empty;
        /// <summary>
        /// Built by MakeMailBetreff from the system's subject template.
        /// </summary>
        public   string                                         sMailBetreff_i = string.Empty;
        public   string                                         sTour_i = string.Empty;
        public   string                                         sSperrkennzeichen_i = string.Empty;
        /// <summary>
        /// Currency code read from WAEHRUNG; Finish resolves it into cWaehrung_i.
        /// </summary>
        public   string                                         sWaehrung_i = string.Empty;
        public   bool                                           bArchiviert_i = false;
        public   string                                         sArchiviert_i = string.Empty;
        /// <summary>
        /// Search option for GetWhere and GetDokument: 0 current heads only, 1 archived only, other
        /// values no filter; any value other than 0 lets GetDokument fall back to the history
        /// table.
        /// </summary>
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nArchiviertSuche_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        /// <summary>
        /// The main address fields and nAdressID_i or nAdressTyp_i also work as filters in GetWhere
        /// when set above 0, and the match code as a prefix.
        /// </summary>
        public   fcAdresse                                      cHauptadresse_i= new fcAdresse();
        public   fcAdresse                                      cLieferadresse_i= new fcAdresse();
        public   fcWaehrung                                     cWaehrung_i= new fcWaehrung();
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nAdressID_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
        public   Vallara.TD.Runtime.SalSystem.SalDecimal          nAdressTyp_i= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
                /// <summary>
                /// Without an alternate root the instance is its own root.
                /// </summary>
                public fcDokumentKopf()
        	{root=this;}
                public fcDokumentKopf(IfcDokumentKopf alternateRoot)
        	{root=alternateRoot;}
        /// <summary>
        /// Sets the status labels, then derives seven flags from their dates: each is 1 when its
        /// date is not null, else 0. The flags without a date here keep their values.
        /// </summary>
        public virtual Vallara.TD.Runtime.SalSystem.SalDecimal FinishStatus() {
            Vallara.TD.Runtime.SalSystem.SalDecimal f_ret = (Vallara.TD.Runtime.SalSystem.SalDecimal)0;
            sStatusAuftragGedruckt_i= "AB";
            sStatusBestellungGedruckt_i= "BS";
            sStatusFertigungsscheinGedruckt_i= "FS";
            sStatusLieferscheinGedruckt_i= "LS";
            sStatusRechnungGedruckt_i= "RG";
            sStatusAufmassscheinGedruckt_i= "M";
            sStatusVersicherungsabtretungGedruckt_i= "V";
            sStatusPacklisteGedruckt_i= "P";
            sStatusKontrolllisteGedruckt_i= "K";
            sStatusEtikettGedruckt_i= "E";
            sStatusOptimiert_i= "o";
            sStatusFertig_i= "f";
            sStatusDisponiert_i= "d";
            sStatusVersendet_i= "v";
            // Example: a head with DAT_BESTAETIGUNG read into dAU_i and no DAT_LIEFER gets
            // nStatusAuftragGedruckt_i 1 and nStatusLieferscheinGedruckt_i 0.
            if (dAU_i==Vallara.TD.Runtime.SalSystem.SalDate.Null) {
                nStatusAuftragGedruckt_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(0);
            } else {
                nStatusAuftragGedruckt_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(1);
            }
            if (dLS_i==Vallara.TD.Runtime.SalSystem.SalDate.Null) {
                nStatusLieferscheinGedruckt_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(0);
            } else {
                nStatusLieferscheinGedruckt_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(1);
            }
            if (dFS_i==Vallara.TD.Runtime.SalSystem.SalDate.Null) {
                nStatusFertigungsscheinGedruckt_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(0);
            } else {
                nStatusFertigungsscheinGedruckt_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(1);
            }
            if (dRG_i==Vallara.TD.Runtime.SalSystem.SalDate.Null) {
                nStatusRechnungGedruckt_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(0);
            } else {
                nStatusRechnungGedruckt_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(1);
            }
            if (dFertig_i==Vallara.TD.Runtime.SalSystem.SalDate.Null) {
                nStatusFertig_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(0);
            } else {
                nStatusFertig_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(1);
            }
            if (dDisponiert_i==Vallara.TD.Runtime.SalSystem.SalDate.Null) {
                nStatusDisponiert_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(0);
            } else {
                nStatusDisponiert_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(1);
            }
            if (dVersand_i==Vallara.TD.Runtime.SalSystem.SalDate.Null) {
                nStatusVersendet_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(0);
            } else {
                nStatusVersendet_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(1);
            }
            return f_ret;
        }
        /// <summary>
        /// Maps the six known types to names; the history types get an asterisk. Any other type
        /// leaves sDokTyp_i unchanged.
        /// </summary>
        public virtual Vallara.TD.Runtime.SalSystem.SalDecimal SetDokTyp() {
            Vallara.TD.Runtime.SalSystem.SalDecimal f_ret = (Vallara.TD.Runtime.SalSystem.SalDecimal)0;
            switch( (long)(decimal)nDokTyp_i ) {
            case 5:
            	sDokTyp_i= "Angebot";
                break ;
            case 6:
            	sDokTyp_i= "Auftrag";
                break ;
            case 11:
            	sDokTyp_i= "Auftrag*";
                break ;
            case 9:
            	sDokTyp_i= "Anfrage";
                break ;
            case 10:
            	sDokTyp_i= "Bestellung";
                break ;
            case 12:
            	sDokTyp_i= "Bestellung*";
                break ;
            }
            return f_ret;
        }
        /// <summary>
        /// Replaces cWaehrung_i with the system's currency object for the given code.
        /// </summary>
        public virtual Vallara.TD.Runtime.SalSystem.SalDecimal SetWaehrung(string sWaehrung_p) {
            Vallara.TD.Runtime.SalSystem.SalDecimal f_ret = (Vallara.TD.Runtime.SalSystem.SalDecimal)0;
            cWaehrung_i= ((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.GetWaehrung(sWaehrung_p);
            return f_ret;
        }
        /// <summary>
        /// Fills the system's subject template by replacing placeholders; each placeholder that has
        /// no value in a head is replaced with empty text so it does not show.
        /// </summary>
        public virtual Vallara.TD.Runtime.SalSystem.SalDecimal MakeMailBetreff() {
            string sTemp_f;
            Vallara.TD.Runtime.SalSystem.SalDecimal f_ret = (Vallara.TD.Runtime.SalSystem.SalDecimal)0;
            sTemp_f= string.Empty;
            // Types 9 and 10 use the template held in sMailBetreffEk_i; every other type,
            // including 11 and 12, uses sMailBetreffVk_i.
            switch( (long)(decimal)nDokTyp_i ) {
            case 9:
            case 10:
            	sTemp_f= ((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.sMailBetreffEk_i;
                break ;
            default:
            	sTemp_f= ((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.sMailBetreffVk_i;
                break ;
            }
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Betreff>", sBetreff_i);
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Betreff (Bezug)>", "");
            // <Dokument> and <Dokument Nr.> both receive the document number.
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Dokument>", GlobalDefinitions.NSX(nDokID_i));
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Dokument (Bezug)>", "");
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Dokument Nr.>", GlobalDefinitions.NSX(nDokID_i));
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Dokument Nr. (Bezug)>", "");
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Dokument Typ>", "");
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Dokument Typ (Bezug)>", "");
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Firma>", ((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.GetFirmaLang());
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Firma kurz>", ((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.GetFirmaKurz());
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Kommission>", "");
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Kommission (Bezug)>", "");
            // The customer name and number come from the main address as read, so a head read by
            // access code, which reads no address, gives whatever those fields held before.
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Kunde>", cHauptadresse_i.sName1_i);
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Kunde Nr.>", GlobalDefinitions.NSX(cHauptadresse_i.nID_i));
            sTemp_f= GlobalDefinitions.ElriliaStrSubstitute(sTemp_f, "<Lieferdatum>", GlobalDefinitions.SalDateToStrX(dLiefertermin_i));
            // The template text after all replacements; placeholders not listed here remain as
            // they are.
            sMailBetreff_i= sTemp_f;
            return f_ret;
        }
        /// <summary>
        /// Builds the column list; its order must match GetIntoInstance and GetIntoLocalArray for
        /// the same argument. The type is written as a literal, so the row's type is the value of
        /// nDokTyp_i when the text was built.
        /// </summary>
        public virtual string GetFrom(fcLoginFree cLoginFree_p) {
            string sDok_f, sTemp_f;
            string f_ret = "";
            sDok_f= string.Empty;
            sTemp_f= string.Empty;
            // Offers and inquiries (5, 9) are keyed by ANGNR, all order types by AUFNR; an unknown
            // type leaves the key empty, but the callers stop before building SQL in that case.
            switch( (long)(decimal)nDokTyp_i ) {
            case 5:
            case 9:
                sDok_f= "ANGNR";
                break ;
            case 11:
            case 6:
            case 12:
            case 10:
                sDok_f= "AUFNR";
                break ;
            }
            // Without an access code, all columns are read, including both addresses, staff data
            // and currency, plus the two amounts when prices are shown.
            if (cLoginFree_p==null) {
                if (((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.cConfig_i.GetShowPreis())
                sTemp_f= ", ZWISCHENSUMME2, GESAMTBETRAG";
                f_ret= sDok_f+", "+GlobalDefinitions.NSX(nDokTyp_i)+", KOPFZEILE, L_TERMIN, L_TERMIN_ZUSAGE, TOUR, SPERR_KZ, KNR, KZ_ADRESSTYP,\r\n\tERSTDAT, DAT_BESTAETIGUNG, DAT_LIEFER, DAT_RECHNUNG, DAT_FERTIGMELD, DAT_AUSLIEFER, DAT_DISPONIERT, DAT_FERTSCHEIN,\r\n\tKZ_ADRESSTYP, KNR, KUNDEN_MC, NAME1, NAME2, NAME3, STRASSE, PLZ, ORT, L_TLF, MAIL,\r\n\tL_KZ_ADRESSTYP, L_KNR, L_MCODE, L_NAME1, L_NAME2, L_NAME3, L_STRASSE, L_PLZ, L_ORT, L_APARTNER_TLF, L_MAIL,\r\n\tADIENST, BEARB, TLF_DURCHWAHL, AV_BEREICH, WAEHRUNG"+sTemp_f;
            } else {
                // With an access code only 13 columns are read: no addresses, no amounts and no
                // invoice date.
                f_ret= sDok_f+", "+GlobalDefinitions.NSX(nDokTyp_i)+", KOPFZEILE, L_TERMIN, TOUR, SPERR_KZ,\r\n\tERSTDAT, DAT_BESTAETIGUNG, DAT_LIEFER, DAT_FERTIGMELD, DAT_AUSLIEFER, DAT_DISPONIERT, DAT_FERTSCHEIN ";
            }
            return f_ret;
        }
        /// <summary>
        /// INTO list for one head read into this instance; each entry matches the column at the
        /// same position in GetFrom, for example KOPFZEILE into sBetreff_i and L_TERMIN into
        /// dLiefertermin_i.
        /// </summary>
        public virtual string GetIntoInstance(fcLoginFree cLogin_p) {
            string sTemp_f;
            string f_ret = "";
            sTemp_f= string.Empty;
            // The price check here and in GetFrom must give the same answer, otherwise the column
            // and variable counts would differ.
            if (cLogin_p==null) {
                if (((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.cConfig_i.GetShowPreis())
                sTemp_f= ", :nNetto_i, :nBrutto_i ";
                f_ret= ":nDokID_i, :nDokTyp_i, :sBetreff_i, :dLiefertermin_i, :sLieferterminZusage_i, :sTour_i, :sSperrkennzeichen_i, :nAdressID_i, :nAdressTyp_i,\r\n\t:dErstellt_i, :dAU_i, :dLS_i, :dRG_i, :dFertig_i, :dVersand_i, :dDisponiert_i, :dFS_i,\r\n\t:cHauptadresse_i.nAdressTyp_i, :cHauptadresse_i.nID_i, :cHauptadresse_i.sMcode_i, :cHauptadresse_i.sName1_i, :cHauptadresse_i.sName2_i, :cHauptadresse_i.sName3_i,\r\n\t:cHauptadresse_i.sStrasse_i, :cHauptadresse_i.sPLZ_i, :cHauptadresse_i.sOrt_i, :cHauptadresse_i.sTlf1_i, :cHauptadresse_i.sMail_i,\r\n\t:cLieferadresse_i.nAdressTyp_i, :cLieferadresse_i.nID_i, :cLieferadresse_i.sMcode_i, :cLieferadresse_i.sName1_i, :cLieferadresse_i.sName2_i, :cLieferadresse_i.sName3_i,\r\n\t:cLieferadresse_i.sStrasse_i, :cLieferadresse_i.sPLZ_i, :cLieferadresse_i.sOrt_i, :cLieferadresse_i.sTlf1_i, :cLieferadresse_i.sMail_i,\r\n\t:sAD_i, :sBearbeiter_i, :sBearbeiterTelefon_i, :sBereich_i, :sWaehrung_i"+sTemp_f;
            } else {
                // 13 variables, matching the 13 columns of GetFrom with an access code.
                f_ret= ":nDokID_i, :nDokTyp_i, :sBetreff_i, :dLiefertermin_i, :sTour_i, :sSperrkennzeichen_i,\r\n\t:dErstellt_i, :dAU_i, :dLS_i, :dFertig_i, :dVersand_i, :dDisponiert_i, :dFS_i ";
            }
            return f_ret;
        }
        /// <summary>
        /// Same list as GetIntoInstance, but each name points at element nCount_f of cDok_p, which
        /// the list reader moves forward after each row.
        /// </summary>
        public virtual string GetIntoLocalArray(fcLoginFree cLogin_p) {
            string sArray_f;
            string f_ret = "";
            sArray_f= string.Empty;
            if (cLogin_p==null) {
                if (((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.cConfig_i.GetShowPreis())
                sArray_f= ", :cDok_p[nCount_f].nNetto_i, :cDok_p[nCount_f].nBrutto_i ";
                f_ret= ":cDok_p[nCount_f].nDokID_i, :cDok_p[nCount_f].nDokTyp_i, :cDok_p[nCount_f].sBetreff_i, :cDok_p[nCount_f].dLiefertermin_i, :cDok_p[nCount_f].sLieferterminZusage_i, :cDok_p[nCount_f].sTour_i, :cDok_p[nCount_f].sSperrkennzeichen_i, :cDok_p[nCount_f].nAdressID_i, :cDok_p[nCount_f].nAdressTyp_i,\r\n\t:cDok_p[nCount_f].dErstellt_i, :cDok_p[nCount_f].dAU_i, :cDok_p[nCount_f].dLS_i, :cDok_p[nCount_f].dRG_i, :cDok_p[nCount_f].dFertig_i, :cDok_p[nCount_f].dVersand_i, :cDok_p[nCount_f].dDisponiert_i, :cDok_p[nCount_f].dFS_i,\r\n\t:cDok_p[nCount_f].cHauptadresse_i.nAdressTyp_i, :cDok_p[nCount_f].cHauptadresse_i.nID_i, :cDok_p[nCount_f].cHauptadresse_i.sMcode_i, :cDok_p[nCount_f].cHauptadresse_i.sName1_i, :cDok_p[nCount_f].cHauptadresse_i.sName2_i, :cDok_p[nCount_f].cHauptadresse_i.sName3_i,\r\n\t:cDok_p[nCount_f].cHauptadresse_i.sStrasse_i, :cDok_p[nCount_f].cHauptadresse_i.sPLZ_i, :cDok_p[nCount_f].cHauptadresse_i.sOrt_i, :cDok_p[nCount_f].cHauptadresse_i.sTlf1_i, :cDok_p[nCount_f].cHauptadresse_i.sMail_i,\r\n\t:cDok_p[nCount_f].cLieferadresse_i.nAdressTyp_i, :cDok_p[nCount_f].cLieferadresse_i.nID_i, :cDok_p[nCount_f].cLieferadresse_i.sMcode_i, :cDok_p[nCount_f].cLieferadresse_i.sName1_i, :cDok_p[nCount_f].cLieferadresse_i.sName2_i, :cDok_p[nCount_f].cLieferadresse_i.sName3_i,\r\n\t:cDok_p[nCount_f].cLieferadresse_i.sStrasse_i, :cDok_p[nCount_f].cLieferadresse_i.sPLZ_i, :cDok_p[nCount_f].cLieferadresse_i.sOrt_i, :cDok_p[nCount_f].cLieferadresse_i.sTlf1_i, :cDok_p[nCount_f].cLieferadresse_i.sMail_i,\r\n\t:cDok_p[nCount_f].sAD_i, :cDok_p[nCount_f].sBearbeiter_i, :cDok_p[nCount_f].sBearbeiterTelefon_i, :cDok_p[nCount_f].sBereich_i, :cDok_p[nCount_f].sWaehrung_i"+sArray_f;
            } else {
                f_ret= ":cDok_p[nCount_f].nDokID_i, :cDok_p[nCount_f].nDokTyp_i, :cDok_p[nCount_f].sBetreff_i, :cDok_p[nCount_f].dLiefertermin_i, :cDok_p[nCount_f].sTour_i, :cDok_p[nCount_f].sSperrkennzeichen_i,\r\n\t:cDok_p[nCount_f].dErstellt_i, :cDok_p[nCount_f].dAU_i, :cDok_p[nCount_f].dLS_i, :cDok_p[nCount_f].dFertig_i, :cDok_p[nCount_f].dVersand_i, :cDok_p[nCount_f].dDisponiert_i, :cDok_p[nCount_f].dFS_i ";
            }
            return f_ret;
        }
        /// <summary>
        /// Returns the WHERE text without the keyword; an empty text means no filter. Without an
        /// access code it filters by the instance's fields and the user's rights; with one it looks
        /// up the code's customer.
        /// </summary>
        public virtual string GetWhere( fcLoginFree cLogin_p ) {
            WhereContext context = new WhereContext(this);
            context.cLogin_p= cLogin_p;
            context.sWhere_f= string.Empty;
            context.sTemp_f= string.Empty;
            context.sSpalte_f= string.Empty;
            context.nKnr_f= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
            context.cSql_f= new fcSqlHandle();
            context.nInd_f= default(Vallara.TD.Runtime.SalSystem.SalDecimal);
            // Each condition below is joined to the previous ones with AND and a new line.
            // Example: type 6, nDokID_i 4711 and search 0 gives "AUFNR = 4711 AND" then "@IF(
            // DAT_HISTORIE, 1, 0 ) = 0", before any rights filters.
            if (context.cLogin_p==null) {
                // For an unknown type the key column stays empty; a document number filter would
                // then start with " = ".
                switch( (long)(decimal)(nDokTyp_i) ) {
                case 6:
                case 11:
                case 10:
                case 12:
                    context.sSpalte_f = "AUFNR";
                    break ;
                case 5:
                case 9:
                    context.sSpalte_f = "ANGNR";
                    break ;
                }
                // Dokument.nID
                if (nDokID_i!=Vallara.TD.Runtime.SalSystem.SalDecimal.Null&&
                nDokID_i>0L) {
                    // Null or values at 0 or below mean the criterion is not set, here and for the
                    // other numeric filters.
                    if (context.sWhere_f!="") context.sWhere_f= context.sWhere_f+" AND "+"\r\n\t";
                    context.sWhere_f= context.sWhere_f+context.sSpalte_f+" = "+GlobalDefinitions.NSX(nDokID_i);
                }
                // Dokument.nAdrID
                if (nAdressID_i!=Vallara.TD.Runtime.SalSystem.SalDecimal.Null&&
                nAdressID_i>0L) {
                    if (context.sWhere_f!="") context.sWhere_f= context.sWhere_f+" AND "+"\r\n\t";
                    // nAdressID_i and the main address ID both filter KNR; when both are set, both
                    // conditions apply.
                    context.sWhere_f= context.sWhere_f+"KNR = "+GlobalDefinitions.NSX(nAdressID_i);
                }
                // Dokument.nAdrTyp
                if (nAdressTyp_i!=Vallara.TD.Runtime.SalSystem.SalDecimal.Null&&
                nAdressTyp_i>0L) {
                    if (context.sWhere_f!="") context.sWhere_f= context.sWhere_f+" AND "+"\r\n\t";
                    context.sWhere_f= context.sWhere_f+"KZ_ADRESSTYP = "+GlobalDefinitions.NSX(nAdressTyp_i);
                }
                // Dokument.cHauptadr.nID
                if (cHauptadresse_i.nID_i!=Vallara.TD.Runtime.SalSystem.SalDecimal.Null&&
                cHauptadresse_i.nID_i>0L) {
                    if (context.sWhere_f!="") context.sWhere_f= context.sWhere_f+" AND "+"\r\n\t";
                    context.sWhere_f= context.sWhere_f+"KNR = "+GlobalDefinitions.NSX(cHauptadresse_i.nID_i);
                }
                // Dokument.cHauptadr.nAdrTyp
                if (cHauptadresse_i.nAdressTyp_i!=Vallara.TD.Runtime.SalSystem.SalDecimal.Null&&
                cHauptadresse_i.nAdressTyp_i>0L) {
                    if (context.sWhere_f!="") context.sWhere_f= context.sWhere_f+" AND "+"\r\n\t";
                    context.sWhere_f= context.sWhere_f+"KZ_ADRESSTYP = "+GlobalDefinitions.NSX(cHauptadresse_i.nAdressTyp_i);
                }
                // Dokument.cHauptadr.sMC
                if (cHauptadresse_i.sMcode_i!="") {
                    if (context.sWhere_f!="") context.sWhere_f= context.sWhere_f+" AND "+"\r\n\t";
                    // Prefix search, case-insensitive: the value is upper-cased, single quotes are
                    // doubled and % is appended, so "ab" gives LIKE 'AB%'.
                    context.sWhere_f= context.sWhere_f+"@UPPER( KUNDEN_MC ) LIKE '"+EscapeSqlString(Vallara.TD.Runtime.Flat.Sal.StrUpperX(cHauptadresse_i.sMcode_i))+"%'";
                }
                // Dokument.nArchiviert
                switch( (long)(decimal)(nArchiviertSuche_i) ) {
                // Values other than 0 and 1 add no history filter.
                case 0:
                    if (context.sWhere_f!="") context.sWhere_f= context.sWhere_f+" AND "+"\r\n\t";
                    context.sWhere_f= context.sWhere_f+"@IF( DAT_HISTORIE, 1, 0 ) = 0";
                    break ;
                case 1:
                    if (context.sWhere_f!="") context.sWhere_f= context.sWhere_f+" AND "+"\r\n\t";
                    context.sWhere_f= context.sWhere_f+"@IF( DAT_HISTORIE, 1, 0 ) = 1";
                    break ;
                }
                // Bearbeiterbereich/Abteilung aus Config
                if (((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.RechtAlleBereiche()==0) {
                    // Users without the right to see all areas see only heads of their own area,
                    // or those without an area when none is set for them.
                    if (context.sWhere_f!="") context.sWhere_f= context.sWhere_f+" AND "+"\r\n\t";
                    if (((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.sBearbeiterBereich_i=="")
                    context.sWhere_f= context.sWhere_f+"AV_BEREICH IS NULL";
                    else
                    context.sWhere_f= context.sWhere_f+"AV_BEREICH = '"+EscapeSqlString(((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.sBearbeiterBereich_i)+"'";
                }
                // Ansprechpartner aus Config
                if (((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.RechtAlleADienste()==0) {
                    // Users without the right to see all staff see only heads whose ADIENST is in
                    // their list, or those without an ADIENST when the list is empty.
                    if (context.sWhere_f!="") context.sWhere_f= context.sWhere_f+" AND "+"\r\n\t";
                    // The list is put into the SQL as returned, inside IN ( ... ).
                    context.sTemp_f= ((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).cSystem_g.GetBearbeiterADienste();
                    if (context.sTemp_f=="")
                    context.sWhere_f= context.sWhere_f+"ADIENST IS NULL";
                    else {
                        context.sWhere_f= context.sWhere_f+"ADIENST IN ( "+context.sTemp_f+" )";
                    }
                }
            } else {
                // Starting value in access-code mode: it stays "ERROR" when the mode is not 1 or
                // no customer is found for the code.
                context.sWhere_f= "ERROR";
                switch( (long)(decimal)(context.cLogin_p.nModus_i) ) {
                // Mode 1 finds the customer of an open order, one without invoice date, whose free
                // code entry of type 6 matches the given code.
                case 1:
                    ((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).sErrorSql= "SELECT\tKNR\r\nFROM\tSYSADM.M11FREE_CODES C\r\nJOIN\tSYSADM.A21AUFTRAGKOPF A ON\tA.AUFNR = C.ID AND\r\n\t\t\t\t\tA.DAT_RECHNUNG IS NULL\r\nWHERE\tC.CODE = :cLogin_p.sCode_i AND\r\n\tC.TYP = "+GlobalDefinitions.NSX((Vallara.TD.Runtime.SalSystem.SalDecimal)(6))+"\r\nINTO\t:nKnr_f ";
                    bool bFetched_f = false;
                    try {
                        Vallara.TD.Runtime.Database.SqlStatement cStatement_f = new Vallara.TD.Runtime.Database.SqlStatement(true);
                        cStatement_f.SQLStatement = ((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).sErrorSql;
                        // The text is also kept in the session's sErrorSql before it runs.
                        // :cLogin_p.sCode_i and :nKnr_f are resolved through this context.
                        Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(context.cSql_f.GetHandle(), cStatement_f, new Vallara.TD.Runtime.SalSystem.SalContext(context), true);
                    } catch(Vallara.TD.Runtime.Database.SalSqlException) {
                           // A failing execute is reported and the method goes on to the fetch,
                           // which is guarded on its own.
                           GlobalDefinitions.Fehler((Vallara.TD.Runtime.SalSystem.SalDecimal)(10083));
                    }
                    try {
                        // Only the first row is used; on several matches the other rows are
                        // ignored.
                        bFetched_f= Vallara.TD.Runtime.Flat.Sql.FetchNext(context.cSql_f.GetHandle(), ref context.nInd_f, new Vallara.TD.Runtime.SalSystem.SalContext(context), true);
                    } catch(Vallara.TD.Runtime.Database.SalSqlException) {
                           bFetched_f= false;
                           GlobalDefinitions.Fehler((Vallara.TD.Runtime.SalSystem.SalDecimal)(10083));
                    }
                    // Without a fetched row the text stays "ERROR" and nDokTyp_i is not changed.
                    if (bFetched_f) {
                        // The filter lists all open orders of that customer, not only the one the
                        // code belongs to.
                        context.sWhere_f= "KNR = "+GlobalDefinitions.NSX(context.nKnr_f)+" AND\r\n\tDAT_RECHNUNG IS NULL ";
                        // The type is forced to current orders, which GetDokumente relies on when
                        // it chooses the table after this call.
                        nDokTyp_i= (Vallara.TD.Runtime.SalSystem.SalDecimal)(6);
                    }
                    break ;
                }
                // The handle is opened only in this branch, so it is closed here before returning.
                context.cSql_f.Disconnect();
            }
            return context.sWhere_f;
        }
        /// <summary>
        /// Makes a value usable inside a quoted SQL text by doubling each single quote, as in "a'b"
        /// to "a''b"; null gives an empty text.
        /// </summary>
        private static string EscapeSqlString(string sValue_p) {
            if (sValue_p==null) return string.Empty;
            return sValue_p.Replace("'", "''");
        }
    }
}
