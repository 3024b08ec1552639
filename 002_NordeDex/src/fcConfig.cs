////SalFunctionalClass

#pragma warning disable 219

namespace NordeDex {
	using System.Web.Script.Services;
	using Vallara.TD.Runtime.Database;
	using Vallara.TD.Runtime.Data;
	using Vallara.TD.Runtime.SalSystem;
	using Microsoft.VisualBasic;
	using Vallara.TD.Runtime.Web;
	
	
	/// <summary>
	/// Caches two settings per instance: document settings loaded on first use, and the country
	/// list with the user's formatting country, each guarded by a populated flag that Reset clears.
	/// </summary>
	public class fcConfig : SalFunctionalClass, IfcConfig, IVarLookupFunClass {
		/// <summary>The country list and the formatting country, copied into the objects given.</summary>
		public virtual SalDecimal GetLaenderUndFormatierung(fcLaender cLaender_p, fcLand cFormatierungLand_p) {
			// The formatting country is copied field by field into the caller's object through
			// Init.
			PopulateLaender();
			cLaender_p.cLaender_i = cLaender_i.cLaender_i;
			cFormatierungLand_p.Init(cFormatierungLand_i.nId_i, cFormatierungLand_i.sName_i, cFormatierungLand_i.sIsoCode_i);
			return ((SalDecimal)(0));
		}
		/// <summary>
		/// Makes the country of that id the formatting country and keeps it as the user's
		/// MOBILE/FORMATIERUNG_LAND in VUSER.INI.
		/// </summary>
		public virtual SalDecimal SetFormatierungLand(fcLand cFormatierungLand_p) {
			PopulateLaender();
			// The id passed is looked up in the list, and the id stored in the profile is that of
			// the country GetLand returned.
			cFormatierungLand_i = cLaender_i.GetLand(cFormatierungLand_p.nId_i);
			GlobalSessionState.Get.Glb().cSystem_g.SetProfileNumberDB("MOBILE", "FORMATIERUNG_LAND", cFormatierungLand_i.nId_i, "VUSER.INI", ((SalDecimal)(1)));
			return ((SalDecimal)(0));
		}

		
		new protected IfcConfig _root;
		
		public bool bPopulatedDokumentConfig_i = false;
		public bool bPopulatedLaender_i = false;
		public fcDokumentConfig cDokumentConfig_i = new fcDokumentConfig();
		public fcKalenderConfig cKalenderConfig_i = new fcKalenderConfig();
		public fcLaender cLaender_i = new fcLaender();
		public fcLand cFormatierungLand_i = new fcLand();
		
		
		#region Constructor
		
		public fcConfig() : 
				base() {
			_root = this;
		}
		
		public fcConfig(IfcConfig alternateRoot) : 
				base() {
			_root = alternateRoot;
		}
		
		#endregion
		
		public virtual bool GetShowPreis() {
			bool result = false;
			result = false;
			// Free users never see prices, and for them the document settings are not loaded.
			if (GlobalSessionState.Get.Glb().cSystem_g.bFreeUser_i) {
				result = false;
			} else {
				if ((!bPopulatedDokumentConfig_i)) {
					cDokumentConfig_i.Load();
					bPopulatedDokumentConfig_i = true;
				}
				result = cDokumentConfig_i.bPreiseShow_i;
			}
			return result;
		}
		
		public virtual fcDokumentConfig GetDokumentConfig() {
			fcDokumentConfig result = null;
			result = null;
			if ((!bPopulatedDokumentConfig_i)) {
				cDokumentConfig_i.Load();
				bPopulatedDokumentConfig_i = true;
			}
			result = cDokumentConfig_i;
			return result;
		}
		
		/// <summary>
		/// Only clears the flags; the cached objects stay until the next access reloads them.
		/// </summary>
		public virtual SalDecimal Reset() {
			SalDecimal result = ((SalDecimal)(0));
			bPopulatedDokumentConfig_i = false;
			bPopulatedLaender_i = false;
			return result;
		}
		
		public virtual SalDecimal PopulateLaender() {
			SalDecimal result;
			SalDecimal nId_Land_l = ((SalDecimal)(0));;
			result = ((SalDecimal)(0));
			nId_Land_l = 0;
			if ((!bPopulatedLaender_i)) {
				cLaender_i.Populate();
				// 49 is passed as the default id; the profile is read only on the first population
				// after construction or Reset.
				nId_Land_l = GlobalSessionState.Get.Glb().cSystem_g.GetProfileNumberDB("MOBILE", "FORMATIERUNG_LAND", ((SalDecimal)(49)), "VUSER.INI", ((SalDecimal)(1)));
				cFormatierungLand_i = cLaender_i.GetLand(nId_Land_l);
				bPopulatedLaender_i = true;
			}
			return result;
		}
	}
}
