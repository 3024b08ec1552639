/*
 * Describes areas from SYSADM.S41_AVBEREICH and reads them through the area's own fields. Those
 * fields act as a filter: GetWhere turns the ones that are set into a WHERE clause, and GetFrom
 * supplies the matching SELECT column list. GetBereich reads one match back into the same fields
 * through GetIntoInstance. GetBereiche fills an array through GetIntoParameterArray. Clear empties
 * the fields, so a following GetWhere adds no condition.
 */
using System;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.Database;

namespace NordeDex
{
	public class fcBereich : SalFunctionalClass, IfcBereich, IVarLookupFunClass
	{
		/// <summary>Reads the area its fields describe into this object; 1 when found, else 0.</summary>
		public virtual SalDecimal GetBereich()
		{
			CountContext ctx = new CountContext(this);
			ctx.cSql_f = new fcSqlHandle();
			ctx.sWhere_f = GetWhere();
			ctx.nAnzahl_f = GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\tSYSADM.S41_AVBEREICH" +
				(ctx.sWhere_f != "" ? "\r\nWHERE\t" + ctx.sWhere_f : "") + "\r\nINTO\t" + GetIntoInstance(), ctx, 10039, 1);
			return ctx.nAnzahl_f;
		}
		/// <summary>Lists the areas its fields describe (with bAll_p all of them), by name; returns their number.</summary>
		public virtual SalDecimal GetBereiche(SalArray<fcBereich> cBereiche_p, bool bAll_p)
		{
			ListContext ctx = new ListContext(this);
			ctx.cBereiche_p = cBereiche_p;
			ctx.bAll_p = bAll_p;
			ctx.cSql_f = new fcSqlHandle();
			// Clearing first empties both filter fields, so the following GetWhere is "" and every
			// area is listed.
			if (ctx.bAll_p)
				Clear();
			ctx.sWhere_f = GetWhere();
			GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\tSYSADM.S41_AVBEREICH" +
				(ctx.sWhere_f != "" ? "\r\nWHERE\t" + ctx.sWhere_f : "") + "\r\nORDER BY 2\r\nINTO\t" + GetIntoParameterArray(), ctx, 10040, 0, () => ctx.nCount_f = ctx.nCount_f + 1);
			return ctx.nCount_f;
		}

		/// <summary>
		/// The parameterless constructor makes the object its own root. The other constructor
		/// stores the given one instead.
		/// </summary>
		IfcBereich root;
		private class CountContext : SalFunctionContext
		{
			public SalDecimal nAnzahl_f;
			public SalDecimal nInd_f;
			public string sWhere_f;
			public fcSqlHandle cSql_f;
			public CountContext(IVariableLookup pCtx) : base(pCtx) { }
		}
		private class ListContext : SalFunctionContext
		{
			public SalArray<fcBereich> cBereiche_p;
			public bool bAll_p;
			public SalDecimal nAnzahl_f;
			public SalDecimal nCount_f;
			public SalDecimal nInd_f;
			public string sWhere_f;
			public fcSqlHandle cSql_f;
			public ListContext(IVariableLookup pCtx) : base(pCtx) { }
		}
		public SalDecimal nID_i = 0;
		public string sBereich_i = string.Empty;
		public fcBereich() : base()
		{
			root = this;
		}
		public fcBereich(IfcBereich alternateRoot) : base()
		{
			root = alternateRoot;
		}
		public virtual SalDecimal Clear()
		{
			SalDecimal result = (SalDecimal)0;
			this.nID_i = SalDecimal.Null;
			this.sBereich_i = "";
			return result;
		}
		public virtual string GetFrom()
		{
			string result = "";
			result = "ID, AV_BEREICH";
			return result;
		}
		public virtual string GetIntoInstance()
		{
			string result = "";
			result = ":nID_i, :sBereich_i";
			return result;
		}
		public virtual string GetIntoParameterArray()
		{
			string result = "";
			result = ":cBereiche_p[nCount_f].nID_i, :cBereiche_p[nCount_f].sBereich_i";
			return result;
		}
		public virtual string GetWhere()
		{
			string result;
			result = "";
			// A null ID means no ID condition. Clear sets it that way.
			if (!(this.nID_i == SalDecimal.Null))
			{
				if (result != "") result = result + " AND " + "\r\n" + "\t";
				result = result + "ID = " + GlobalDefinitions.NSX(this.nID_i);
			}
			if (!(this.sBereich_i == string.Empty))
			{
				if (result != "") result = result + " AND " + "\r\n" + "\t";
				// This is a case-insensitive prefix match with single quotes doubled. For example,
				// "O'Neil" gives @UPPER(AV_BEREICH) LIKE @UPPER('O''Neil%'). When the ID is also
				// set, this condition follows it after " AND " and a new, tab-indented line.
				result = result + "@UPPER(AV_BEREICH) LIKE @UPPER('" + (this.sBereich_i ?? "").Replace("'", "''") + "%')";
			}
			return result;
		} // of fcBereich.GetWhere
	} // of fcBereich

}
