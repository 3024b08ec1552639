/*
 * Holds the display state of one calendar day and derives it from a date. Init must run first: it
 * enables and shows the day, stores the date, builds a name from the day of month and a dd.MM.yyyy
 * title, and picks a colour by comparing the date with today. Hide later clears visibility.
 */
using System;

namespace NordeDex
{
    public partial class fcKalenderTag : Vallara.TD.Runtime.SalSystem.SalFunctionalClass, NordeDex.IfcKalenderTag, Vallara.TD.Runtime.SalSystem.IVarLookupFunClass
    {
        /// <summary>
        /// Set by the constructors either to this instance or to the supplied alternate root, which
        /// implements the same interface.
        /// </summary>
        private NordeDex.IfcKalenderTag cf;

        public Vallara.TD.Runtime.SalSystem.SalDate dTag_i = default(Vallara.TD.Runtime.SalSystem.SalDate);

        public Vallara.TD.Runtime.SalSystem.SalDecimal nEnable_i = default(Vallara.TD.Runtime.SalSystem.SalDecimal);

        public Vallara.TD.Runtime.SalSystem.SalDecimal nVisible_i = default(Vallara.TD.Runtime.SalSystem.SalDecimal);

        public string sName_i = string.Empty;

        public string sTitle_i = string.Empty;

        public Vallara.TD.Runtime.SalSystem.SalDecimal nTag_i = default(Vallara.TD.Runtime.SalSystem.SalDecimal);

        public string sColor_i = string.Empty;

        public fcKalenderTag()
        {
            this.cf = this;
        }

        public fcKalenderTag(NordeDex.IfcKalenderTag alternateRoot)
        {
            this.cf = alternateRoot;
        }

        /// <summary>
        /// Resets enabled and visible to 1 on every call, so it also undoes an earlier Hide. The
        /// return value is always 0.
        /// </summary>
        public virtual Vallara.TD.Runtime.SalSystem.SalDecimal Init(Vallara.TD.Runtime.SalSystem.SalDate dTag_p)
        {
            Vallara.TD.Runtime.SalSystem.SalDate sDate2;
            Vallara.TD.Runtime.SalSystem.SalDecimal functionReturnValue = (Vallara.TD.Runtime.SalSystem.SalDecimal)((decimal)0);
            sDate2 = default(Vallara.TD.Runtime.SalSystem.SalDate);
            nEnable_i = (Vallara.TD.Runtime.SalSystem.SalDecimal)((decimal)1);
            nVisible_i = (Vallara.TD.Runtime.SalSystem.SalDecimal)((decimal)1);

            dTag_i = dTag_p;
            sName_i = (GlobalDefinitions.NSX((Vallara.TD.Runtime.SalSystem.SalDecimal)Vallara.TD.Runtime.SalSystem.SalDate.Day(dTag_i)));
            sTitle_i = (Vallara.TD.Runtime.SalSystem.Format.FormatDateTime(dTag_i, "dd.MM.yyyy"));
            sDate2 = (Vallara.TD.Runtime.SalSystem.SalDate)(System.DateTime.Now);
            // Rebuilds the current time with hour, minute and second set to zero, so the
            // comparison below is against today at midnight.
            sDate2 = (Vallara.TD.Runtime.SalSystem.SalDate)(Vallara.TD.Runtime.SalSystem.SalDate.Construct((Vallara.TD.Runtime.SalSystem.SalDecimal)(Vallara.TD.Runtime.SalSystem.SalDate.Year(sDate2)), (Vallara.TD.Runtime.SalSystem.SalDecimal)(Vallara.TD.Runtime.SalSystem.SalDate.Month(sDate2)), (Vallara.TD.Runtime.SalSystem.SalDecimal)(Vallara.TD.Runtime.SalSystem.SalDate.Day(sDate2)), (Vallara.TD.Runtime.SalSystem.SalDecimal)((decimal)0), (Vallara.TD.Runtime.SalSystem.SalDecimal)((decimal)0), (Vallara.TD.Runtime.SalSystem.SalDecimal)((decimal)0)));
            // A date earlier than today's midnight is Gray, exactly midnight today is Blue, and
            // anything later is Black. A date carrying a time, such as today at 08:00, is neither
            // less nor equal, so it becomes Black.
            if ((dTag_i < sDate2))
                sColor_i = ("Gray");
            else
                if ((dTag_i == sDate2))
                sColor_i = ("Blue");
            else
            
            {
                sColor_i = ("Black");
            }
            return functionReturnValue;
        }

        public virtual Vallara.TD.Runtime.SalSystem.SalDecimal Hide()
        {
        Vallara.TD.Runtime.SalSystem.SalDecimal functionReturnValue = (Vallara.TD.Runtime.SalSystem.SalDecimal)((decimal)0);
            
            // Sets visibility to Null rather than 0.
            nVisible_i = Vallara.TD.Runtime.SalSystem.SalDecimal.Null;
            return functionReturnValue;
        }
    }}
