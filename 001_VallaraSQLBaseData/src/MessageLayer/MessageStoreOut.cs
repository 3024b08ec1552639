namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from Store.
    /// </summary>
    struct MessageStoreOut
    {
        /// <summary>
        /// A default value leaves errorTokens null.
        /// </summary>
        public int errorCode;
        public int errorPosition;
        public string[] errorTokens;
    }
}
