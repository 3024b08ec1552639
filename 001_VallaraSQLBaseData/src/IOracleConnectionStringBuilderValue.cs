namespace Vallara.SQLBase.Data
{
    using System;

    /// <summary>
    /// Selects the type used for floating-point values.
    /// </summary>
    public enum FloatOption
    {
        Decimal,
        Float,
        Double,
        /// <summary>Decimal where the value fits one, else Double.</summary>
        Default
    }

    /// <summary>
    /// Selects the form in which long varchar values are returned.
    /// </summary>
    public enum LongVarcharOption
    {
        Default,
        Bytes,
        Chars,
        String,
        /// <summary>The type of the data type table, unconverted: the same as Default.</summary>
        Native = Default
    }
}
