/*
 * Declares a contract that extends IVarLookupFunClass and holds no logic of its own. Implementers
 * supply Clear and GetSpeditionen, which return SalDecimal, and three getters that return String.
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
  public interface IfcSpedition : IVarLookupFunClass
  {
    SalDecimal Clear();
    SalDecimal GetSpeditionen(SalArray<fcSpedition> sSpeditionen_p);
    String GetFrom();
    String GetIntoLocalArray();
    String GetWhere();
  }
}
