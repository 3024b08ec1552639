/*
 * Keeps the price display settings for documents. Right 170 decides whether prices may be shown at
 * all. Without it, both the standard and the current flag are forced to false. nPreise_i mirrors
 * the current flag as 1 when prices are shown and as Null otherwise. Load has to set the right
 * before calling the setters, because both setters read it.
 */
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
	public class fcDokumentConfig : SalFunctionalClass, IfcDokumentConfig, IVarLookupFunClass
	{
		/// <summary>
		/// Loads the price display settings: prices need right 170; the standard comes from the
		/// user's MOBILE/PREIS_SHOW_STANDARD in VUSER.INI and is what is shown at first.
		/// </summary>
		public virtual SalDecimal Load()
		{
			this.bPreiseRecht_i = ((Globals)GlobalSessionState.Get).cSystem_g.Recht(170);
			bool bStandard_l = ((Globals)GlobalSessionState.Get).cSystem_g.GetProfileNumberDB("MOBILE", "PREIS_SHOW_STANDARD", 0, "VUSER.INI", 1) != 0;
			// Passing false keeps Load from writing the value it has just read back to the
			// profile.
			SetPreiseShowStandard(bStandard_l, false);
			return SetPreiseShow(this.bPreiseShowStandard_i);
		}
		/// <summary>Sets the standard and keeps it in the user's settings.</summary>
		public virtual SalDecimal SetPreiseShowStandard(bool bPreiseShowStandard_p) { return SetPreiseShowStandard(bPreiseShowStandard_p, true); }

		IfcDokumentConfig root;
		public bool bPreiseShow_i = false;
		public bool bPreiseShowStandard_i = false;
		public bool bPreiseRecht_i = false;
		public SalDecimal nPreise_i = 0;
		public fcDokumentConfig() : base()
		{
			root = this;
		}
		public fcDokumentConfig(IfcDokumentConfig alternateRoot) : base()
		{
			root = alternateRoot;
		}
		public virtual SalDecimal SetPreiseShowStandard(bool bPreiseShowStandard_p, bool bSave_p)
		{
			SalDecimal result = (SalDecimal)0;
			if (this.bPreiseRecht_i)
				this.bPreiseShowStandard_i = bPreiseShowStandard_p;
			else
			{
				this.bPreiseShowStandard_i = false;
			}
			if (bSave_p)
				((Globals)GlobalSessionState.Get).cSystem_g.SetProfileNumberDB("MOBILE", "PREIS_SHOW_STANDARD", bPreiseShowStandard_p ? 1 : 0, "VUSER.INI", 1);
			return result;
		}
		public virtual SalDecimal SetPreiseShow(bool bPreiseShow_p)
		{
			SalDecimal result = (SalDecimal)0;
			if (this.bPreiseRecht_i)
				this.bPreiseShow_i = bPreiseShow_p;
			else
			{
				this.bPreiseShow_i = false;
			}
			if (this.bPreiseShow_i)
				this.nPreise_i = (SalDecimal)1;
			else
			{
				// Null rather than 0 marks prices as hidden.
				this.nPreise_i = SalDecimal.Null;
			}
			return result;
		}
	} // of fcDokumentConfig
}
