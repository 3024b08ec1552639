/*
 * Reads the company's names, street, postcode, town, three phone numbers, fax, mail and web
 * address from SYSADM.S11FIRMA into the twelve public string fields of one object. GetFirma builds
 * a SELECT … INTO statement from two strings: the column list from GetFrom and the target list
 * from GetIntoInstance. It hands the statement, with a SelectContext for the call's working
 * values, to GlobalDefinitions.SelectInto. Clear empties the same twelve fields.
 */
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
 	public class fcFirma : Vallara.TD.Runtime.SalSystem.SalFunctionalClass, IfcFirma, Vallara.TD.Runtime.SalSystem.IVarLookupFunClass	{
		/// <summary>Reads the own company (the one row of its table) into this object; 1 when found, else 0.</summary>
		public virtual SalDecimal GetFirma()
		{
			SelectContext ctx = new SelectContext(this);
			ctx.cSql_f = new fcSqlHandle();
			ctx.sTable_f = "SYSADM.S11FIRMA";
			// The statement has no WHERE or ORDER BY clause, so it reads whatever the table holds.
			// The count from SelectInto is returned unchanged.
			ctx.nAnzahl_f = GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\t" + ctx.sTable_f + "\r\nINTO\t" + GetIntoInstance(), ctx, 10028, 1);
			return ctx.nAnzahl_f;
		}

		#region Parameters

		private IfcFirma root;
		#endregion
		#region DataMembers
		

		public string sName1_i = string.Empty;

		public string sName2_i = string.Empty;

		public string sName3_i = string.Empty;

		public string sStrasse_i = string.Empty;

		public string sPLZ_i = string.Empty;

		public string sOrt_i = string.Empty;

		public string sTlf1_i = string.Empty;

		public string sTlf2_i = string.Empty;

		public string sTlf3_i = string.Empty;

		public string sFax_i = string.Empty;

		public string sMail_i = string.Empty;

		public string sWeb_i = string.Empty;
		#endregion


		#region Construction

		public fcFirma()
		{
			this.root = this;
		}

		public fcFirma(IfcFirma alternateRoot)
		{
			this.root = alternateRoot;
		}
		#endregion
  
		#region Methods
  
		/// <summary>
		/// Sets all twelve data fields to an empty string and always returns 0.
		/// </summary>
		public virtual Vallara.TD.Runtime.SalSystem.SalDecimal Clear()
		{
			Vallara.TD.Runtime.SalSystem.SalDecimal __return = new decimal(0);
			sName1_i = "";
			sName2_i = "";
			sName3_i = "";
			sStrasse_i = "";
			sPLZ_i = "";
			sOrt_i = "";
			sTlf1_i = "";
			sTlf2_i = "";
			sTlf3_i = "";
			sFax_i = "";
			sMail_i = "";
			sWeb_i = "";
			return __return;
		}

		public virtual string GetFrom()
		{
			string __return = "";
#region Embedded code
			// The twelve columns pair by position with the twelve targets in GetIntoInstance.
			// Adding, removing or reordering a column needs the same change there.
			__return = "NAME1, NAME2, NAME3, STRASSE, PLZ, ORT,\r\n\tTLF1, TLF2, TLF3, FAX, MAIL, WEB";
#endregion
			return __return;
		}

		public virtual string GetIntoInstance()
		{
			string __return = "";
#region Embedded code
			// Each target is one of this class's field names after a colon. Renaming a field means
			// editing this text, which the compiler does not check.
			__return = ":sName1_i, :sName2_i, :sName3_i, :sStrasse_i, :sPLZ_i, :sOrt_i,\r\n\t:sTlf1_i, :sTlf2_i, :sTlf3_i, :sFax_i, :sMail_i, :sWeb_i";
#endregion
			return __return;
		}
		#endregion
  
		#region Events
    
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Architecture", "ConstructorNameMatchesEnclosingClassName")]
		private class SelectContext:  Vallara.TD.Runtime.SalSystem.SalFunctionContext
		{ 
			public Vallara.TD.Runtime.SalSystem.SalDecimal nAnzahl_f;
			public Vallara.TD.Runtime.SalSystem.SalDecimal nError_f;
			public string sTable_f;
			public string sWhere_f;
			public fcSqlHandle cSql_f;

			#region Construction
			public SelectContext( Vallara.TD.Runtime.SalSystem.IVariableLookup pCtx) : base(pCtx)
			{
			}
			#endregion
  
		} 		
		#endregion
	}
}
