/*
 * Keeps the user's calendar view as the number nMonat_i, stored under MOBILE/KALENDER_ANSICHT in
 * VUSER.INI. Load reads it with 1 as the default when nothing is stored. SetKalenderAnsicht
 * updates the field and writes it back to the profile at once.
 */
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
	public class fcKalenderConfig : SalFunctionalClass, IfcKalenderConfig, IVarLookupFunClass
	{
		IfcKalenderConfig root;
		public SalDecimal nMonat_i = 0;
		public fcKalenderConfig() : base()
		{
			root = this;
		}
		public fcKalenderConfig(IfcKalenderConfig alternateRoot) : base()
		{
			root = alternateRoot;
		}
		public virtual SalDecimal Load()
		{
			SalDecimal result = (SalDecimal)0;
			this.nMonat_i = ((Globals)GlobalSessionState.Get).cSystem_g.GetProfileNumberDB("MOBILE", "KALENDER_ANSICHT", 1, "VUSER.INI", 1);
			return result;
		}
		public virtual SalDecimal SetKalenderAnsicht(SalDecimal nMonat_p)
		{
			SalDecimal result = (SalDecimal)0;
			this.nMonat_i = nMonat_p;
			((Globals)GlobalSessionState.Get).cSystem_g.SetProfileNumberDB("MOBILE", "KALENDER_ANSICHT", this.nMonat_i, "VUSER.INI", 1);
			return result;
		}
	} // of fcKalenderConfig
}
