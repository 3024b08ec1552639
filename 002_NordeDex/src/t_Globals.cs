using System;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;
using Vallara.TD.Runtime.Database;
using NordeDex;

namespace NordeDex
{
[MobileState]
[Serializable()]
public class Globals : GlobalSessionState
{

public string sErrorSql = "";

/// <summary>
/// Shared by every connection wrapper in the session; its handle count tracks open connections.
/// </summary>
public fcSystem cSystem_g = new fcSystem();

public SalDecimal nKalenderVersion = default(SalDecimal);
public SalDecimal nKalender_Instanz = default(SalDecimal);

}

#region Glb extensions

public static partial class ce_Glb
{

#region Global Functions

public static Globals Glb(this GlobalSessionState s)
{
   // The session state object itself is cast to Globals, so it must actually be of that type.
   return (Globals)(object)s;
}

#endregion Global Functions

}

#endregion

}//namespace
