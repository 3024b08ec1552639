/*
 * Extends the page base for the address header. Its _Init first runs the base setup and then sets
 * flags for two modules and one access right from the session's global state.
 */
namespace NordeDex
{
	using Vallara.TD.Runtime.SalSystem;
	using Vallara.TD.Runtime.Web;
	
	public class fcPageAdressenKopf : NordeDex.fcPage, IfcPageAdressenKopf, IfcPage, IVarLookupFunClass
	{
		/// <summary>
		/// This field hides the inherited field of the same name. _Init copies the fcPage field
		/// into it after base._Init.
		/// </summary>
		public bool bElriliaIntern_i = false;
		
		public bool bZM_Vorgänge_i = false;
		
		public bool bZM_Dateiarchiv_i = false;
		
		public bool bRechtUmsatz_i = false;
		
		private NordeDex.IfcPageAdressenKopf root;
		
		public fcPageAdressenKopf() => root = this;
		
		public fcPageAdressenKopf(IfcPageAdressenKopf alternateRoot) : base((IfcPage)alternateRoot) => root = alternateRoot;

	
		public override SalDecimal _Init()
		{
			SalDecimal _Init_r = (SalDecimal)(new decimal(0L));
			NordeDex.Globals cSessionVars;
			cSessionVars = (NordeDex.Globals)(object) Vallara.TD.Runtime.Web.GlobalSessionState.Get;
			// The base _Init sets fcPage.bElriliaIntern_i, so it has to run before the next line
			// copies that value.
			base._Init();
			// Copies the base field into the field this class declares, so code that reads this
			// class's field sees the same value.
			bElriliaIntern_i = base.bElriliaIntern_i;
			// The flags come from the session system's module checks for modules 53 and 28 and
			// from GlobalDefinitions.Recht for right 170.
			bZM_Vorgänge_i = cSessionVars.cSystem_g.Modul((SalDecimal)new decimal(53L));
			bZM_Dateiarchiv_i = cSessionVars.cSystem_g.Modul((SalDecimal)new decimal(28L));
			bRechtUmsatz_i = GlobalDefinitions.Recht((SalDecimal)new decimal(170L));
			return _Init_r;
		}
	}
}
