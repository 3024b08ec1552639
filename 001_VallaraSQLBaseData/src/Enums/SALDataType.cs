/*
 * Eight kinds numbered 1 to 8; the default value 0 matches none.
 */
namespace Vallara.SQLBase.Data.Enums
{
    enum SALDataType
    {
        SALTypeNumber = 1,
        SALTypeString = 2,
        SALTypeLongString = 3,
        SALTypeDateTime = 4,
        SALTypeSQLHandle = 5,
        SALTypeFileHandle = 6,
        SALTypeBoolean = 7,
        SALTypeWindowHandle = 8,
    }
}
