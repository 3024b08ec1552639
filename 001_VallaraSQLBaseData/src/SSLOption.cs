namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// Specifies the SSL connection option.
    /// </summary>
    public enum SSLOption
    {
        /// <summary>
        /// Several names share each value, so turning a value back into a name may give any alias.
        /// Compare by value.
        /// </summary>
        Never   = 0,
        Off     = 0,

        Always  = 1,
        On      = 1,
        Force   = 1,

        Negotiate = 2,
        Allow   = 2
    }
}
