/*
 * Declares a one-member contract that extends IVarLookupFunClass. Implementers provide a
 * parameterless Init that returns SalDecimal, and this code fixes no meaning for that value.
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
  public interface IfcTicker : IVarLookupFunClass
  {
    SalDecimal Init();
  }
}
