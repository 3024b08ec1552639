using System;
using System.Web;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
	/// <summary>
	/// The application (Global.asax): a new session gets its session object, the class Globals, with
	/// its system object set up from the settings; at its end the user is logged out and the
	/// file archive's stale session folders are cleared.
	/// </summary>
	public class Global : HttpApplication
	{
		protected void Session_Start(object sender, EventArgs e)
		{
			GlobalSessionState.Get.Glb().cSystem_g.Init();
		}

		protected void Session_End(object sender, EventArgs e)
		{
			Globals cSession_l = GlobalSessionState.Attach(Session) as Globals;
			if (cSession_l == null || cSession_l.cSystem_g.nSqlBearbeiterID_i == SalDecimal.Null)
				return;
			cSession_l.cSystem_g.DeleteDateiarchivSessions();
			cSession_l.cSystem_g.Logout();
		}
	}
}
