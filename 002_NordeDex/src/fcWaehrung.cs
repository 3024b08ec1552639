////SalFunctionalClass

namespace NordeDex {
	using System;
	using System.Web.Script.Services;
	using Vallara.TD.Runtime.Database;
	using Vallara.TD.Runtime.Data;
	using Vallara.TD.Runtime.SalSystem;
	using Microsoft.VisualBasic;
	
	
	/// <summary>
	/// A currency value of four public fields, set together by Init; nothing in it reads the
	/// database or the session.
	/// </summary>
	public class fcWaehrung : SalFunctionalClass, IfcWaehrung, IVarLookupFunClass {
		
		new protected IfcWaehrung _root;
		
		public SalDecimal nId_i = default(SalDecimal);
		public string sName_i = String.Empty;
		public string sZeichen_i = String.Empty;
		public string sIsoCode_i = String.Empty;
		
		
		#region Constructor
		
		public fcWaehrung() : 
				base() {
			_root = this;
		}
		
		public fcWaehrung(IfcWaehrung alternateRoot) : 
				base() {
			_root = alternateRoot;
		}
		
		#endregion
		
		/// <summary>
		/// Replaces all four fields with the arguments, in the order id, name, sZeichen_p, ISO
		/// code, and returns 0 whatever they are.
		/// </summary>
		public virtual SalDecimal Init(SalDecimal nId_p, string sName_p, string sZeichen_p, string sIsoCode_p) {
			SalDecimal result = ((SalDecimal)(0));
			nId_i = nId_p;
			sName_i = sName_p;
			sZeichen_i = sZeichen_p;
			sIsoCode_i = sIsoCode_p;
			return result;
		}
	}
}
