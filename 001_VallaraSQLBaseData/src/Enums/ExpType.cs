namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Define whether a SQL expression is an operator, a literal, or a function call.
    /// </summary>
    enum ExpType
    {
        /// <summary>
        /// Numbering starts at 1, so a zero-initialised value is not a valid expression type.
        /// </summary>
        ExpTypeOp = 1,
        ExpTypeLiteral = 2,
        ExpTypeFunctionCall = 3,
        ExpTypeReference = 4
    }
}
