/*
 * Searches SYSADM.S11FIRMA_MITARB for employees and reads one match into the calling object or
 * many matches into an array. GetWhere turns the object's own fields into a WHERE clause that
 * always excludes blocked rows; it uses the ID, the three name fields and the calendar flag, plus
 * an optional raw SQL condition. GetMitarbeiter and GetMitarbeiterListe wrap that clause in SELECT
 * … INTO statements and run them through GlobalDefinitions.SelectInto. The single read targets
 * this object's fields through GetIntoInstance. The list read targets array elements through
 * GetIntoParameterArray, whose index advances row by row. The fields set before a call therefore
 * act as the search criteria, and for GetMitarbeiter they also receive the result.
 */
using System;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Command;
using Vallara.TD.Runtime.Flat;
using Vallara.TD.Resources;
using Vallara.TD.Runtime.Web;
using Vallara.TD.Net;
using Vallara.TD.Runtime.SalDotNET;
using Vallara.TD.Xml;
using Vallara.TD.Runtime.Win.Data;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Screen;
using Vallara.TD.Services;
using Vallara.TD.Threading;
using Vallara.TD.Collections;
using Vallara.TD.Util;
using Vallara.TD.Remoting;
using Vallara.TD.Reporting;
using Vallara.TD.Web;
using Vallara.TD.Runtime.Win.Mail;
using Vallara.TD.Mail;
using Vallara.TD.Serialization;
using Vallara.TD.Runtime.Web.AJAX;
using Vallara.TD.Runtime.Web.Communication;

