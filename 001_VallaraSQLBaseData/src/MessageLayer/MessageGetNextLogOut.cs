namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from GetNextLogOut.
    /// </summary>
    struct MessageGetNextLogOut
    {
        /// <summary>
        /// Both fields default to zero in a new struct value.
        /// </summary>
        public int errorCode;
        public int LogNumber;
    }
}
