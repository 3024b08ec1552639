namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that must be returned from Long Writes.
    /// </summary>
    struct MessageLongWriteOut
    {
        /// <summary>
        /// longEnded reports whether the long value has been completely written.
        /// </summary>
        public int errorCode;
        public bool longEnded;
    }
}
