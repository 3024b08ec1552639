////SalFunctionalClass

namespace NordeDex {
	using System;
	using System.Web.Script.Services;
	using Vallara.TD.Runtime;
	using Vallara.TD.Runtime.Database;
	using Vallara.TD.Runtime.Data;
	using Vallara.TD.Runtime.SalSystem;
	using Microsoft.VisualBasic;
	using Vallara.TD.Runtime.Web;
	using Flat = Vallara.TD.Runtime.Flat;
	
	/// <summary>
	/// Holds one address as public fields that also serve as search criteria: GetWhere turns the
	/// filled-in fields into a filter, GetAdresse reads one row back into the same fields, and
	/// GetAdressen fills an array with new rows. The SQL text names fields as bind variables, so a
	/// field's name, its column in GetFrom and its place in the INTO lists must stay in step.
	/// </summary>
	public class fcAdresse : SalFunctionalClass, IfcAdresse, IVarLookupFunClass {
		/// <summary>
		/// The table of an address type (1 customers, 2 suppliers, 3 partners), or with a suffix
		/// its table of that kind ("_ASP" contacts, "_VOR" cases); "" for any other type.
		/// </summary>
		public static string GetTable(SalDecimal nAdressTyp_p, string sSuffix_p = "") {
			// Only the three known types get a table, with the suffix appended; any other type
			// ignores the suffix and gives "", which callers treat as no table.
			switch ((long)nAdressTyp_p) {
			case 1: return "SYSADM.S42KUNDEN" + sSuffix_p;
			case 2: return "SYSADM.S43LIEFER" + sSuffix_p;
			case 3: return "SYSADM.S43PARTNER" + sSuffix_p;
			default: return "";
			}
		}

