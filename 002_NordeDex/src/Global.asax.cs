using System;
using System.Web;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
	/// <summary>
	/// The application (Global.asax): a new session gets its session object, the class c, with
	/// its system object set up from the settings.
	/// </summary>
	public class Global : HttpApplication
	{
		protected void Session_Start(object sender, EventArgs e)
		{
			GlobalSessionState.Get.Glb().cSystem_g.Init();
		}
	}
}
