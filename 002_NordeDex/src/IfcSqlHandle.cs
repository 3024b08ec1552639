/*
 * Declares a contract that extends IVarLookupFunClass and is built around a SqlHandle, which
 * GetHandle returns. Connect and Disconnect return SalDecimal.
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
  public interface IfcSqlHandle : IVarLookupFunClass
  {
    SqlHandle GetHandle();
    SalDecimal Connect();
    SalDecimal Disconnect();
    bool SetDateiarchiv();
    bool SetJahrgang(SalDecimal nJahrgang_p);
    bool SetMemo();
    bool SetProfile();
    /// <summary>
    /// SetAutoCommit and SetPreserve take a flag and return SalDecimal. The four setters above
    /// return bool instead.
    /// </summary>
    SalDecimal SetAutoCommit(bool bValue_p);
    SalDecimal SetPreserve(bool bValue_p);
  }
}
