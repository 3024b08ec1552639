using System.Reflection;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from remote file open messages.
    /// </summary>
    [Obfuscation(Exclude = false,
        Feature = "preset(maximum);-anti tamper;-rename",
        StripAfterObfuscation = true)]
    struct MessageRemoteFileOpenOut
    {
        public int errorCode;
        /// <summary>
        /// FileHandle is the int the server returns for the opened file; errorTokens is null by
        /// default.
        /// </summary>
        public int FileHandle;
        public string[] errorTokens;
    }
}
