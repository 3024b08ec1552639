namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from GetDatabase.
    /// </summary>
    struct MessageGetDatabasesOut
    {
        /// <summary>
        /// A default value leaves databases null.
        /// </summary>
        public int errorCode;
        public byte[] databases;
    }
}
