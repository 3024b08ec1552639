////SalFunctionalClass

namespace NordeDex {
	using System;
	using System.Web.Script.Services;
	using Vallara.TD.Runtime.Database;
	using Vallara.TD.Runtime.Data;
	using Vallara.TD.Runtime.SalSystem;
	using Microsoft.VisualBasic;
	using Vallara.TD.Runtime.Web;
	
	
	/// <summary>
	/// Holds one contact of an address in public fields that also act as search criteria; GetWhere
	/// turns them into a filter on the type's contact table, and the INTO lists read rows of
	/// GetFrom's seven columns back into this object or into a list.
	/// </summary>
	public class fcAdresseMitarbeiter : SalFunctionalClass, IfcAdresseMitarbeiter, IVarLookupFunClass {
		/// <summary>Reads the contact its fields describe into this object; 1 when found, else 0.</summary>
		public virtual SalDecimal GetMitarbeiter() {
			GetMitarbeiterContext ctx = new GetMitarbeiterContext(this);
			ctx.cSql_f = new fcSqlHandle();
			// GetTable appends the suffix, so type 1 reads SYSADM.S42KUNDEN_ASP; a type other than
			// 1 to 3 returns 0 before any query.
			ctx.sTable_f = fcAdresse.GetTable(nAdressTyp_i, "_ASP");
			ctx.sWhere_f = GetWhere();
			if (ctx.sTable_f == "")
				return 0;
			// WHERE is written unconditionally; this holds because GetWhere always adds at least
			// the KZ_GESPERRT condition.
			ctx.nAnzahl_f = GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\t" + ctx.sTable_f + "\r\nWHERE\t" + ctx.sWhere_f +
				"\r\nINTO\t" + GetIntoInstance(), ctx, 10022, 1);
			return ctx.nAnzahl_f;
		}
		/// <summary>
		/// Lists the address's contacts that its fields describe (with bAll_p all of them) into
		/// the list, ordered by name; returns their number.
		/// </summary>
		public virtual SalDecimal GetMitarbeiterListe(SalArray<fcAdresseMitarbeiter> cAdresseMitarbeiterListe_p, bool bAll_p) {
			i ctx = new i(this);
			ctx.cAdresseMitarbeiterListe_p = cAdresseMitarbeiterListe_p;
			ctx.bAll_p = bAll_p;
			ctx.cSql_f = new fcSqlHandle();
			ctx.sTable_f = fcAdresse.GetTable(nAdressTyp_i, "_ASP");
			// With bAll_p, Clear wipes this object's id and name criteria before GetWhere, so only
			// PNR from nAdressID_i, which Clear keeps, and the blocked-flag test remain; the
			// caller's search values on this object are lost.
			if (ctx.bAll_p)
				Clear();
			ctx.sWhere_f = GetWhere();
			if (ctx.sTable_f == "")
				return 0;
			GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\t" + ctx.sTable_f + "\r\nWHERE\t" + ctx.sWhere_f +
				"\r\nORDER BY NAME1, NAME2\r\nINTO\t" + GetIntoParameterArray(), ctx, 10023, 0, () => {
					// The type is not selected, so each row written at nCount_f copies this
					// object's nAdressTyp_i before the index moves on to the next slot.
					cAdresseMitarbeiterListe_p[(int)ctx.nCount_f].nAdressTyp_i = nAdressTyp_i;
					ctx.nCount_f = ctx.nCount_f + 1;
				});
			return ctx.nCount_f;
		}

		
		new protected IfcAdresseMitarbeiter _root;
		
		public SalDecimal nAdressTyp_i = default(SalDecimal);
		public SalDecimal nAdressID_i = default(SalDecimal);
		public SalDecimal nID_i = default(SalDecimal);
		public string sName_i = String.Empty;
		public string sVorname_i = String.Empty;
		public string sKlarname_i = String.Empty;
		public string sTlf1_i = String.Empty;
		public string sMail_i = String.Empty;
		public string sMailMitBetreff_i = String.Empty;
		public SalDecimal nMail_i = default(SalDecimal);
		
		
		#region Constructor
		
		public fcAdresseMitarbeiter() : 
				base() {
			_root = this;
		}
		
		public fcAdresseMitarbeiter(IfcAdresseMitarbeiter alternateRoot) : 
				base() {
			_root = alternateRoot;
		}
		
		#endregion
		
		/// <summary>
		/// Keeps nAdressID_i, so the object stays tied to its address; nAdressTyp_i, nMail_i and
		/// sMailMitBetreff_i are kept as well.
		/// </summary>
		public virtual SalDecimal Clear() {
			SalDecimal result = ((SalDecimal)(0));
			nID_i = SalDecimal.Null;
			sName_i = "";
			sVorname_i = "";
			sKlarname_i = "";
			sTlf1_i = "";
			sMail_i = "";
			return result;
		}
		
		public virtual string GetFrom() {
			string result = "";
			// The fifth column joins NAME2, a space and NAME1: NAME2 "A" and NAME1 "B" give "A B"
			// for sKlarname_i. Positions pair with both INTO lists.
			result = "IDENT, PNR, NAME1, NAME2, NAME2 || \' \' || NAME1, TLF1, MAIL";
			return result;
		}
		
		public virtual string GetIntoInstance() {
			string result = "";
			result = ":nID_i, :nAdressID_i, :sName_i, :sVorname_i, :sKlarname_i, :sTlf1_i, :sMail_i";
			return result;
		}
		
		/// <summary>
		/// These names must match the list and counter fields of the list context.
		/// </summary>
		public virtual string GetIntoParameterArray() {
			string result = "";
			result = ":cAdresseMitarbeiterListe_p[nCount_f].nID_i, :cAdresseMitarbeiterListe_p[nCount_f].nAdressID_i,\r\n" +
				"\t:cAdresseMitarbeiterListe_p[nCount_f].sName_i, :cAdresseMitarbeiterListe_p[nCount_f].sVorname_i,\r\n" +
				"\t:cAdresseMitarbeiterListe_p[nCount_f].sKlarname_i,\r\n" +
				"\t:cAdresseMitarbeiterListe_p[nCount_f].sTlf1_i, :cAdresseMitarbeiterListe_p[nCount_f].sMail_i";
			return result;
		}
		
		private static string SqlQuote(string sValue_p) {
			return (sValue_p ?? String.Empty).Replace("'", "''");
		}
		
		/// <summary>
		/// Ids filter only when above zero, names as case-ignoring prefixes; the closing test
		/// treats a NULL KZ_GESPERRT as 0, so only rows with flag 1 are left out, and it is always
		/// present.
		/// </summary>
		public virtual string GetWhere() {
			string result = "";
			string sBuffer_l = string.Empty;
			result = "";
			sBuffer_l = string.Empty;
			if ((nID_i > 0)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "IDENT = " + GlobalDefinitions.NSX(nID_i));
			}
			if ((nAdressID_i > 0)) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "PNR = " + GlobalDefinitions.NSX(nAdressID_i));
			}
			if ((sName_i != "")) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(NAME1) LIKE @UPPER(\'" + SqlQuote(sName_i) + "%\')");
			}
			if ((sVorname_i != "")) {
				if ((result != "")) {
					result = (result + " AND " + "\r\n" + "\t");
				}
				result = (result + "@UPPER(NAME2) LIKE @UPPER(\'" + SqlQuote(sVorname_i) + "%\')");
			}
			if ((result != "")) {
				result = (result + " AND " + "\r\n" + "\t");
			}
			result = (result + "@NULLVALUE(KZ_GESPERRT, 0) != 1");
			return result;
		}
		
		private class GetMitarbeiterContext : SalFunctionContext {
			
			public SalDecimal nAnzahl_f;
			
			public SalDecimal nInd_f;
			
			public string sTable_f;
			
			public string sWhere_f;
			
			public fcSqlHandle cSql_f;
			
			#region FunctionContext

			public GetMitarbeiterContext(IVariableLookup pCtx)
				: base(pCtx) {
			}
			#endregion
		}
		
		/// <summary>
		/// Context of GetMitarbeiterListe; its list and counter names are used inside the SQL text.
		/// </summary>
		private class i : SalFunctionContext {
			
			public SalArray<fcAdresseMitarbeiter> cAdresseMitarbeiterListe_p;
			
			public bool bAll_p;
			
			public SalDecimal nAnzahl_f;
			
			public SalDecimal nCount_f;
			
			public SalDecimal nInd_f;
			
			public string sTable_f;
			
			public string sWhere_f;
			
			public fcSqlHandle cSql_f;
			
			#region FunctionContext

			public i(IVariableLookup pCtx)
				: base(pCtx) {
			}
			#endregion
		}
	}
}
