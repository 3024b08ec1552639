/*
 * Declares a contract that extends IVarLookupFunClass. Its only member, Init, takes one SalDecimal
 * and three String values and returns SalDecimal, and this code fixes no meaning for the result.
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
  public interface IfcWaehrung : IVarLookupFunClass
  {
    SalDecimal Init(SalDecimal nId_p, String sName_p, String sZeichen_p, String sIsoCode_p);
  }
}
