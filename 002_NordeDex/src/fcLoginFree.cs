/*
 * Carries three public values, a mode number, a database name and a code, and has no methods
 * beyond its two constructors.
 */
using Vallara.TD.Runtime.SalSystem;

namespace NordeDex
{
 	public class fcLoginFree : Vallara.TD.Runtime.SalSystem.SalFunctionalClass, IfcLoginFree, Vallara.TD.Runtime.SalSystem.IVarLookupFunClass	{
		#region Parameters

		private IfcLoginFree root;
		#endregion
		#region DataMembers
		

		public Vallara.TD.Runtime.SalSystem.SalDecimal nModus_i = default(Vallara.TD.Runtime.SalSystem.SalDecimal);

		public string sDatabase_i = string.Empty;

		public string sCode_i = string.Empty;
		#endregion


		#region Construction

		/// <summary>
		/// The object serves as its own root unless a different one is passed in.
		/// </summary>
		public fcLoginFree()
		{
			this.root = this;
		}

		public fcLoginFree(IfcLoginFree alternateRoot)
		{
			this.root = alternateRoot;
		}
		#endregion
  
		#region Methods
  
		

		#endregion
  
		#region Events
    
		#endregion

	}
}
