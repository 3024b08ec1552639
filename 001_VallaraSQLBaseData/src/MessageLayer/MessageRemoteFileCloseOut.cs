using System.Reflection;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from remote file close messages.
    /// </summary>
    [Obfuscation(Exclude = false,
        Feature = "preset(maximum);-anti tamper;-rename",
        StripAfterObfuscation = true)]
    struct MessageRemoteFileCloseOut
    {
        /// <summary>
        /// As a struct, a new value starts with errorCode zero.
        /// </summary>
        public int errorCode;
    }
}