		/// <summary>
		/// Reads the address its fields describe (in practice type and id) into this object, with
		/// its map link and mail subject; returns 1 when found, else 0.
		/// </summary>
		public virtual SalDecimal GetAdresse() {
			// The context is built over this instance, and the INTO names of GetIntoInstance, such
			// as :nID_i, are this object's fields rather than the context's.
			GetAdresseContext ctx = new GetAdresseContext(this);
			ctx.cSql_f = new fcSqlHandle();
			ctx.sTable_f = GetTable(nAdressTyp_i);
			ctx.sWhere_f = GetWhere();
			// An unknown type returns 0, as if not found, without touching the database.
			if (ctx.sTable_f == "")
				return 0;
			// With every criteria field empty and the user holding both RechtAlleADienste and
			// RechtAlleBereiche, GetWhere gives "" and the WHERE clause is left out entirely.
			ctx.nAnzahl_f = GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\t" + ctx.sTable_f +
				(ctx.sWhere_f != "" ? "\r\nWHERE\t" + ctx.sWhere_f : "") + "\r\nINTO\t" + GetIntoInstance(), ctx, 10020, 1);
			// The map link and mail subject are derived from the fields just read, so they are
			// built only after a row was found; on 0 both keep their earlier values.
			if (ctx.nAnzahl_f > 0) {
				MakeGoogleMaps();
				MakeMailBetreff();
			}
			return ctx.nAnzahl_f;
		}
		/// <summary>
		/// Searches the addresses its fields describe, of its type or, without one, of all three
		/// types, into cAdressen_p ordered by match code; returns their number.
		/// </summary>
		public virtual SalDecimal GetAdressen(SalArray<fcAdresse> cAdressen_p) {
			GetAdressenContext ctx = new GetAdressenContext(this);
			ctx.cAdressen_p = cAdressen_p;
			ctx.cSql_f = new fcSqlHandle();
			ctx.sWhere_f = GetWhere();
			// Types 1 to 3 are tried in turn, skipping every type but nAdressTyp_i when that is
			// above zero; a value of 5 skips all three and returns 0.
			for (long nTyp_l = 1; nTyp_l <= 3; nTyp_l++) {
				if (nAdressTyp_i > 0 && nAdressTyp_i != nTyp_l)
					continue;
				// All queries share one context, so nCount_f keeps counting across them: rows of
				// type 1 come first, then type 2, then type 3, and MCODE order holds only within
				// each type's block.
				ctx.sTable_f = GetTable(nTyp_l);
				GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\t" + ctx.sTable_f +
					(ctx.sWhere_f != "" ? "\r\nWHERE\t" + ctx.sWhere_f : "") + "\r\nORDER BY MCODE\r\nINTO\t" + GetIntoLocalArray(), ctx, 10021, 0, () => {
						// The INTO list writes into cAdressen_p[nCount_f], so this callback tags
						// the row just written with the type being searched, which is not a
						// selected column, and then moves nCount_f to the next slot.
						cAdressen_p[(int)ctx.nCount_f].nAdressTyp_i = nTyp_l;
						ctx.nCount_f = ctx.nCount_f + 1;
					});
			}
			return ctx.nCount_f;
		}

		
		new protected IfcAdresse _root;
		
		/// <summary>
		/// Filled from KZ_GELOESCHT; not a search criterion.
		/// </summary>
		public bool bStillgelegt_i = false;
		public bool bWiedervorlage_i = false;
		/// <summary>
		/// Picks the table and the mail subject template; GetAdresse does not read it back, and
		/// GetAdressen sets it per row.
		/// </summary>
		public SalDecimal nAdressTyp_i = default(SalDecimal);
		/// <summary>
		/// Null means no id criterion in GetWhere; Clear sets it to Null.
		/// </summary>
		public SalDecimal nID_i = default(SalDecimal);
		public string sAD_i = String.Empty;
		public string sBereich_i = String.Empty;
		public string sBranche_i = String.Empty;
		public string sEigeneNr_i = String.Empty;
		public string sFax_i = String.Empty;
		/// <summary>
		/// Filled from KURZINFO, and sInfoIntern_i below from NOTIZ; neither is a criterion.
		/// </summary>
		public string sInfo_i = String.Empty;
		public string sInfoIntern_i = String.Empty;
		public string sLieferart_i = String.Empty;
		public string sMail_i = String.Empty;
		public string sMailBetreff_i = String.Empty;
		public string sMcode_i = String.Empty;
		public string sName1_i = String.Empty;
		public string sName2_i = String.Empty;
		public string sName3_i = String.Empty;
		public string sOrt_i = String.Empty;
		public string sPLZ_i = String.Empty;
		public string sRZahl_i = String.Empty;
		public string sStrasse_i = String.Empty;
		public string sTlf1_i = String.Empty;
		public string sTlf2_i = String.Empty;
		public string sTour_i = String.Empty;
		public string sWeb_i = String.Empty;
		/// <summary>
		/// Built by MakeGoogleMaps; neither selected nor reset by Clear.
		/// </summary>
		public string sGoogleMap_i = String.Empty;
		
		
		#region Constructor
		
		public fcAdresse() : 
				base() {
			_root = this;
		}
		
		public fcAdresse(IfcAdresse alternateRoot) : 
				base() {
			_root = alternateRoot;
		}
		
		#endregion
		
		/// <summary>
		/// Empties every criterion GetWhere reads, so a following search is limited only by type
		/// and the user's rights; nAdressTyp_i, the flags, the info texts, the map link and the
		/// mail subject keep their values.
		/// </summary>
		public virtual SalDecimal Clear() {
			SalDecimal result = ((SalDecimal)(0));
			nID_i = SalDecimal.Null;
			sMcode_i = "";
			sName1_i = "";
			sName2_i = "";
			sName3_i = "";
			sStrasse_i = "";
			sPLZ_i = "";
			sOrt_i = "";
			sTlf1_i = "";
			sTlf2_i = "";
			sFax_i = "";
			sMail_i = "";
			sWeb_i = "";
			sBranche_i = "";
			sTour_i = "";
			sAD_i = "";
			sLieferart_i = "";
			sBereich_i = "";
			sEigeneNr_i = "";
			sRZahl_i = "";
			return result;
		}
		
		/// <summary>
		/// Joins street, postcode and town, skipping empty ones, with "+" between them; street
		/// "Markt 1", postcode "12345" and an empty town give "Markt 1+12345" after the place
		/// prefix. It starts from the current sGoogleMap_i, not from an empty string.
		/// </summary>
		public virtual SalDecimal MakeGoogleMaps() {
			SalDecimal result = ((SalDecimal)(0));
			if ((this.sStrasse_i != "")) {
				if ((this.sGoogleMap_i != "")) {
					this.sGoogleMap_i = (this.sGoogleMap_i + "+");
				}
				this.sGoogleMap_i = (this.sGoogleMap_i + this.sStrasse_i);
			}
			if ((this.sPLZ_i != "")) {
				if ((this.sGoogleMap_i != "")) {
					this.sGoogleMap_i = (this.sGoogleMap_i + "+");
				}
				this.sGoogleMap_i = (this.sGoogleMap_i + this.sPLZ_i);
			}
			if ((this.sOrt_i != "")) {
				if ((this.sGoogleMap_i != "")) {
					this.sGoogleMap_i = (this.sGoogleMap_i + "+");
				}
				this.sGoogleMap_i = (this.sGoogleMap_i + this.sOrt_i);
			}
			// Only a non-empty result gets the place prefix, so an address without street,
			// postcode and town keeps an empty link.
			if ((this.sGoogleMap_i != "")) {
				this.sGoogleMap_i = ("https://www.google.com/maps/place/" + this.sGoogleMap_i);
			}
			return result;
		}
		
		/// <summary>
		/// Fills a subject template from the session's system settings: sMailBetreffEk_i for type
		/// 2, sMailBetreffVk_i for every other type. Every placeholder except &lt;Firma&gt;,
		/// &lt;Firma kurz&gt;, &lt;Kunde&gt; and &lt;Kunde Nr.&gt; is replaced by an empty string.
		/// </summary>
		public virtual SalDecimal MakeMailBetreff() {
			string sBetreff_l = String.Empty;
			SalDecimal result = ((SalDecimal)(0));
			sBetreff_l = String.Empty;
			switch (((long)(this.nAdressTyp_i))) {
				case 2:
					sBetreff_l = GlobalSessionState.Get.Glb().cSystem_g.sMailBetreffEk_i;
					break;
				default:
					sBetreff_l = GlobalSessionState.Get.Glb().cSystem_g.sMailBetreffVk_i;
					break;
			}
			// The tokens do not contain one another ("<Firma>" is not part of "<Firma kurz>"), so
			// no replacement eats part of a longer token.
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Betreff>", "");;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Betreff (Bezug)>", "");;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Dokument>", "");;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Dokument (Bezug)>", "");;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Dokument Nr.>", "");;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Dokument Nr. (Bezug)>", "");;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Dokument Typ>", "");;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Dokument Typ (Bezug)>", "");;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Firma>", GlobalSessionState.Get.Glb().cSystem_g.GetFirmaLang());;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Firma kurz>", GlobalSessionState.Get.Glb().cSystem_g.GetFirmaKurz());;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Kommission>", "");;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Kommission (Bezug)>", "");;
			// <Kunde> and <Kunde Nr.> take sName1_i and nID_i, so this must run after those fields
			// are filled.
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Kunde>", sName1_i);;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Kunde Nr.>", GlobalDefinitions.NSX(nID_i));;
			sBetreff_l = GlobalDefinitions.ElriliaStrSubstitute(sBetreff_l, "<Lieferdatum>", "");
			sMailBetreff_i = sBetreff_l;
			return result;
		}
		
		/// <summary>
		/// The 24 columns pair by position with the 24 names of GetIntoInstance and
		/// GetIntoLocalArray; adding or moving a column needs the same change in both.
		/// </summary>
		public virtual string GetFrom() {
			string result = "";
			result = "IDENT, MCODE, NAME1, NAME2, NAME3, STRASSE, PLZ, ORT,\r\n" +
				"\tTLF1, TLF2, FAX, MAIL, WEB, KZ_GELOESCHT,\r\n" +
				"\tBRANCHE, TOUR, ADIENST, LIEFERBED, AV_BEREICH, EIGENE_KNR, RZAHL,\r\n" +
				"\tKURZINFO, NOTIZ, KZ_WIEDERVORLAGE";
			return result;
		}
		
		/// <summary>
		/// Same positions as GetFrom, so KZ_GELOESCHT lands in bStillgelegt_i, KURZINFO in sInfo_i
		/// and NOTIZ in sInfoIntern_i.
		/// </summary>
		public virtual string GetIntoInstance() {
			string result = "";
			result = ":nID_i, :sMcode_i, :sName1_i, :sName2_i, :sName3_i, :sStrasse_i, :sPLZ_i, :sOrt_i,\r\n" +
				"\t:sTlf1_i, :sTlf2_i, :sFax_i, :sMail_i, :sWeb_i, :bStillgelegt_i,\r\n" +
				"\t:sBranche_i, :sTour_i, :sAD_i, :sLieferart_i, :sBereich_i, :sEigeneNr_i, :sRZahl_i,\r\n" +
				"\t:sInfo_i, :sInfoIntern_i, :bWiedervorlage_i";
			return result;
		}
		
		/// <summary>
		/// These names refer to the cAdressen_p and nCount_f fields of GetAdressenContext as text,
		/// so renaming those fields breaks the statement.
		/// </summary>
		public virtual string GetIntoLocalArray() {
			string result = "";
			result = ":cAdressen_p[nCount_f].nID_i, :cAdressen_p[nCount_f].sMcode_i, :cAdressen_p[nCount_f].sName1_i, :cAdressen_p[nCount_f].sName2_i, :cAdressen_p[nCount_f].sName3_i,\r\n" +
				"\t:cAdressen_p[nCount_f].sStrasse_i, :cAdressen_p[nCount_f].sPLZ_i, :cAdressen_p[nCount_f].sOrt_i,\r\n" +
				"\t:cAdressen_p[nCount_f].sTlf1_i, :cAdressen_p[nCount_f].sTlf2_i, :cAdressen_p[nCount_f].sFax_i, :cAdressen_p[nCount_f].sMail_i, :cAdressen_p[nCount_f].sWeb_i,\r\n" +
				"\t:cAdressen_p[nCount_f].bStillgelegt_i,\r\n" +
				"\t:cAdressen_p[nCount_f].sBranche_i, :cAdressen_p[nCount_f].sTour_i, :cAdressen_p[nCount_f].sAD_i, :cAdressen_p[nCount_f].sLieferart_i,\r\n" +
				"\t:cAdressen_p[nCount_f].sBereich_i, :cAdressen_p[nCount_f].sEigeneNr_i, :cAdressen_p[nCount_f].sRZahl_i,\r\n" +
				"\t:cAdressen_p[nCount_f].sInfo_i, :cAdressen_p[nCount_f].sInfoIntern_i, :cAdressen_p[nCount_f].bWiedervorlage_i";
			return result;
		}
		
		/// <summary>
		/// Doubles each single quote so a value stays inside its SQL literal, e.g. a'b becomes
		/// a''b; null becomes empty.
		/// </summary>
		private static string SqlQuote(string sValue_p) {
			return (sValue_p ?? String.Empty).Replace("'", "''");
		}
		
		public virtual string GetWhere() {
			string result = "";
			string sWhere_f = string.Empty;
			string sBuffer_l = string.Empty;
			result = "";
			sWhere_f = string.Empty;
			sBuffer_l = string.Empty;
			if ((this.nID_i != SalDecimal.Null)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "IDENT = " + GlobalDefinitions.NSX(this.nID_i));
			}
			// MCODE, MAIL and WEB are uppercased here and compared with @UPPER of the column; the
			// other text fields leave both sides to @UPPER in SQL.
			if ((this.sMcode_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(MCODE) LIKE \'" + SqlQuote(Flat.Sal.StrUpperX(this.sMcode_i)) + "%\'");
			}
			if ((this.sName1_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(NAME1) LIKE @UPPER(\'" + SqlQuote(this.sName1_i) + "%\')");
			}
			if ((this.sName2_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(NAME2) LIKE @UPPER(\'" + SqlQuote(this.sName2_i) + "%\')");
			}
			if ((this.sName3_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(NAME3) LIKE @UPPER(\'" + SqlQuote(this.sName3_i) + "%\')");
			}
			if ((this.sStrasse_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(STRASSE) LIKE @UPPER(\'" + SqlQuote(this.sStrasse_i) + "%\')");
			}
			if ((this.sPLZ_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(PLZ) LIKE @UPPER(\'" + SqlQuote(this.sPLZ_i) + "%\')");
			}
			if ((this.sOrt_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(ORT) LIKE @UPPER(\'" + SqlQuote(this.sOrt_i) + "%\')");
			}
			if ((this.sAD_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(ADIENST) LIKE @UPPER(\'" + SqlQuote(this.sAD_i) + "%\')");
			}
			if ((this.sBereich_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(AV_BEREICH) LIKE @UPPER(\'" + SqlQuote(this.sBereich_i) + "%\')");
			}
			if ((this.sBranche_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(BRANCHE) LIKE @UPPER(\'" + SqlQuote(this.sBranche_i) + "%\')");
			}
			if ((this.sEigeneNr_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(EIGENE_KNR) LIKE @UPPER(\'" + SqlQuote(this.sEigeneNr_i) + "%\')");
			}
			if ((this.sLieferart_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(LIEFERBED) LIKE @UPPER(\'" + SqlQuote(this.sLieferart_i) + "%\')");
			}
			if ((this.sRZahl_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(RZAHL) LIKE @UPPER(\'" + SqlQuote(this.sRZahl_i) + "%\')");
			}
			if ((this.sTour_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(TOUR) LIKE @UPPER(\'" + SqlQuote(this.sTour_i) + "%\')");
			}
			// Without RechtAlleADienste, ADIENST must be in the list from GetBearbeiterADienste;
			// an empty list allows only rows whose ADIENST is NULL. This is added even when no
			// criterion is set.
			if ((GlobalSessionState.Get.Glb().cSystem_g.RechtAlleADienste() == 0)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				sBuffer_l = GlobalSessionState.Get.Glb().cSystem_g.GetBearbeiterADienste();
				if ((sBuffer_l == "")) {
					result = (result + "ADIENST IS NULL");
				} else {
					result = (result + "ADIENST IN ( " + sBuffer_l + " )");
				}
			}
			// Likewise, without RechtAlleBereiche only the user's own AV_BEREICH matches, or NULL
			// when sBearbeiterBereich_i is empty.
			if ((GlobalSessionState.Get.Glb().cSystem_g.RechtAlleBereiche() == 0)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				if ((GlobalSessionState.Get.Glb().cSystem_g.sBearbeiterBereich_i == "")) {
					result = (result + "AV_BEREICH IS NULL");
				} else {
					result = (result + "AV_BEREICH = \'" + SqlQuote(GlobalSessionState.Get.Glb().cSystem_g.sBearbeiterBereich_i) + "\'");
				}
			}
			// The number as TlfGetClearNumber returns it loses one leading 0 unless it starts with
			// 00, then matches anywhere: "0221123" becomes "221123" and is searched as "%221123%",
			// while "00123" stays as it is.
			if ((this.sTlf1_i != "")) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				sBuffer_l = this.sTlf1_i;
				sBuffer_l = SqlQuote(GlobalDefinitions.TlfGetClearNumber(sBuffer_l));
				if ((SalString.LeftX(sBuffer_l, 1) == "0") 
							&& (SalString.LeftX(sBuffer_l, 2) != "00")) {
					sBuffer_l = SalString.MidX(sBuffer_l, 1, (Flat.Sal.StrLength(sBuffer_l) 
									- 1));
				}
				result = (result + "((" + "\t" + "TLF1_K LIKE \'%" + sBuffer_l + "%\'" 
						+ " OR" + "\r\n" + "\t\t" + "TLF2_K LIKE \'%" + sBuffer_l + "%\'" 
						+ ")");
				// With both numbers set, a row matches when either number occurs in TLF1_K or
				// TLF2_K; the outer parentheses keep this OR group apart from the AND-joined
				// conditions.
				if ((this.sTlf2_i != "")) {
					result = (result + " OR " + "\r\n" + "\t");
					sBuffer_l = this.sTlf2_i;
					sBuffer_l = SqlQuote(GlobalDefinitions.TlfGetClearNumber(sBuffer_l));
					if ((SalString.LeftX(sBuffer_l, 1) == "0") 
								&& (SalString.LeftX(sBuffer_l, 2) != "00")) {
						sBuffer_l = SalString.MidX(sBuffer_l, 1, (Flat.Sal.StrLength(sBuffer_l) 
										- 1));
					}
					result = (result + "(" + "\t" + "TLF1_K LIKE \'%" + sBuffer_l + "%\'" 
							+ " OR" + "\r\n" + "\t\t" + "TLF2_K LIKE \'%" + sBuffer_l + "%\'" 
							+ ")");
				}
				result = (result + ")");
			} else {
				if ((this.sTlf2_i != "")) {
					if ((result != "")) {
						result = (result + " AND " + "\r\n" + "\t");
					}
					sBuffer_l = this.sTlf2_i;
					sBuffer_l = SqlQuote(GlobalDefinitions.TlfGetClearNumber(sBuffer_l));
					if ((SalString.LeftX(sBuffer_l, 1) == "0") 
								&& (SalString.LeftX(sBuffer_l, 2) != "00")) {
						sBuffer_l = SalString.MidX(sBuffer_l, 1, (Flat.Sal.StrLength(sBuffer_l) 
										- 1));
					}
					result = (result + "(" + "\t" + "TLF1_K LIKE \'%" + sBuffer_l + "%\'" 
							+ " OR" + "\r\n" + "\t\t" + "TLF2_K LIKE \'%" + sBuffer_l + "%\'" 
							+ ")");
				}
			}
			// Fax numbers get the same leading-0 handling but are compared with FAX_K only.
			if ((this.sFax_i != "")) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				sBuffer_l = this.sFax_i;
				sBuffer_l = SqlQuote(GlobalDefinitions.TlfGetClearNumber(sBuffer_l));
				if ((SalString.LeftX(sBuffer_l, 1) == "0") 
							&& (SalString.LeftX(sBuffer_l, 2) != "00")) {
					sBuffer_l = SalString.MidX(sBuffer_l, 1, (Flat.Sal.StrLength(sBuffer_l) 
									- 1));
				}
				result = (result + "FAX_K LIKE \'%" + sBuffer_l + "%\'");
			}
			if ((this.sMail_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(MAIL) LIKE \'" + SqlQuote(Flat.Sal.StrUpperX(this.sMail_i)) 
						+ "%\'");
			}
			if ((this.sWeb_i != String.Empty)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(WEB) LIKE \'" + SqlQuote(Flat.Sal.StrUpperX(this.sWeb_i)) 
						+ "%\'");
			}
			return result;
		}
		
		private class GetAdresseContext : SalFunctionContext {
			
			public SalDecimal nAnzahl_f;
			
			public SalDecimal nError_f;
			
			public string sTable_f;
			
			public string sWhere_f;
			
			public fcSqlHandle cSql_f;
			
			#region FunctionContext

			public GetAdresseContext(IVariableLookup pCtx)
				: base(pCtx) {
			}
			#endregion
		}
		
		/// <summary>
		/// cAdressen_p and nCount_f must keep these names, because the text of GetIntoLocalArray
		/// refers to them.
		/// </summary>
		private class GetAdressenContext : SalFunctionContext {
			
			public SalArray<fcAdresse> cAdressen_p;
			
			public SalDecimal nAnzahl_f;
			
			public SalDecimal nCount_f;
			
			public SalDecimal nError_f;
			
			public string sTable_f;
			
			public string sWhere_f;
			
			public fcSqlHandle cSql_f;
			
			#region FunctionContext

			public GetAdressenContext(IVariableLookup pCtx)
				: base(pCtx) {
			}
			#endregion
		}
	}
}
