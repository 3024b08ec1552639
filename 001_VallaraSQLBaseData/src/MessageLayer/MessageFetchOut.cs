namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from Fetch.
    /// </summary>
    struct MessageFetchOut
    {
        /// <summary>
        /// A default value leaves fetchedRows null.
        /// </summary>
        public int errorCode;
        public byte[] fetchedRows;
    }
}
