////SalFunctionallityWebService

namespace NordeDex {
	using System.Web.Script.Services;
	using Vallara.TD.Runtime.Database;
	using Vallara.TD.Runtime.Data;
	using Vallara.TD.Runtime.SalSystem;
	using Microsoft.VisualBasic;
	using System.Web;
	using System.Web.Services;
	using System.Web.SessionState;
	using Vallara.TD.Runtime.Web;
	
	/// <summary>
	/// Script-callable web service whose methods use the session; the GenerateScriptType attributes
	/// give script clients the SalDecimal and SalDate types.
	/// </summary>
	[WebService(Namespace="NordeDex")]
	[WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
	[GenerateScriptType(typeof(SalDecimal))]
	[GenerateScriptType(typeof(SalDate))]
	[ScriptService()]
	public class e : SalWebService, d {
		
		/// <summary>
		/// Hides the base class's _root; it is this service unless another root is passed to the
		/// constructor.
		/// </summary>
		new protected d _root;
		
		
		#region Constructor
		
		public e()  : 
				base() {
			_root = this;
		}
		
		public e(d alternateRoot)  : 
				base() {
			_root = alternateRoot;
		}
		
		#endregion
		
		[WebMethod(EnableSession = true)]
		[ScriptMethod(ResponseFormat = ResponseFormat.Json)]
		public virtual SalDecimal oLogout() {
			SalDecimal result = ((SalDecimal)(0));
			GlobalSessionState.Get.Glb().cSystem_g.Logout();
			return result;
		}
	}
}
