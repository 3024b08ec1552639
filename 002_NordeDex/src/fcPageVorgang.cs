/*
 * Sets two page flags from module checks in the session's cSystem_g. The base page initialisation
 * runs first, and its bElriliaIntern_i is copied into this class's own field of that name. _Init
 * always returns 0.
 */
using Vallara.TD.Runtime;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.SalSystem;  
using Vallara.TD.Runtime.SalSystem.Video;  
using Vallara.TD.Runtime.Web;
using Vallara.TD.Runtime.Wpf;
using Vallara.TD.Runtime.Wpf.Mail;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Reporting;


namespace NordeDex {
	public class fcPageVorgang : fcPage, IfcPageVorgang{
		IfcPageVorgang root;
		public bool bElriliaIntern_i = false;
		public bool bZM_Vorgänge_i = false;
		public bool bZM_Dateiarchiv_i = false;
		public fcPageVorgang() : base()
		{
			root = this;
		}
		public fcPageVorgang(IfcPageVorgang alternateRoot): base((IfcPage)alternateRoot)
		{
			root = alternateRoot;
		}	//fcPageVorgang
		
		public override SalDecimal _Init() {
			SalDecimal fcPageVorgang_i_old = (SalDecimal)0;
			
			base._Init();
			// Needs base._Init to have run. The field declared here hides the base field, so the
			// value has to be copied.
			bElriliaIntern_i = base.bElriliaIntern_i;
			//startCodeBlock
			bZM_Vorgänge_i = GlobalSessionState.Get.Glb().cSystem_g.Modul((SalDecimal)53);
			bZM_Dateiarchiv_i = GlobalSessionState.Get.Glb().cSystem_g.Modul((SalDecimal)28);
			return fcPageVorgang_i_old;
		}
	}
}
