namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from Long Reads.
    /// </summary>
    struct MessageLongReadOut
    {
        /// <summary>
        /// longEnded tells the caller whether more data remains to read.
        /// </summary>
        public int errorCode;
        public bool longEnded;
        public byte[] data;
    }
}
