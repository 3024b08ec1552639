namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from erase messages.
    /// </summary>
    struct MessageEraseOut
    {
        /// <summary>
        /// A default value leaves errorTokens null.
        /// </summary>
        public int errorCode;
        public string[] errorTokens;
    }
}
