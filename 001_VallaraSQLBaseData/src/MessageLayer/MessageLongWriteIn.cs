namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that must be sent with every Long Write.
    /// </summary>
    struct MessageLongWriteIn
    {
        /// <summary>
        /// Everything a single long write needs travels in this one value, including its bind info.
        /// </summary>
        public int serverVersion;
        public byte serverProcessNumber;
        public ushort cursor;
        public byte[] data;
        public MessageBindName bindInfo;
    }
}
