/*
 * Loads the rows of SYSADM.V11GESTELLVERWALT that belong to one address type and ID into new
 * fcGestell objects in the caller's array, and prepares display values for each. Populate's single
 * SELECT adds the description from SYSADM.V11GESTELLART. Through three left joins it also adds the
 * owner's type number, IDENT and MCODE from SYSADM.S42KUNDEN, S43LIEFER or S43PARTNER, chosen by
 * BESITZER_TYP. The statement runs on its own fcSqlHandle, and the row count is read next. For
 * each row, Populate places a fresh object in the array slot, fetches into it and calls Init. Init
 * turns the three dates into text, joins postcode and town, and picks a colour from dMahnung_i and
 * dAbholung_i.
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
 	public class fcGestell : Vallara.TD.Runtime.SalSystem.SalFunctionalClass, IfcGestell, Vallara.TD.Runtime.SalSystem.IVarLookupFunClass	{
		#region Parameters

		private IfcGestell root;
		#endregion
		#region DataMembers
		

		public Vallara.TD.Runtime.SalSystem.SalDecimal nAktion_i = default(Vallara.TD.Runtime.SalSystem.SalDecimal);

		public Vallara.TD.Runtime.SalSystem.SalDecimal nID_i = default(Vallara.TD.Runtime.SalSystem.SalDecimal);

		/// <summary>
		/// Set by Populate to 1, 2 or 3 for whichever owner table matched, or to NULL when none
		/// did.
		/// </summary>
		public Vallara.TD.Runtime.SalSystem.SalDecimal nBesitzerTyp_i = default(Vallara.TD.Runtime.SalSystem.SalDecimal);

		public Vallara.TD.Runtime.SalSystem.SalDecimal nBesitzerID_i = default(Vallara.TD.Runtime.SalSystem.SalDecimal);

		public Vallara.TD.Runtime.SalSystem.SalDate dAusgabe_i = default(Vallara.TD.Runtime.SalSystem.SalDate);

		/// <summary>
		/// Text form of dAusgabe_i, written by Init. sAbholung_i and sMahnung_i are filled the same
		/// way.
		/// </summary>
		public string sAusgabe_i = string.Empty;

		public Vallara.TD.Runtime.SalSystem.SalDate dAbholung_i = default(Vallara.TD.Runtime.SalSystem.SalDate);

		public string sAbholung_i = string.Empty;

		public Vallara.TD.Runtime.SalSystem.SalDate dMahnung_i = default(Vallara.TD.Runtime.SalSystem.SalDate);

		public string sMahnung_i = string.Empty;

		public string sArt_i = string.Empty;

		public string sBesitzerMcode_i = string.Empty;

		public string sBeziechner_i = string.Empty;

		public string sGestellNr_i = string.Empty;

		public string sKommission_i = string.Empty;

		public string sLand_i = string.Empty;

		public string sName1_i = string.Empty;

		public string sName2_i = string.Empty;

		public string sName3_i = string.Empty;

		public string sOrt_i = string.Empty;

		public string sPLZ_i = string.Empty;

		/// <summary>
		/// Postcode and town joined with one space by Init.
		/// </summary>
		public string sPlzOrt_i = string.Empty;

		public string sStarsse_i = string.Empty;

		public string sTour_i = string.Empty;

		/// <summary>
		/// "Red", "Orange" or "Black", chosen by Init.
		/// </summary>
		public string sColor_i = string.Empty;
		#endregion


		#region Construction

		public fcGestell()
		{
			this.root = this;
		}

		public fcGestell(IfcGestell alternateRoot)
		{
			this.root = alternateRoot;
		}
		#endregion
  
		#region Methods
  
		/// <summary>
		/// Fills cGestelle_rp from index 0, one new object per matching row. Slots beyond the row
		/// count keep what they held. The return value is always 0, so the number of rows is not
		/// returned.
		/// </summary>
		public virtual Vallara.TD.Runtime.SalSystem.SalDecimal Populate(Vallara.TD.Runtime.SalSystem.SalDecimal nAdressTyp_p, Vallara.TD.Runtime.SalSystem.SalDecimal nAdressID_p, Vallara.TD.Runtime.SalSystem.SalArray<fcGestell> cGestelle_rp)
		{
			Vallara.TD.Runtime.SalSystem.SalDecimal __return = new decimal(0);
#region Embedded code
			// The context carries the parameters and loop state under the names the SQL text
			// binds, such as :nAdressTyp_p and :cGestelle_rp[nGestell_f]. It is handed to
			// execution and fetch as a SalContext.
			fcGestell.PopulateContext ctx= new fcGestell.PopulateContext( this );
		ctx.nAdressTyp_p = nAdressTyp_p;
		ctx.nAdressID_p = nAdressID_p;
		ctx.cGestelle_rp = cGestelle_rp;
		ctx.nGestell_f = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
		ctx.cSql_f = new fcSqlHandle();
		ctx.nMax_f = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
		// The statement below is stored in the session-wide sErrorSql field and executed from
		// there, so that field still holds this SELECT after the call.
		ctx.nInd_f = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
		((Globals)GlobalSessionState.Get).sErrorSql =
			"SELECT\t" +
			"G.ID, G.GESTNUMMER, G.BEZ," + "\r\n" + "\t" +
			"G.AUSGABEDATUM, G.DAT_ABHOLINFO, G.DAT_MAHNUNG," + "\r\n" + "\t" +
			"G.TOUR, G.KOMMISSION, G.AKTION," + "\r\n" + "\t" +
			"G.NAME1, G.NAME2, G.NAME3, G.STRASSE, G.PLZ, G.ORT, G.LAND," + "\r\n" + "\t" +
			"A.BEZ," + "\r\n" + "\t" +
			"@IF(K.IDENT, " + GlobalDefinitions.NSX(1) + ", @IF(L.IDENT, " + GlobalDefinitions.NSX(2) + ", @IF(P.IDENT, " + GlobalDefinitions.NSX(3) + ", NULL)))," + "\r\n" + "\t" +
			"@IF(K.IDENT, K.IDENT, @IF(L.IDENT, L.IDENT, P.IDENT))," + "\r\n" + "\t" +
			"@IF(K.IDENT, K.MCODE, @IF(L.IDENT, L.MCODE, @IF(P.IDENT, P.MCODE, '')))" + "\r\n" +
			"FROM\tSYSADM.V11GESTELLVERWALT G" + "\r\n" +
			"JOIN\tSYSADM.V11GESTELLART A ON A.ID = G.GESTART_ID" + "\r\n" +
			"LEFT OUTER JOIN\t\tSYSADM.S42KUNDEN K ON\tG.BESITZER_TYP = " + GlobalDefinitions.NSX(1) + " AND" + "\r\n" +
			"\t\t\t\t\t\t\tG.BESITZER_ID = K.IDENT" + "\r\n" +
			"LEFT OUTER JOIN\t\tSYSADM.S43LIEFER L ON\t\tG.BESITZER_TYP = " + GlobalDefinitions.NSX(2) + " AND" + "\r\n" +
			"\t\t\t\t\t\t\tG.BESITZER_ID = L.IDENT" + "\r\n" +
			"LEFT OUTER JOIN\t\tSYSADM.S43PARTNER P ON\tG.BESITZER_TYP = " + GlobalDefinitions.NSX(3) + " AND" + "\r\n" +
			"\t\t\t\t\t\t\tG.BESITZER_ID = P.IDENT" + "\r\n" +
			"WHERE\tG.ADRESS_TYP = :nAdressTyp_p AND" + "\r\n" +
			"\tG.KNR = :nAdressID_p AND" + "\r\n" +
			"\tG.AUSGABEDATUM IS NOT NULL AND" + "\r\n" +
			"\t@NULLVALUE(G.GESPERRT, 0) = 0" + "\r\n" +
			"INTO\t:cGestelle_rp[nGestell_f].nID_i, :cGestelle_rp[nGestell_f].sGestellNr_i, :cGestelle_rp[nGestell_f].sBeziechner_i," + "\r\n" + "\t" +
			":cGestelle_rp[nGestell_f].dAusgabe_i, :cGestelle_rp[nGestell_f].dAbholung_i, :cGestelle_rp[nGestell_f].dMahnung_i," + "\r\n" + "\t" +
			":cGestelle_rp[nGestell_f].sTour_i, :cGestelle_rp[nGestell_f].sKommission_i, :cGestelle_rp[nGestell_f].nAktion_i," + "\r\n" + "\t" +
			":cGestelle_rp[nGestell_f].sName1_i, :cGestelle_rp[nGestell_f].sName2_i, :cGestelle_rp[nGestell_f].sName3_i, :cGestelle_rp[nGestell_f].sStarsse_i, :cGestelle_rp[nGestell_f].sPLZ_i, :cGestelle_rp[nGestell_f].sOrt_i, :cGestelle_rp[nGestell_f].sLand_i," + "\r\n" + "\t" +
			":cGestelle_rp[nGestell_f].sArt_i," + "\r\n" + "\t" +
			":cGestelle_rp[nGestell_f].nBesitzerTyp_i, :cGestelle_rp[nGestell_f].nBesitzerID_i, :cGestelle_rp[nGestell_f].sBesitzerMcode_i";
		// Each join in the statement above also requires BESITZER_TYP to equal its own number (1,
		// 2 or 3 through NSX), so at most one of K, L and P can match a row. The @IF chains then
		// return that table's number, IDENT and MCODE, or NULL, NULL and '' when none matched.
		// Only rows with AUSGABEDATUM set and GESPERRT NULL or 0 are read. The twenty columns pair
		// by position with the twenty INTO targets.
		bool boReturn;
		try
		{
			// A SQL error here goes to GlobalDefinitions.Fehler, and the method carries on to the
			// count and fetch steps.
			SqlHandle lSql = ctx.cSql_f.GetHandle();
			SqlStatement loSqlStatement = new SqlStatement(true);
			loSqlStatement.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
			boReturn = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute( lSql, loSqlStatement, new SalContext(ctx), true);
		}
		catch (SalSqlException)
		{
			GlobalDefinitions.Fehler(10062);
		}
		try
		{
			// nMax_f receives the number of rows in the result set and bounds the fetch loop.
			boReturn = Vallara.TD.Runtime.Flat.Sql.GetResultSetCount( ctx.cSql_f.GetHandle(), ref ctx.nMax_f, true);
		}
		catch (SalSqlException)
		{
			GlobalDefinitions.Fehler(10062);
		}
		while ( ctx.nGestell_f < ctx.nMax_f)
		{
			// The slot must hold a new object before FetchNext, because the INTO targets write
			// into the fields of cGestelle_rp[nGestell_f]. Whatever the caller had in that slot is
			// replaced.
			ctx.cGestelle_rp[(int)ctx.nGestell_f] = new fcGestell() ;
			Vallara.TD.Runtime.Flat.Sql.FetchNext( ctx.cSql_f.GetHandle(), ref ctx.nInd_f, new SalContext(ctx), true);
			// Init runs only after the fetch, because it derives its values from the fetched dates
			// and address.
			ctx.cGestelle_rp[(int)ctx.nGestell_f].Init();
			// Advancing the index moves the INTO targets to the next slot. With 3 rows, slots 0, 1
			// and 2 are filled and the loop ends at nGestell_f = 3.
			ctx.nGestell_f = ctx.nGestell_f + 1L;
		}
		// Reached even after a caught SQL error, since the catch blocks do not leave the method.
		ctx.cSql_f.Disconnect();
#endregion
			return __return;
		}

		/// <summary>
		/// Derives display values from the loaded fields. Call it again after changing the dates or
		/// the address, because nothing in this class updates them otherwise.
		/// </summary>
		public virtual Vallara.TD.Runtime.SalSystem.SalDecimal Init()
		{
			Vallara.TD.Runtime.SalSystem.SalDecimal __return = new decimal(0);
#region Embedded code
			// Each date becomes text with a two-digit day and month and a four-digit year,
			// separated by dots.
			sAusgabe_i = Vallara.TD.Runtime.SalSystem.Format.FormatDateTime(dAusgabe_i, "dd.MM.yyyy");
		sAbholung_i = Vallara.TD.Runtime.SalSystem.Format.FormatDateTime(dAbholung_i, "dd.MM.yyyy");
		sMahnung_i = Vallara.TD.Runtime.SalSystem.Format.FormatDateTime(dMahnung_i, "dd.MM.yyyy");
		sPlzOrt_i = sPLZ_i + " " + sOrt_i;
		// The first matching rule wins. Any dMahnung_i gives Red, even when dAbholung_i is also
		// set. Otherwise, a dAbholung_i that is still later than now after adding 1 gives Orange.
		// Everything else, including no dates at all, gives Black.
		if (dMahnung_i != SalDate.Null)
		{
			sColor_i = "Red";
		}
		else if (dAbholung_i != SalDate.Null && dAbholung_i + new decimal(1) > DateTime.Now)
		{
			sColor_i = "Orange";
		}
		else
		{
			sColor_i = "Black";
		}
#endregion
			return __return;
		}
		#endregion
  
		#region Events
    
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Architecture", "ConstructorNameMatchesEnclosingClassName")]
		private class PopulateContext:  Vallara.TD.Runtime.SalSystem.SalFunctionContext
		{ 
			public Vallara.TD.Runtime.SalSystem.SalDecimal nAdressTyp_p;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nAdressID_p;
			public Vallara.TD.Runtime.SalSystem.SalArray<fcGestell> cGestelle_rp;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nGestell_f;
			public fcSqlHandle cSql_f;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nMax_f;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nInd_f;

			#region Construction
			public PopulateContext( Vallara.TD.Runtime.SalSystem.IVariableLookup pCtx) : base(pCtx)
			{
			}
			#endregion
  
		} 		
		#endregion

	}
}
