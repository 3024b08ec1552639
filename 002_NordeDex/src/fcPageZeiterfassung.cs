/*
 * Decides which time-booking actions a page may offer, based on the type of the session user's
 * latest booking today. Init loads that type through fcZeiterfassung.GetLast and sets one or more
 * nEnable flags to 1. It never sets a flag back to 0, so the flags are expected to start at 0.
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
	public class fcPageZeiterfassung : SalFunctionalClass, IfcPageZeiterfassung{
		IfcPageZeiterfassung root;
		public SalDecimal nEnableKommen = (SalDecimal)0;
		public SalDecimal nEnableProjektStart = (SalDecimal)0;
		public SalDecimal nEnableProjektStop = (SalDecimal)0;
		public SalDecimal nEnableFahrtStart = (SalDecimal)0;
		public SalDecimal nEnableFahrtStop = (SalDecimal)0;
		public SalDecimal nEnablePauseStart = (SalDecimal)0;
		public SalDecimal nEnablePauseStop = (SalDecimal)0;
		public SalDecimal nEnableGehen = (SalDecimal)0;
		public fcPageZeiterfassung() : base()
		{
			root = this;
		}
		public fcPageZeiterfassung(IfcPageZeiterfassung alternateRoot): base()
		{
			root = alternateRoot;
		}	//fcPageZeiterfassung
		
		public virtual SalDecimal Init() {
			SalDecimal fcPageZeiterfassung_o_old = (SalDecimal)0;
			fcZeiterfassung cZeiterfassung_f;
			bool nContinue = true;
			//structEnd
			
			cZeiterfassung_f = new fcZeiterfassung();
			//startCodeBlock
			cZeiterfassung_f.GetLast();
			// -13, like any type that no branch below matches, enables four flags:
			// nEnableProjektStart, nEnableFahrtStart, nEnablePauseStart and nEnableGehen.
			if (cZeiterfassung_f.nTyp_i == (SalDecimal)(-13)) {  //if1
				nEnableProjektStart = (SalDecimal)1;
				nEnableFahrtStart = (SalDecimal)1;
				nEnablePauseStart = (SalDecimal)1;
				nEnableGehen = (SalDecimal)1;
			//structEnd
			}
			else
			if (cZeiterfassung_f.nTyp_i == (SalDecimal)(-2) == nContinue || cZeiterfassung_f.nTyp_i == (SalDecimal)(-1)) {  //if2
				nEnableProjektStop = (SalDecimal)1;
			//structEnd
			}
			else
			if (cZeiterfassung_f.nTyp_i == (SalDecimal)(-14)) {  //if3
				nEnableFahrtStop = (SalDecimal)1;
			//structEnd
			}
			else
			if (cZeiterfassung_f.nTyp_i == (SalDecimal)(-9)) {  //if4
				nEnablePauseStop = (SalDecimal)1;
			//structEnd
			}
			else
			if (cZeiterfassung_f.nTyp_i == (SalDecimal)(-12) == nContinue || cZeiterfassung_f.nTyp_i == (SalDecimal)0) {  //if5
				nEnableKommen = (SalDecimal)1;
			//structEnd
			}
			else {  //if6
				nEnableProjektStart = (SalDecimal)1;
				nEnableFahrtStart = (SalDecimal)1;
				nEnablePauseStart = (SalDecimal)1;
				nEnableGehen = (SalDecimal)1;
			}  //if1-6
			return fcPageZeiterfassung_o_old;
		}
	}
}
