/*
 * Holds a fixed list of countries in cLaender_i. Populate fills three entries, each with a number,
 * a name and a two-letter code. GetLand searches the list by that number.
 */
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Flat;

namespace NordeDex
{
	public class fcLaender : SalFunctionalClass, IfcLaender, IVarLookupFunClass
	{
		IfcLaender root;
		public SalArray<fcLand> cLaender_i = new SalArray<fcLand>(new Bounds(0, 2147483648));
		public fcLaender() : base()
		{
			root = this;
		}
		public fcLaender(IfcLaender alternateRoot) : base()
		{
			root = alternateRoot;
		}
		public virtual SalDecimal Populate()
		{
			SalDecimal result = (SalDecimal)0;
			this.cLaender_i[0] = new fcLand();
			this.cLaender_i[0].Init((SalDecimal)49, "Deutschland", "DE");
			this.cLaender_i[1] = new fcLand();
			this.cLaender_i[1].Init((SalDecimal)43, "Österreich", "AT");
			this.cLaender_i[2] = new fcLand();
			this.cLaender_i[2].Init((SalDecimal)41, "Schweiz", "CH");
			return result;
		}
		public virtual fcLand GetLand(SalDecimal nId_p)
		{
			SalDecimal nI_l, nUb_l;
			nI_l = 0;
			nUb_l = 0;
			Sal.ArrayGetUpperBound(this.cLaender_i, 1, ref nUb_l);
			// The upper bound is the last index, so adding one gives the number of entries to
			// check.
			nUb_l = nUb_l + 1;
			while (nI_l < nUb_l)
			{
				if (this.cLaender_i[(int)(decimal)nI_l].nId_i == nId_p)
					return this.cLaender_i[(int)(decimal)nI_l];
				nI_l = nI_l + 1;
			}
			// No entry with that number gives null, so callers must check the result.
			return null;
		} // of fcLaender.GetLand
	} // of fcLaender
}
