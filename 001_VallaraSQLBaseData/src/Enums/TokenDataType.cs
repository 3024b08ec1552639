namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines the possible types of data in a server Token.
    /// </summary>
    enum TokenDataType
    {
        /// <summary>
        /// TokenDataNone is zero, so a default value means no data.
        /// </summary>
        TokenDataNone = 0,
        TokenDataString = 1,
        TokenDataInteger = 2,
        TokenDataDecimal = 3,
        TokenDataHex = 4,
        TokenDataDate = 5,
        TokenDataFloat = 6,
        /// <summary>
        /// NationalString is last at 7 rather than next to String at 1.
        /// </summary>
        TokenDataNationalString = 7
    }
}
