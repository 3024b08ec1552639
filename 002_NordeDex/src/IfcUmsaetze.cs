/*
 * Declares IfcUmsätze, which extends IVarLookupFunClass. Its single Populate member takes
 * nAdressID_p and nAdressTyp_p as SalDecimal values and returns SalDecimal, and implementers
 * define its behaviour.
 */
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Wpf;
using Vallara.TD.Runtime.Wpf.Controls;
using Vallara.TD.Runtime.Wpf.Mail;
using System.Windows;
using Vallara.TD.Reporting;
using Vallara.TD.Runtime.ErrorDialog.View;
using Vallara.TD.Runtime.ErrorDialog.View.MessageBox;
namespace NordeDex
{
  public interface IfcUmsätze : IVarLookupFunClass
  {
    SalDecimal Populate(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p);
  }
}
