namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Define the possible result numbers returned by the Connect.
    /// </summary>
    enum AuthResult
    {
        /// <summary>
        /// Values are fixed numbers returned by the server, so members must not be renumbered.
        /// </summary>
        Fail = 0,
        SuccessNeedsSync = 1,
        Success = 2
    }
}
