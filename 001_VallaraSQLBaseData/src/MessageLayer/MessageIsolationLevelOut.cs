namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from Isolation Level messages.
    /// </summary>
    struct MessageIsolationLevelOut
    {
        /// <summary>
        /// A default value leaves errorTokens null.
        /// </summary>
        public int errorCode;
        public string[] errorTokens;
    }
}
