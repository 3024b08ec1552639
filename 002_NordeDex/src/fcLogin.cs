/*
 * Holds the login data: database, user, password and a flag for saving the login.
 */
namespace NordeDex
{
	using Vallara.TD.Runtime.SalSystem;
	
	public class fcLogin : SalFunctionalClass, IfcLogin, IVarLookupFunClass
	{
		public string sDatabase_i = string.Empty;
		
		public string sNutzer_i = string.Empty;
		
		public string sPasswort_i = string.Empty;
		
		public bool bSaveLogin_i = false;
		
		private NordeDex.IfcLogin root;
		
		public fcLogin() => root = this;
		
		public fcLogin(IfcLogin alternateRoot) => root = alternateRoot;
	}
}
