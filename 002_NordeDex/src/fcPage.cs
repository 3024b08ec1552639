/*
 * Serves as a page base whose _Init reads, from the session's global state, whether the session is
 * internal and stores it in bElriliaIntern_i.
 */
namespace NordeDex
{
	using Vallara.TD.Runtime.SalSystem;
	using Vallara.TD.Runtime.Web;
	
	public class fcPage : SalFunctionalClass, IfcPage, IVarLookupFunClass
	{
		public bool bElriliaIntern_i = false;
		
		private NordeDex.IfcPage root;
		
		public fcPage() => root = this;
		
		public fcPage(IfcPage alternateRoot) => root = alternateRoot;

	
		public virtual SalDecimal _Init()
		{
			SalDecimal _Init_r = (SalDecimal)(new decimal(0L));
			NordeDex.Globals cSessionVars;
			// The session state is cast to NordeDex.Globals, so it must hold an object of that
			// type.
			cSessionVars = (NordeDex.Globals)(object) Vallara.TD.Runtime.Web.GlobalSessionState.Get;
			bElriliaIntern_i = cSessionVars.cSystem_g.GetElriliaIntern();
			return _Init_r;
		}
	}
}
