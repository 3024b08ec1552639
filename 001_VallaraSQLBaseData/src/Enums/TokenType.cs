namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines the possible types of database Tokens.
    /// </summary>
    enum TokenType
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero value matches no member.
        /// </summary>
        TokenOperator = 1,
        TokenLiteral = 2,
        TokenIdentifier = 3,
        TokenComment = 4
    }
}
