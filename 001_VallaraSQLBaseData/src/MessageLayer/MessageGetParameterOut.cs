namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from Get Server/Cursor Parameter messages.
    /// </summary>
    struct MessageGetParameterOut
    {
        /// <summary>
        /// A default value leaves paramValue null.
        /// </summary>
        public int errorCode;
        public byte[] paramValue;
    }
}
