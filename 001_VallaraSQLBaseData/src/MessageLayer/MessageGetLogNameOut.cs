namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from GetLogName.
    /// </summary>
    struct MessageGetLogNameOut
    {
        /// <summary>
        /// A default value leaves Filename null.
        /// </summary>
        public int errorCode;
        public string Filename;
    }
}
