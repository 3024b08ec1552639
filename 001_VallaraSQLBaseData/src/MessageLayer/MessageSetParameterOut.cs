namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from Set Server/Cursor Parameter messages.
    /// </summary>
    struct MessageSetParameterOut
    {
        /// <summary>
        /// As a struct, a new value starts with errorCode zero.
        /// </summary>
        public int errorCode;
    }
}
