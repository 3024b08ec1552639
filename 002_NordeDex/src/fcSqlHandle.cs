/*
 * Wraps one SqlHandle that connects lazily to one of several databases, chosen by flags that must
 * be set before the first Connect or GetHandle. Connect picks the target in a fixed order: file
 * archive, then a year above zero, then memo, then profile, else the default database. Each
 * successful Connect raises the shared handle count in cSystem_g, and Disconnect lowers it again.
 * Autocommit and preserve settings are stored in fields, applied at once if the handle is
 * connected, and re-applied on every Connect.
 */
using System;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Flat;


namespace NordeDex
{
#pragma warning disable 108

public class fcSqlHandle : SalFunctionalClass , IfcSqlHandle , IVarLookupFunClass 
{
/// <summary>The handle, connected on first use.</summary>
public virtual SqlHandle GetHandle() { if (!bConnected_i) Connect(); return hSql_i; }
/// <summary>The next Connect goes to the file archive database.</summary>
public virtual bool SetDateiarchiv() { bDateiArchiv_i = true; return true; }
/// <summary>The next Connect goes to the archive database of that year.</summary>
public virtual bool SetJahrgang(SalDecimal nJahrgang_p) { nJahrgang_i = nJahrgang_p; return true; }
/// <summary>The next Connect goes to the memo database.</summary>
public virtual bool SetMemo() { bMemo_i = true; return true; }
/// <summary>The next Connect goes to the profile database.</summary>
public virtual bool SetProfile() { bProfile_i = true; return true; }


/// <summary>
/// Parameter ids passed to Sql.SetParameter for the autocommit and preserve settings.
/// </summary>
const long nDbpAutoCommit = 1L;
const long nDbpPreserve = 3L;

IfcSqlHandle bg;

public SqlHandle hSql_i = new SqlHandle();
public bool bConnected_i = false;
public bool bDateiArchiv_i = false;
public SalDecimal nJahrgang_i = default(SalDecimal);
public bool bMemo_i = false;
public bool bProfile_i = false;
public bool bAutoCommit_i = false;
public bool bPreserve_i = false;

#region public construction/destruction functions

public fcSqlHandle() : base() 
{

bg = this;

}

/// <summary>
/// Stores the given root in bg instead of this instance.
/// </summary>
public fcSqlHandle( IfcSqlHandle alternateRoot) : base() 
{

bg = alternateRoot;

}



#endregion public construction/destruction functions



#region + Methods 



public virtual SalDecimal Connect( ) // Standard: public 
{

int nErrLine = 0;

int nOk = 1;

// If already connected, the target is not re-chosen, but the parameters below are still
// re-applied.
if (!bConnected_i) {

    if (bDateiArchiv_i) {
        
        GlobalSessionState.Get.Glb().cSystem_g.ConnectHandleDateiarchiv (ref hSql_i, false, false);

    }
    else if (nJahrgang_i > 0) {
        
        GlobalSessionState.Get.Glb().cSystem_g.ConnectHandleDateiarchivJahrgang (ref hSql_i, nJahrgang_i, false, false);

    }
    else if (bMemo_i) {
        
        GlobalSessionState.Get.Glb().cSystem_g.ConnectHandleMemo (ref hSql_i, false, false);

    }
    else if (bProfile_i) {
        
        GlobalSessionState.Get.Glb().cSystem_g.ConnectHandleProfile (ref hSql_i, false, false);

    }
    else{
    
        GlobalSessionState.Get.Glb().cSystem_g.ConnectHandle (ref hSql_i, false, false);

    }

    // On failure Connect returns 0, the count is not raised and bConnected_i stays false, so the
    // next GetHandle tries to connect again.
    if (!SqlHandle.IsConnectedHandle(hSql_i)) {

        return nErrLine;

    }

    GlobalSessionState.Get.Glb().cSystem_g.nHandleAnzahl_i = GlobalSessionState.Get.Glb().cSystem_g.nHandleAnzahl_i + 1;
    
    bConnected_i = true;

}

// Runs on every Connect, so settings changed while disconnected take effect here.
Sql.SetParameter (hSql_i, nDbpAutoCommit, bAutoCommit_i ?1L:0L, "", true);

Sql.SetParameter (hSql_i, nDbpPreserve, bPreserve_i ?1L:0L, "", true);

return nOk;

}



public virtual SalDecimal Disconnect( ) // Standard: public 
{

SalDecimal @as = (decimal)0;

// Only a connected handle is disconnected and counted down, so an extra Disconnect leaves the
// shared count unchanged.
if (bConnected_i) {
    
    Sql.Disconnect (hSql_i, true);
    
    GlobalSessionState.Get.Glb().cSystem_g.nHandleAnzahl_i = GlobalSessionState.Get.Glb().cSystem_g.nHandleAnzahl_i - 1;
    
    bConnected_i = false;

}

return @as;

}



public virtual SalDecimal SetAutoCommit( bool bValue_p ) // Standard: public 
{

SalDecimal @as = (decimal)0;

bAutoCommit_i = bValue_p;

// While disconnected the value is only stored; Connect applies it later.
if (bConnected_i) {
    
    Sql.SetParameter (hSql_i, nDbpAutoCommit, bAutoCommit_i ?1L:0L, "", true);

}

return @as;

}



/// <summary>Commits the work on the handle.</summary>
public virtual bool FctSqlCommit( bool bThrow_p )
{
return Sql.Commit (hSql_i, bThrow_p);
}

public virtual SalDecimal SetPreserve( bool bValue_p ) // Standard: public 
{

SalDecimal @as = (decimal)0;

bPreserve_i = bValue_p;

if (bConnected_i) {
    
    Sql.SetParameter (hSql_i, nDbpPreserve, bPreserve_i ?1L:0L, "", true);

}

return @as;

}



#endregion

#region IVarLookupFunClass

/// <summary>
/// Maps the numbers 0 to 3 to method names for IVarLookupFunClass; only these four methods are
/// listed.
/// </summary>
static SalMap sdMethodMap = new SalMap (
         new  SalNumber(0), "Connect",
         new  SalNumber(1), "Disconnect",
         new  SalNumber(2), "SetAutoCommit",
         new  SalNumber(3), "SetPreserve");
public virtual SalMap sfGetFunctionMap() { return sdMethodMap; }
#endregion IVarLookupFunClass


/// <summary>
/// Falls back to the session-wide lookup when this class has no matching method.
/// </summary>
protected override System.Reflection.MethodInfo GetMethodInfo(System.String methodName, Vallara.TD.Runtime.SalSystem.MethodVisibility visibility, System.Int32 parCount)
{
   System.Reflection.MethodInfo res = base.GetMethodInfo(methodName, visibility, parCount);
   if (res == null)
      res = GlobalSessionState.Get.GetMethodInfo(methodName, visibility, parCount);
   return res;
}
  
  
  /// <summary>
  /// Falls back to the session-wide lookup when this class has no matching property.
  /// </summary>
  protected override System.Reflection.PropertyInfo GetPropertyInfoInternal(System.String propertyName, Vallara.TD.Runtime.SalSystem.MethodVisibility visibility)
{
   System.Reflection.PropertyInfo res = base.GetPropertyInfoInternal(propertyName, visibility);
   if (res == null)
      res = GlobalSessionState.Get.GetFunctionalClassPropertyInfoInternal(propertyName, visibility);
   return res;
}


}
#pragma warning restore 108
}
