namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// Gathers string constants used across the provider, including user-facing messages for
    /// unsupported backup methods.
    /// </summary>
    internal static class Constants
    {
        public const string ObfuscatorStandardFeatures = "preset(maximum);-anti tamper";
        public const string ObfuscatorSafeFeatures = "preset(maximum);-anti tamper;+rename(mode=decodable)";
        public const string ObfuscatorNoRenameFeatures = "preset(maximum);-anti tamper;-rename";

        // Backup API Strings
        public const string BackuipAPIError = "This method is not supported in this version of the .NET provider. Please use the full .NET Framework version included with SQLBase 12.1 or higher.";
        /// <summary>
        /// Text for members kept only for compatibility; as a const, its value is copied into any
        /// code that uses it.
        /// </summary>
        public const string ObsoleteMessage = "This is no longer functional on modern servers. Only present for compatibility.";
    }
}
