/*
 * Declares a contract that extends IVarLookupFunClass and holds no logic of its own. It combines
 * SalDecimal operations, two of which take fcVorgang values, with String getters. GetStatus turns
 * a SalDecimal status argument into a String.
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
  public interface IfcVorgang : IVarLookupFunClass
  {
    SalDecimal Clear();
    SalDecimal GetVorgang();
    SalDecimal GetVorgänge(SalArray<fcVorgang> cVorgänge_p);
    String GetFrom();
    String GetIntoInstance();
    String GetIntoParameterArray();
    String GetWhere();
    String GetStatus(SalDecimal nStatus_p);
    SalDecimal SetAbgeschlossen(fcVorgang cVorgang_p);
  }
}