namespace NordeDex
{
 	public class fcFirmaMitarbeiter : Vallara.TD.Runtime.SalSystem.SalFunctionalClass, IfcFirmaMitarbeiter, Vallara.TD.Runtime.SalSystem.IVarLookupFunClass	{
		/// <summary>Reads the employee its fields describe into this object; 1 when found, else 0.</summary>
		public virtual SalDecimal GetMitarbeiter()
		{
			SelectContext ctx = new SelectContext(this);
			ctx.cSql_f = new fcSqlHandle();
			ctx.sTable_f = "SYSADM.S11FIRMA_MITARB";
			// An empty extra condition leaves only the object's own fields as filters. GetWhere
			// always appends the blocked-row test, so the WHERE clause is never empty.
			ctx.sWhere_f = GetWhere("");
			ctx.nAnzahl_f = GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\t" + ctx.sTable_f + "\r\nWHERE\t" + ctx.sWhere_f +
				"\r\nINTO\t" + GetIntoInstance(), ctx, 10029, 1);
			return ctx.nAnzahl_f;
		}
		/// <summary>
		/// Same list with no extra SQL condition.
		/// </summary>
		public virtual SalDecimal GetMitarbeiterListe(SalArray<fcFirmaMitarbeiter> cMitarbeiterListe_p, bool bAll_p) { return GetMitarbeiterListe(cMitarbeiterListe_p, bAll_p, ""); }
		/// <summary>
		/// Lists the employees its fields and sWhere_p describe (with bAll_p all of them) into
		/// the list, ordered by name; returns their number.
		/// </summary>
		public virtual SalDecimal GetMitarbeiterListe(SalArray<fcFirmaMitarbeiter> cMitarbeiterListe_p, bool bAll_p, string sWhere_p)
		{
			ListContext ctx = new ListContext(this);
			ctx.cMitarbeiterListe_p = cMitarbeiterListe_p;
			ctx.bAll_p = bAll_p;
			ctx.sWhere_p = sWhere_p;
			ctx.cSql_f = new fcSqlHandle();
			// With bAll_p, Clear sets nID_i to Null and empties the three name fields, so the name
			// filters drop out. That reset stays on this object after the call. bKalender_i is not
			// reset, so a set calendar flag still limits the list.
			if (ctx.bAll_p)
				Clear();
			// sWhere_p becomes the first condition without any quoting, so the caller must pass
			// valid SQL text.
			ctx.sWhere_f = GetWhere(ctx.sWhere_p);
			// The INTO targets index the array with ctx.nCount_f, and the callback raises nCount_f
			// by one. Successive rows therefore go to successive slots, and the final value is the
			// returned count. Rows come sorted by surname, then first name.
			GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\tSYSADM.S11FIRMA_MITARB\r\nWHERE\t" + ctx.sWhere_f +
				"\r\nORDER BY NAME, VORNAME\r\nINTO\t" + GetIntoParameterArray(), ctx, 10030, 0, () => ctx.nCount_f = ctx.nCount_f + 1);
			return ctx.nCount_f;
		}

		#region Parameters

		private IfcFirmaMitarbeiter root;
		#endregion
		#region DataMembers
		

		public Vallara.TD.Runtime.SalSystem.SalDecimal nID_i = default(Vallara.TD.Runtime.SalSystem.SalDecimal);

		public string sName_i = string.Empty;

		public string sVorname_i = string.Empty;

		public string sKlarname_i = string.Empty;

		public string sMcode_i = string.Empty;

		public string sTlf1_i = string.Empty;

		public string sTlf2_i = string.Empty;

		public string sMail_i = string.Empty;

		/// <summary>
		/// When true, GetWhere limits the result to rows with KZ_KALENDER = 1. Clear leaves this
		/// flag as it is.
		/// </summary>
		public bool bKalender_i = false;
		#endregion


		#region Construction

		public fcFirmaMitarbeiter()
		{
			this.root = this;
		}

		public fcFirmaMitarbeiter(IfcFirmaMitarbeiter alternateRoot)
		{
			this.root = alternateRoot;
		}
		#endregion
  
		#region Methods
  
		/// <summary>
		/// Resets only the ID and the three name fields that GetWhere reads. Phones, mail, code and
		/// the calendar flag keep their values. Always returns 0.
		/// </summary>
		public virtual Vallara.TD.Runtime.SalSystem.SalDecimal Clear()
		{
			Vallara.TD.Runtime.SalSystem.SalDecimal __return = new decimal(0);
			nID_i = SalDecimal.Null;
			sName_i = "";
			sVorname_i = "";
			sKlarname_i = "";
			return __return;
		}

		public virtual bool IsKlarName(string sMitarbeiter_p)
		{
			bool __return = false;
#region Embedded code
			// Exact, case-sensitive comparison with surname, comma, space, first name. With
			// sName_i "Alpha" and sVorname_i "Beta", only "Alpha, Beta" matches, not "Alpha,Beta"
			// or "alpha, beta".
			__return = (sMitarbeiter_p == (sName_i + ", ") + sVorname_i);
#endregion
			return __return;
		}

		public virtual string GetFrom()
		{
			string __return = "";
#region Embedded code
			// These nine columns pair by position with the targets in GetIntoInstance and in
			// GetIntoParameterArray, with MCODE last in all three. Any change must be made in all
			// three strings.
			__return = "ID, NAME, VORNAME, KLARNAME, TLF1, TLF2, MAIL, KZ_KALENDER, MCODE";
#endregion
			return __return;
		}

		public virtual string GetIntoInstance()
		{
			string __return = "";
#region Embedded code
			__return = ":nID_i, :sName_i, :sVorname_i, :sKlarname_i, :sTlf1_i, :sTlf2_i, :sMail_i, :bKalender_i, :sMcode_i";
#endregion
			return __return;
		}

		public virtual string GetIntoParameterArray()
		{
			string __return = "";
#region Embedded code
			// Same targets as GetIntoInstance, but on element cMitarbeiterListe_p[nCount_f]. These
			// names match the fields of ListContext, not of this class.
			__return = ":cMitarbeiterListe_p[nCount_f].nID_i, :cMitarbeiterListe_p[nCount_f].sName_i,\r\n\t:cMitarbeiterListe_p[nCount_f].sVorname_i, :cMitarbeiterListe_p[nCount_f].sKlarname_i,\r\n\t:cMitarbeiterListe_p[nCount_f].sTlf1_i, :cMitarbeiterListe_p[nCount_f].sTlf2_i,\r\n\t:cMitarbeiterListe_p[nCount_f].sMail_i, :cMitarbeiterListe_p[nCount_f].bKalender_i,\r\n\t:cMitarbeiterListe_p[nCount_f].sMcode_i";
#endregion
			return __return;
		}

		public virtual string GetWhere(string sWhere_p)
		{
			string __return = "";
#region Embedded code
			string sWhere;
		sWhere = String.Empty;
		// Each condition is appended to the caller's text after " AND ", a line break and a tab,
		// so the clause reads one condition per line.
		sWhere = sWhere_p;
		// The ID filters only when nID_i is greater than 0. NSX writes the number into the text.
		if (nID_i > 0)
		{
			if (sWhere != "") sWhere += " AND " + "\r\n" + "\t";
			sWhere += "ID = " + GlobalDefinitions.NSX(nID_i);
		}
		if (sName_i != String.Empty)
		{
			if (sWhere != "") sWhere += " AND " + "\r\n" + "\t";
			// Name filters are case-insensitive prefix matches with single quotes doubled. sName_i
			// "Ab" gives @UPPER(NAME) LIKE @UPPER('Ab%').
			sWhere += "@UPPER(NAME) LIKE @UPPER('" + SqlQuote(sName_i) + "%')";
		}
		if (sVorname_i != String.Empty)
		{
			if (sWhere != "") sWhere += " AND " + "\r\n" + "\t";
			sWhere += "@UPPER(VORNAME) LIKE @UPPER('" + SqlQuote(sVorname_i) + "%')";
		}
		if (sKlarname_i != String.Empty)
		{
			if (sWhere != "") sWhere += " AND " + "\r\n" + "\t";
			sWhere += "@UPPER(KLARNAME) LIKE @UPPER('" + SqlQuote(sKlarname_i) + "%')";
		}
		if (sWhere != "") sWhere += " AND " + "\r\n" + "\t";
		// This test is always added: rows with KZ_GESPERRT = 1 are dropped, and NULL counts as 0.
		// With only sName_i "Ab" set and no extra text, the clause is the LIKE test above, then "
		// AND ", a line break, a tab and this test.
		sWhere += "@NULLVALUE(KZ_GESPERRT, 0) != 1";
		if (bKalender_i)
		{
			if (sWhere != "") sWhere += " AND " + "\r\n" + "\t";
			sWhere += "KZ_KALENDER = 1";
		}
		__return = sWhere;
#endregion
			return __return;
		}

		private static string SqlQuote(string sValue_p)
		{
			// Doubles each single quote, so O'B becomes O''B inside the literal. A null value
			// yields an empty string.
			return sValue_p == null ? "" : sValue_p.Replace("'", "''");
		}
		#endregion
  
		#region Events
    
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Architecture", "ConstructorNameMatchesEnclosingClassName")]
		private class SelectContext:  Vallara.TD.Runtime.SalSystem.SalFunctionContext
		{ 
			public Vallara.TD.Runtime.SalSystem.SalDecimal nAnzahl_f;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nInd_f;
			public string sTable_f;
			public string sWhere_f;
			public fcSqlHandle cSql_f;

			#region Construction
			public SelectContext( Vallara.TD.Runtime.SalSystem.IVariableLookup pCtx) : base(pCtx)
			{
			}
			#endregion
  
		} 		

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Architecture", "ConstructorNameMatchesEnclosingClassName")]
		private class ListContext:  Vallara.TD.Runtime.SalSystem.SalFunctionContext
		{ 
			public Vallara.TD.Runtime.SalSystem.SalArray<fcFirmaMitarbeiter> cMitarbeiterListe_p;
			public bool bAll_p;
			public string sWhere_p;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nAnzahl_f;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nCount_f;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nInd_f;
			public string sWhere_f;
			public fcSqlHandle cSql_f;

			#region Construction
			public ListContext( Vallara.TD.Runtime.SalSystem.IVariableLookup pCtx) : base(pCtx)
			{
			}
			#endregion
  
		} 		
		#endregion
	}
}
