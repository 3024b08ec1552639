namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Specifies the cursor state.
    /// </summary>
    public enum CursorState : byte
    {
        /// <summary>
        /// States are listed in the order a cursor passes through them, with each working state
        /// followed by its finished state.
        /// </summary>
        Idle = 0,
        Compiling = 1,
        Compiled = 2,
        Executing = 3,
        Executed = 4,
        Fetching = 5,
        Fetched = 6
    }
}
