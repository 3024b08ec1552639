/*
 * Holds a database entry as public fields: an ID, a name, a year (Jahrgang) and a connection
 * string. The numbers default to 0 and the strings to empty. The shown class stores these values
 * and sets its root, nothing more.
 */
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.Database;

namespace NordeDex
{
	public class fcDatebase : SalFunctionalClass, IfcDatebase, IVarLookupFunClass
	{
		IfcDatebase root;
		public SalDecimal nID_i = 0;
		public string sName_i = string.Empty;
		public SalDecimal nJahrgang_i = 0;
		public string sConnectionString_i = string.Empty;
		public fcDatebase() : base()
		{
			root = this;
		}
		public fcDatebase(IfcDatebase alternateRoot) : base()
		{
			root = alternateRoot;
		}
		 // Field-Ids: 'nID_i', 'sName_i', 'nJahrgang_i', 'sConnectionString_i'
	} // of fcDatebase
}
