/*
 * Derives this page's flags from the session's module and right checks in cSystem_g. _Init first
 * runs the base initialisation and copies its bElriliaIntern_i, then sets each bZM_ flag. Until
 * _Init has run, every flag stays false.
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
	public class fcPageMain : fcPage, IfcPageMain{
		IfcPageMain root;
		public bool bElriliaIntern_i = false;
		public bool bZM_Adressdaten_i = false;
		public bool bZM_Arbeitszeiterfassung_i = false;
		public bool bZM_Auswertungen_i = false;
		public bool bZM_Dokumente_i = false;
		public bool bZM_Kalender_i = false;
		public fcPageMain() : base()
		{
			root = this;
		}
		public fcPageMain(IfcPageMain alternateRoot): base((IfcPage)alternateRoot)
		{
			root = alternateRoot;
		}	//fcPageMain
		
		public override SalDecimal _Init() {
			SalDecimal fcPageMain_i_old = (SalDecimal)0;
			
			base._Init();
			// Must come after base._Init so the base field already holds its value. The field of
			// the same name declared here hides the base one, so it is copied across.
			bElriliaIntern_i = base.bElriliaIntern_i;
			// Adressdaten and Dokumente both need module 400 and differ only in the right that is
			// checked (3 here, 10 below).
			bZM_Adressdaten_i = GlobalSessionState.Get.Glb().cSystem_g.Modul((SalDecimal)400) && GlobalSessionState.Get.Glb().cSystem_g.Recht((SalDecimal)3);
			//startCodeBlock
			bZM_Auswertungen_i = GlobalSessionState.Get.Glb().cSystem_g.Modul((SalDecimal)81);
			bZM_Arbeitszeiterfassung_i = GlobalSessionState.Get.Glb().cSystem_g.Modul((SalDecimal)169);
			bZM_Dokumente_i = GlobalSessionState.Get.Glb().cSystem_g.Modul((SalDecimal)400) && GlobalSessionState.Get.Glb().cSystem_g.Recht((SalDecimal)10);
			bZM_Kalender_i = GlobalSessionState.Get.Glb().cSystem_g.Modul((SalDecimal)92);
			return fcPageMain_i_old;
		}
	}
}
