namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines the type of SQL operator, such as +, -, *, etc.
    /// </summary>
    enum OperatorType
    {
        /// <summary>
        /// Numbering starts at 1. The unary operators are not contiguous: UnaryMinus is 5 and
        /// UnaryPlus is 18.
        /// </summary>
        OpMultiply = 1,
        OpDivide = 2,
        OpAdd = 3,
        OpSub = 4,
        OpUnaryMinus = 5,
        OpBitAnd = 6,
        OpBitOr = 7,
        OpAnd = 8,
        OpOr = 9,
        OpNot = 10,
        OpConcat = 11,
        OpEquals = 12,
        OpNotEquals = 13,
        OpLessThan = 14,
        OpGreaterThan = 15,
        OpLTEquals = 16,
        OpGTEquals = 17,
        OpUnaryPlus = 18
    }
}
