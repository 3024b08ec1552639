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
        Double
    }

    /// <summary>
    /// Selects the form in which long varchar values are returned.
    /// </summary>
    public enum LongVarcharOption
    {
        Default,
        Bytes,
        Chars,
        String
    }
}
