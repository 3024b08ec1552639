/*
 * Four kinds numbered 1 to 4; the default value 0 names none.
 */
namespace Vallara.SQLBase.Data.Enums
{
    enum DotType
    {
        NoDot = 1,
        Dot = 2,
        DoubleDot = 3,
        FunCall = 4
    }
}
