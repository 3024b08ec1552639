/*
 * Declares a contract that extends IVarLookupFunClass and holds no logic of its own. It combines
 * String getters with SalDecimal operations that take an fcZeiterfassung array, a date or a
 * number.
 */
using System;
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
  public interface IfcZeiterfassung : IVarLookupFunClass
  {
    String GetFrom();
    String GetIntoLocalArray();
    SalDecimal GetLast();
    SalDecimal GetZeiten(SalArray<fcZeiterfassung> cZeiten_p);
    SalDecimal MakeComplete();
    /// <summary>
    /// Save is overloaded, so C# chooses this version only when a SalDecimal argument is passed.
    /// </summary>
    SalDecimal Save(SalDecimal nTyp_p);
    SalDecimal Save();
    SalDecimal Überrechnen(SalDate dTag_p, SalDecimal nBearbeiter_p);
  }
}
