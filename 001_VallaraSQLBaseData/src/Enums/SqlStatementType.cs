/*
 * Sixteen statement kinds numbered 1 to 16 without gaps; the default value 0 matches no member, so
 * an unset field names no kind.
 */
namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines the possible types of VB SQLTalk statements.
    /// </summary>
    enum SqlStatementType
    {
        StateCall = 1,
        StateSet = 2,
        StateWhile = 3,
        StateLoop = 4,
        StateIf = 5,
        StateElse = 6,
        StateElseIf = 7,
        StateBreak = 8,
        StateWhen = 9,
        StateReturn = 10,
        StateSelect = 11,
        StateCase = 12,
        StateDefault = 13,
        StateOn = 14,
        StateComment = 15,
        StateError = 16
    }
}
