////SalFunctionalClass

namespace NordeDex {
	using System;
	using System.Web.Script.Services;
	using Vallara.TD.Runtime.Database;
	using Vallara.TD.Runtime.Data;
	using Vallara.TD.Runtime.SalSystem;
	using Microsoft.VisualBasic;
	
	
	/// <summary>
	/// A country value with id, name and ISO code; fcConfig copies the formatting country into one
	/// through Init.
	/// </summary>
	public class fcLand : SalFunctionalClass, IfcLand, IVarLookupFunClass {
		
		new protected IfcLand _root;
		
		public SalDecimal nId_i = default(SalDecimal);
		public string sName_i = String.Empty;
		public string sIsoCode_i = String.Empty;
		
		
		#region Constructor
		
		public fcLand() : 
				base() {
			_root = this;
		}
		
		public fcLand(IfcLand alternateRoot) : 
				base() {
			_root = alternateRoot;
		}
		
		#endregion
		
		/// <summary>
		/// Overwrites all three fields at once with the values as given and returns 0.
		/// </summary>
		public virtual SalDecimal Init(SalDecimal nId_p, string sName_p, string sIsoCode_p) {
			SalDecimal result = ((SalDecimal)(0));
			nId_i = nId_p;
			sName_i = sName_p;
			sIsoCode_i = sIsoCode_p;
			return result;
		}
	}
}
