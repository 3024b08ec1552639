namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from roll forward request message.
    /// </summary>
    struct MessageRollForwardOut
    {
        /// <summary>
        /// As a struct, a new value starts with errorCode zero.
        /// </summary>
        public int errorCode;
    }
}
