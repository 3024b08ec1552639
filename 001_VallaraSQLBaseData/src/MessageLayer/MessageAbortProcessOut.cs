namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from AbortProcess or EmergencyShutdown request message.
    /// </summary>
    struct MessageAbortProcessOut
    {
        /// <summary>
        /// As a struct, a new value starts with errorCode zero.
        /// </summary>
        public int errorCode;
    }
}
