namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines the possible types of VB Expression.
    /// </summary>
    enum VBExpressionType
    {
        /// <summary>
        /// Values run from 1 to 10 with no gaps; zero matches no member.
        /// </summary>
        VBExpTypeVariable = 1,
        VBExpTypeConstant = 2,
        VBExpTypeWindowTemplate = 3,
        VBExpTypeFunction = 4,
        VBExpTypeOp = 5,
        VBExpTypeClass = 6,
        VBExpTypeModule = 7,
        VBExpTypeEnum = 8,
        VBExpTypeEnumMember = 9,
        VBExpTypeProperty = 10
    }
}
