/*
 * Holds one user's calendar filter and turns it into SQL fragments and name lookups. Populate must
 * run first, because the other methods read the arrays it fills. It reads the flags and type lists
 * from the user's settings and loads every non-blocked employee into cMitarbeiterAll_i through
 * fcFirmaMitarbeiter.GetMitarbeiterListe. It then resolves the MITARBEITER setting into two
 * parallel arrays: ID texts in sMitarbeiter_i and employee objects in cMitarbeiter_i. The three
 * GetSqlWhere methods build conditions from sMitarbeiter_i, and MitarbeiterInFilter checks a name
 * against cMitarbeiter_i. MakeMitarbeiterToKurzname maps marked IDs to codes through
 * cMitarbeiterAll_i.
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
 	public class fcKalenderFilter : Vallara.TD.Runtime.SalSystem.SalFunctionalClass, IfcKalenderFilter, Vallara.TD.Runtime.SalSystem.IVarLookupFunClass	{
		/// <summary>
		/// Loads the user's calendar filter from the user's settings (section KALENDER of
		/// VUSER.INI): which kinds of appointment are shown (all by default), the type lists of
		/// leave and documents, and whose appointments (all staff, or the employees whose IDs
		/// MITARBEITER lists, by default the user alone).
		/// </summary>
		public virtual SalDecimal Populate()
		{
			FilterContext ctx = new FilterContext(this);
			fcSystem cSystem_l = ((Globals)GlobalSessionState.Get).cSystem_g;
			// The current user's ID and name come from the session's cSystem_g. nID_i also
			// supplies the default for the MITARBEITER setting below.
			nID_i = cSystem_l.nSqlBearbeiterID_i;
			sName_i = cSystem_l.sSqlBearbeiter_i;
			// Each numeric setting counts as true when non-zero. Only ALLE_TERMINTYPEN defaults to
			// 1.
			bAlleTemintypen_i = cSystem_l.GetProfileNumberDB("KALENDER", "ALLE_TERMINTYPEN", 1, "VUSER.INI", 1) != 0;
			bAlleMitarbeiter_i = cSystem_l.GetProfileNumberDB("KALENDER", "ALLE_MITARBEITER", 0, "VUSER.INI", 1) != 0;
			bFrei_i = cSystem_l.GetProfileNumberDB("KALENDER", "FREI", 0, "VUSER.INI", 1) != 0;
			bVorgangKunde_i = cSystem_l.GetProfileNumberDB("KALENDER", "VORGANG_KUNDE", 0, "VUSER.INI", 1) != 0;
			bVorgangLieferant_i = cSystem_l.GetProfileNumberDB("KALENDER", "VORGANG_LIEFERANT", 0, "VUSER.INI", 1) != 0;
			bVorgangPartner_i = cSystem_l.GetProfileNumberDB("KALENDER", "VORGANG_PARTNER", 0, "VUSER.INI", 1) != 0;
			bGeburtstag_i = cSystem_l.GetProfileNumberDB("KALENDER", "GEBURTSTAG", 0, "VUSER.INI", 1) != 0;
			// These five lists default to empty and are stored as read, without parsing.
			sUKF_i = cSystem_l.GetProfileStringDB("KALENDER", "UKF", "", "VUSER.INI", 1);
			sAngebot_i = cSystem_l.GetProfileStringDB("KALENDER", "ANGEBOT", "", "VUSER.INI", 1);
			sAuftrag_i = cSystem_l.GetProfileStringDB("KALENDER", "AUFTRAG", "", "VUSER.INI", 1);
			sBestellanfrage_i = cSystem_l.GetProfileStringDB("KALENDER", "BESTELLANFRAGE", "", "VUSER.INI", 1);
			sBestellung_i = cSystem_l.GetProfileStringDB("KALENDER", "BESTELLUNG", "", "VUSER.INI", 1);
			ctx.cMitarbeiterSuche_f = new fcFirmaMitarbeiter();
			// A fresh search object has empty criteria and a false calendar flag. With bAll_p set,
			// the list holds every employee not flagged as blocked, sorted by name.
			ctx.cMitarbeiterSuche_f.GetMitarbeiterListe(cMitarbeiterAll_i, true);
			// nCountMax_f is the highest index, not a count, which is why the loop below uses <=.
			Vallara.TD.Runtime.Flat.Sal.ArrayGetUpperBound(cMitarbeiterAll_i, 1L, ref ctx.nCountMax_f);
			ctx.sMitarbeiter_f = cSystem_l.GetProfileStringDB("KALENDER", "MITARBEITER", GlobalDefinitions.NSX(nID_i), "VUSER.INI", 1);
			ctx.sArray_f = new SalArray<string>(new Bounds(0, 2147483648));
			// The setting is split at commas, and each token is then trimmed and read as a number.
			SalString.Tokenize(ctx.sMitarbeiter_f, "", ",", ctx.sArray_f);
			// Both arrays are emptied first so that nothing from an earlier Populate call remains.
			// They are refilled in step, so index i in each refers to the same employee.
			Vallara.TD.Runtime.Flat.Sal.ArraySetUpperBound(sMitarbeiter_i, 1L, -1L);
			Vallara.TD.Runtime.Flat.Sal.ArraySetUpperBound(cMitarbeiter_i, 1L, -1L);
			ctx.nInd_f = 0;
			foreach (string sID_l in ctx.sArray_f)
			{
				ctx.nValue_f = SalString.ToNumber(sID_l.Trim());
				// An ID is kept only when it is positive and present in the loaded list, in the
				// order of the setting. With "7, 0, 99" where only 7 was loaded, slot 0 gets 7 and
				// nothing else is added. A repeated ID is added again each time.
				for (ctx.nCount_f = 0; ctx.nCount_f <= ctx.nCountMax_f; ctx.nCount_f = ctx.nCount_f + 1)
					if (cMitarbeiterAll_i[(int)ctx.nCount_f].nID_i == ctx.nValue_f && ctx.nValue_f > 0)
					{
						sMitarbeiter_i[(int)ctx.nInd_f] = GlobalDefinitions.NSX(ctx.nValue_f);
						cMitarbeiter_i[(int)ctx.nInd_f] = cMitarbeiterAll_i[(int)ctx.nCount_f];
						ctx.nInd_f = ctx.nInd_f + 1;
					}
			}
			return 0;
		}

		#region Parameters

		private IfcKalenderFilter root;
		#endregion
		#region DataMembers
		

		public Vallara.TD.Runtime.SalSystem.SalDecimal nID_i = default(Vallara.TD.Runtime.SalSystem.SalDecimal);

		public string sName_i = string.Empty;

		public bool bAlleTemintypen_i = false;

		/// <summary>
		/// When true, the three GetSqlWhere methods return an empty string and MitarbeiterInFilter
		/// accepts any name.
		/// </summary>
		public bool bAlleMitarbeiter_i = false;

		public bool bFrei_i = false;

		public bool bVorgangKunde_i = false;

		public bool bVorgangLieferant_i = false;

		public bool bVorgangPartner_i = false;

		public bool bGeburtstag_i = false;

		public string sUKF_i = string.Empty;

		public string sAngebot_i = string.Empty;

		public string sAuftrag_i = string.Empty;

		public string sBestellanfrage_i = string.Empty;

		public string sBestellung_i = string.Empty;

		/// <summary>
		/// ID texts of the selected employees, written by NSX. GetSqlWhereUKF and
		/// GetSqlWhereMitarbeiter paste them in as bare numbers.
		/// </summary>
		public Vallara.TD.Runtime.SalSystem.SalArray<string> sMitarbeiter_i = new Vallara.TD.Runtime.SalSystem.SalArray<string>(new Vallara.TD.Runtime.SalSystem.Bounds( 0, 2147483648));

		/// <summary>
		/// Same employees as sMitarbeiter_i, index for index.
		/// </summary>
		public Vallara.TD.Runtime.SalSystem.SalArray<fcFirmaMitarbeiter> cMitarbeiter_i = new Vallara.TD.Runtime.SalSystem.SalArray<fcFirmaMitarbeiter>(new Vallara.TD.Runtime.SalSystem.Bounds( 0, 2147483648));

		/// <summary>
		/// Every non-blocked employee, filled by Populate. MakeMitarbeiterToKurzname searches this
		/// list, not the selection.
		/// </summary>
		public Vallara.TD.Runtime.SalSystem.SalArray<fcFirmaMitarbeiter> cMitarbeiterAll_i = new Vallara.TD.Runtime.SalSystem.SalArray<fcFirmaMitarbeiter>(new Vallara.TD.Runtime.SalSystem.Bounds( 0, 2147483648));
		#endregion


		#region Construction

		public fcKalenderFilter()
		{
			this.root = this;
		}

		public fcKalenderFilter(IfcKalenderFilter alternateRoot)
		{
			this.root = alternateRoot;
		}
		#endregion
  
		#region Methods
  
		public virtual string GetSqlWhereDokFrei()
		{
			string __return = "";
#region Embedded code
			Vallara.TD.Runtime.SalSystem.SalDecimal nAnzahl = 0;
		Vallara.TD.Runtime.SalSystem.SalDecimal nInd = 0;
		string sWhere=string.Empty;
		if (bAlleMitarbeiter_i)
		{
			__return = "";
		}
		else
		{
			Vallara.TD.Runtime.Flat.Sal.ArrayGetUpperBound(sMitarbeiter_i,1L,ref nAnzahl);
			while ((nInd <= nAnzahl))
			{
				if ((sWhere!=""))
					sWhere = sWhere+" OR";
				sWhere = sWhere+"\r\n"+"\t\t"+
				"( @SCAN( WER ,'#M" + SqlQuote(sMitarbeiter_i[(int)nInd])+ "#' ) >= 0 )";
				nInd = nInd+1L;
			}
			// An empty selection leaves sWhere empty, and the method then adds no condition at
			// all.
			if ((sWhere == ""))
				__return = "";
			else
				__return = "AND"+"\r\n"+"\t"+
				"("+"\t"+sWhere+" )";
		}
#endregion
			return __return;
		}

		/// <summary>
		/// For ID texts 4 and 9, this produces AND, a line break and a tab, then U.MITARBEITER_ID
		/// IN ( 4, 9 ). The surrounding query must therefore use the alias U.
		/// </summary>
		public virtual string GetSqlWhereUKF()
		{
			string __return = "";
#region Embedded code
			Vallara.TD.Runtime.SalSystem.SalDecimal nAnzahl = 0;
		Vallara.TD.Runtime.SalSystem.SalDecimal nInd = 0;
		string sWhere=string.Empty;
		if (bAlleMitarbeiter_i)
		{
			__return = "";
		}
		else
		{
			Vallara.TD.Runtime.Flat.Sal.ArrayGetUpperBound(sMitarbeiter_i,1L,ref nAnzahl);
			while ((nInd <= nAnzahl))
			{
				if ((sWhere!=""))
					sWhere = sWhere+", ";
				sWhere = sWhere+""+ sMitarbeiter_i[(int)nInd]+"";
				nInd = nInd+1L;
			}
			if ((sWhere == ""))
				__return = "";
			else
				__return = "AND"+"\r\n"+"\t"+
				"U.MITARBEITER_ID IN ( "+	sWhere+" )";
		}
#endregion
			return __return;
		}

		/// <summary>
		/// Same list as GetSqlWhereUKF, but as a bare ID IN ( … ) with no leading AND and no alias.
		/// </summary>
		public virtual string GetSqlWhereMitarbeiter()
		{
			string __return = "";
#region Embedded code
			Vallara.TD.Runtime.SalSystem.SalDecimal nAnzahl = 0;
		Vallara.TD.Runtime.SalSystem.SalDecimal nInd = 0;
		string sWhere=string.Empty;
		if (bAlleMitarbeiter_i)
		{
			__return = "";
		}
		else
		{
			Vallara.TD.Runtime.Flat.Sal.ArrayGetUpperBound(sMitarbeiter_i,1L,ref nAnzahl);
			while ((nInd <= nAnzahl))
			{
				if ((sWhere!=""))
					sWhere = sWhere+", ";
				sWhere = sWhere+""+ sMitarbeiter_i[(int)nInd]+"";
				nInd = nInd+1L;
			}
			if ((sWhere == ""))
				__return = "";
			else
				__return = "ID IN ( "+	sWhere+" )";
		}
#endregion
			return __return;
		}

		/// <summary>
		/// With all staff selected, it returns true and leaves the argument as it is. Otherwise the
		/// first selected employee whose name passes IsKlarName replaces the argument with that
		/// employee's sMcode_i, and the method returns true. With no match, it returns false and
		/// leaves the argument unchanged.
		/// </summary>
		public virtual bool MitarbeiterInFilter(ref string sMitarbeiter_rp)
		{
			bool __return = false;
#region Embedded code
			Vallara.TD.Runtime.SalSystem.SalDecimal nInd = 0;
		Vallara.TD.Runtime.SalSystem.SalDecimal nMax = 0;
		if (bAlleMitarbeiter_i)
		{
			__return = true;
		}
		else
		{
			nInd = 0;
			Vallara.TD.Runtime.Flat.Sal.ArrayGetUpperBound(cMitarbeiter_i,1L,ref nMax);
			while ((nInd <= nMax))
			{
				if (cMitarbeiter_i[ (int)nInd].IsKlarName(sMitarbeiter_rp))
				{
					sMitarbeiter_rp = cMitarbeiter_i[ (int)nInd].sMcode_i;
					__return = true;
					break;
				}
				nInd = nInd+new decimal(1);
			}
		}
#endregion
			return __return;
		}

		/// <summary>
		/// Every # is removed, then the list is split at commas, and only entries starting with M
		/// count. "#M4#,#K2#" becomes M4 and K2: K2 is skipped and 4 is looked up in
		/// cMitarbeiterAll_i. The codes found are joined with a comma and a space, and IDs not in
		/// the list add nothing.
		/// </summary>
		public virtual string MakeMitarbeiterToKurzname(string sMitarbeiter_p)
		{
			string __return = "";
#region Embedded code
			Vallara.TD.Runtime.SalSystem.SalArray<string> sArray=new Vallara.TD.Runtime.SalSystem.SalArray<string>(new Vallara.TD.Runtime.SalSystem.Bounds( 0, 2147483648));
		Vallara.TD.Runtime.SalSystem.SalDecimal nInd = 0;
		Vallara.TD.Runtime.SalSystem.SalDecimal nCount = 0;
		Vallara.TD.Runtime.SalSystem.SalDecimal nMax = 0;
		Vallara.TD.Runtime.SalSystem.SalDecimal nMit = 0;
		Vallara.TD.Runtime.SalSystem.SalDecimal nCountMax = 0;
		string sMitarbeiter=string.Empty;
		sMitarbeiter_p = GlobalDefinitions.ElriliaStrSubstitute( sMitarbeiter_p , "#" , "");
		Vallara.TD.Runtime.SalSystem.SalString.Tokenize(sMitarbeiter_p ,"" ,"," ,sArray);
		Vallara.TD.Runtime.Flat.Sal.ArrayGetUpperBound(sArray,1L,ref nMax);
		while ((nInd <= nMax))
		{
			if ((Vallara.TD.Runtime.SalSystem.SalString.LeftX(sArray[ (int)nInd],1L) == "M"))
			{
				Vallara.TD.Runtime.Flat.Sal.ArrayGetUpperBound(cMitarbeiterAll_i,1L,ref nCountMax);
				// The text after the leading M is read as a number. The inner loop has no early
				// exit, so every list entry with that ID adds its code.
				nMit = Vallara.TD.Runtime.SalSystem.SalString.ToNumber(Vallara.TD.Runtime.SalSystem.SalString.RightX(sArray[ (int)nInd],Vallara.TD.Runtime.Flat.Sal.StrLength(sArray[ (int)nInd])-1L));
				nCount = 0;
				while ((nCount <= nCountMax))
				{
					if ((nMit == cMitarbeiterAll_i[ (int)nCount].nID_i))
					{
						if ((sMitarbeiter!=""))
							sMitarbeiter = sMitarbeiter+", ";
						sMitarbeiter = sMitarbeiter+""+ cMitarbeiterAll_i[ (int)nCount].sMcode_i+"";
					}
					nCount = nCount+1;
				}
			}
			nInd = nInd+1;
		}
		__return = sMitarbeiter;
#endregion
			return __return;
		}

		/// <summary>
		/// Doubles single quotes for the literal in GetSqlWhereDokFrei. A null value becomes an
		/// empty string.
		/// </summary>
		private static string SqlQuote(string sValue_p)
		{
			return sValue_p == null ? "" : sValue_p.Replace("'", "''");
		}
		#endregion
  
		#region Events
    
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Architecture", "ConstructorNameMatchesEnclosingClassName")]
		private class FilterContext:  Vallara.TD.Runtime.SalSystem.SalFunctionContext
		{ 
			public string sMitarbeiter_f;
			public string sTypen_f;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nValue_f;
			public Vallara.TD.Runtime.SalSystem.SalArray<string> sArray_f;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nCount_f;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nCountMax_f;
			public fcSqlHandle cSql_f;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nInd_f;
			public fcFirmaMitarbeiter cMitarbeiterSuche_f;

			#region Construction
			public FilterContext( Vallara.TD.Runtime.SalSystem.IVariableLookup pCtx) : base(pCtx)
			{
			}
			#endregion
  
		} 		
		#endregion
	}
}
