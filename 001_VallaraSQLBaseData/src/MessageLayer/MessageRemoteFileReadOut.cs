using System.Reflection;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from remote file read messages.
    /// </summary>
    [Obfuscation(Exclude = false,
        Feature = "preset(maximum);-anti tamper;-rename",
        StripAfterObfuscation = true)]
    struct MessageRemoteFileReadOut
    {
        /// <summary>
        /// A default value leaves buffer null; the error code is zero until set.
        /// </summary>
        public int errorCode;
        public byte[] buffer;
    }
}
