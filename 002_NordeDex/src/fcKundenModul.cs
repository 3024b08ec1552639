/*
 * Lists the modules booked for an address, with each module's name, into an array of instances of
 * this class. nAdressID_i is the filter: GetWhere turns it into a WHERE condition. GetFrom and
 * GetIntoParameterArray supply the matching column and target lists for GetModule's SELECT ...
 * INTO.
 */
namespace NordeDex
{
	using Vallara.TD.Runtime.SalSystem;
	
	public class fcKundenModul : SalFunctionalClass, IfcKundenModul, IVarLookupFunClass
	{
		/// <summary>Lists the modules the address has booked, with their names; returns their number.</summary>
		public virtual SalDecimal GetModule(SalArray<fcKundenModul> cModule_p)
		{
			ModuleContext ctx = new ModuleContext(this);
			ctx.cModule_p = cModule_p;
			ctx.cSql_f = new fcSqlHandle();
			ctx.sWhere_f = GetWhere();
			// The plain JOIN keeps only bookings whose module exists in S41MODULE. Without an
			// address filter no WHERE is added and every booking is listed. Rows are ordered by
			// module name. The callback raises nCount_f after each row, so the rows fill
			// consecutive slots and the count is returned.
			GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\tSYSADM.S42KUNDEN_MODULE KM\r\nJOIN SYSADM.S41MODULE M ON M.ID = KM.MODUL" +
				(ctx.sWhere_f != "" ? "\r\nWHERE\t" + ctx.sWhere_f : "") + "\r\nORDER BY 1\r\nINTO\t" + GetIntoParameterArray(), ctx, 10025, 0, () => ctx.nCount_f = ctx.nCount_f + 1);
			return ctx.nCount_f;
		}

		public string sModul_i = string.Empty;
		
		public SalDecimal nModul_i = default(SalDecimal);
		
		public SalDecimal nAdressID_i = default(SalDecimal);
		
		public SalDecimal nAufNr_i = default(SalDecimal);
		
		public SalDecimal nPosNr_i = default(SalDecimal);
		
		public SalDecimal nPreis_i = default(SalDecimal);
		
		private class ModuleContext : SalFunctionContext
		{
			public SalArray<fcKundenModul> cModule_p;
			
			public SalDecimal nAnzahl_f;
			
			public SalDecimal nCount_f;
			
			public SalDecimal nInd_f;
			
			public string sWhere_f;
			
			public fcSqlHandle cSql_f;
			
			public ModuleContext(Vallara.TD.Runtime.SalSystem.IVariableLookup pCtx) : base(pCtx)
			{
			}
		}
		
		private NordeDex.IfcKundenModul root;
		
		public fcKundenModul() => root = this;
		
		public fcKundenModul(IfcKundenModul alternateRoot) => root = alternateRoot;

	
		/// <summary>
		/// Resets every field, including the address filter, so a later GetModule call on this
		/// instance would list the bookings of all addresses.
		/// </summary>
		public virtual SalDecimal Clear()
		{
			SalDecimal Clear_r = (SalDecimal)(new decimal(0L));
			sModul_i = "";
			nModul_i = SalDecimal.Null;
			nAdressID_i = SalDecimal.Null;
			nAufNr_i = SalDecimal.Null;
			nPosNr_i = SalDecimal.Null;
			nPreis_i = SalDecimal.Null;
			return Clear_r;
		}
		
		
		public virtual string GetFrom()
		{
			// The six columns are in the same order as the INTO lists: module name, module id,
			// address, order number, position number and price.
			return "M.BEZ, KM.MODUL, KM.IDENT, KM.AUFNR, KM.POSNR, KM.PREIS";
		}
		
		
		public virtual string GetIntoInstance()
		{
			return ":sModul_i, :nModul_i, :nAdressID_i, :nAufNr_i, :nPosNr_i, :nPreis_i";
		}
		
		
		public virtual string GetIntoParameterArray()
		{
			return ":cModule_p[nCount_f].sModul_i, :cModule_p[nCount_f].nModul_i,\r\n\t:cModule_p[nCount_f].nAdressID_i, :cModule_p[nCount_f].nAufNr_i,\r\n\t:cModule_p[nCount_f].nPosNr_i, :cModule_p[nCount_f].nPreis_i";
		}
		
		
		/// <summary>
		/// Only the address is used as a filter. If it is null the result is empty and the query
		/// has no WHERE clause.
		/// </summary>
		public virtual string GetWhere()
		{
			string GetWhere_r;
			GetWhere_r = string.Empty;
			if (nAdressID_i != SalDecimal.Null)
			{
				if (GetWhere_r != "") GetWhere_r = GetWhere_r + " AND " + "\r\n" + "\t";
				GetWhere_r = GetWhere_r + "KM.IDENT = " + GlobalDefinitions.NSX(nAdressID_i);
			}
			return GetWhere_r;
		}
	}
}
