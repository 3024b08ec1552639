/*
 * Reads classifiers and their values from the database into an array of instances of this class.
 * The instance's nModul_i and key fields act as filters. GetWhere turns them into conditions on
 * the value table, and GetFrom and GetIntoParameterArray supply matching column and target lists
 * for the SELECT ... INTO in GetKlassifikatoren.
 */
namespace NordeDex
{
	using Vallara.TD.Runtime.SalSystem;
	
	public class fcKlassifikator : SalFunctionalClass, IfcKlassifikator, IVarLookupFunClass
	{
		/// <summary>
		/// Lists the classifiers of its module with their values for its keys; a classifier
		/// without a value row shows its default. Returns their number.
		/// </summary>
		public virtual SalDecimal GetKlassifikatoren(SalArray<fcKlassifikator> cKlassifikatoren_p)
		{
			// The context carries the target array and the row counter, which the INTO list refers
			// to as cKlassifikatoren_p[nCount_f].
			KlassifikatorenContext ctx = new KlassifikatorenContext(this);
			ctx.cKlassifikatoren_p = cKlassifikatoren_p;
			ctx.cSql_f = new fcSqlHandle();
			ctx.sWhere_f = GetWhere();
			// The conditions from GetWhere go into the LEFT JOIN's ON clause, not into WHERE. A
			// classifier with no matching value row therefore still appears, with the W columns
			// null, and @NULLVALUE then falls back to K.DEFAULT. Only the module filter on K goes
			// into WHERE, through a bind variable. The callback raises nCount_f after each row, so
			// each row fills the next array slot and the final count equals the number of rows.
			GlobalDefinitions.SelectInto(ctx.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\tSYSADM.S11KLASSIFIKATOR K\r\nLEFT OUTER JOIN SYSADM.S11KLASSIFIKATOR_WERT W ON W.NAME = K.NAME" +
				(ctx.sWhere_f != "" ? " AND\r\n\t" + ctx.sWhere_f : "") +
				(nModul_i != SalDecimal.Null ? "\r\nWHERE\tK.MODUL = :nModul_i" : "") +
				"\r\nORDER BY 1\r\nINTO\t" + GetIntoParameterArray(), ctx, 10024, 0, () => ctx.nCount_f = ctx.nCount_f + 1);
			return ctx.nCount_f;
		}

		public string sKlassifikator_i = string.Empty;
		
		public string sWert_i = string.Empty;
		
		public SalDecimal nModul_i = default(SalDecimal);
		
		public SalDecimal nKey1_i = default(SalDecimal);
		
		public SalDecimal nKey2_i = default(SalDecimal);
		
		public SalDecimal nKey3_i = default(SalDecimal);
		
		private class KlassifikatorenContext : SalFunctionContext
		{
			public SalArray<fcKlassifikator> cKlassifikatoren_p;
			
			public SalDecimal nAnzahl_f;
			
			public SalDecimal nCount_f;
			
			public SalDecimal nInd_f;
			
			public string sWhere_f;
			
			public fcSqlHandle cSql_f;
			
			public KlassifikatorenContext(Vallara.TD.Runtime.SalSystem.IVariableLookup pCtx) : base(pCtx)
			{
			}
		}
		
		private NordeDex.IfcKlassifikator root;
		
		public fcKlassifikator() => root = this;
		
		public fcKlassifikator(IfcKlassifikator alternateRoot) => root = alternateRoot;

	
		public virtual SalDecimal Clear()
		{
			SalDecimal Clear_r = (SalDecimal)(new decimal(0L));
			// Only the name and value are reset, so the module and key filters remain in place for
			// the next query.
			sKlassifikator_i = "";
			sWert_i = "";
			return Clear_r;
		}
		
		
		public virtual string GetFrom()
		{
			// These are six columns, in the same order as both INTO lists below. The value is the
			// classifier's own value where a value row matched, otherwise its default.
			return "K.NAME, @NULLVALUE(W.WERT, K.DEFAULT), W.MODUL, W.KEY1, W.KEY2, W.KEY3";
		}
		
		
		public virtual string GetIntoInstance()
		{
			return ":sKlassifikator_i, :sWert_i, :nModul_i, :nKey1_i, :nKey2_i, :nKey3_i";
		}
		
		
		public virtual string GetIntoParameterArray()
		{
			return ":cKlassifikatoren_p[nCount_f].sKlassifikator_i, :cKlassifikatoren_p[nCount_f].sWert_i,\r\n\t:cKlassifikatoren_p[nCount_f].nModul_i, :cKlassifikatoren_p[nCount_f].nKey1_i,\r\n\t:cKlassifikatoren_p[nCount_f].nKey2_i, :cKlassifikatoren_p[nCount_f].nKey3_i";
		}
		
		
		/// <summary>
		/// Joins a condition for each of module, key 1, key 2 and key 3 that is not null, with AND
		/// and a line break between them. If all four are null the result is empty and the join has
		/// no extra conditions. For example, module 5 and key 2 set to 7 give the module test, AND,
		/// then the key 2 test, each value passed through NSX.
		/// </summary>
		public virtual string GetWhere()
		{
			string GetWhere_r;
			GetWhere_r = string.Empty;
			if (nModul_i != SalDecimal.Null)
			{
				if (GetWhere_r != "") GetWhere_r = GetWhere_r + " AND " + "\r\n" + "\t";
				GetWhere_r = GetWhere_r + "W.MODUL = " + GlobalDefinitions.NSX(nModul_i);
			}
			if (nKey1_i != SalDecimal.Null)
			{
				if (GetWhere_r != "") GetWhere_r = GetWhere_r + " AND " + "\r\n" + "\t";
				GetWhere_r = GetWhere_r + "W.KEY1 = " + GlobalDefinitions.NSX(nKey1_i);
			}
			if (nKey2_i != SalDecimal.Null)
			{
				if (GetWhere_r != "") GetWhere_r = GetWhere_r + " AND " + "\r\n" + "\t";
				GetWhere_r = GetWhere_r + "W.KEY2 = " + GlobalDefinitions.NSX(nKey2_i);
			}
			if (nKey3_i != SalDecimal.Null)
			{
				if (GetWhere_r != "") GetWhere_r = GetWhere_r + " AND " + "\r\n" + "\t";
				GetWhere_r = GetWhere_r + "W.KEY3 = " + GlobalDefinitions.NSX(nKey3_i);
			}
			return GetWhere_r;
		}
	}
}
