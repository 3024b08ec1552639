namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from Execute.
    /// </summary>
    struct MessageExecuteOut
    {
        public int errorCode;
        public int errorPosition;
        public int rowsAffected;
        public string[] errorTokens;
        /// <summary>
        /// Rows may come back with the execute reply; the field is null in a default value.
        /// </summary>
        public byte[] prefetchedRows;
    }
}
