namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines the possible parameter types in a Request Server Parameter message.
    /// </summary>
    enum ParameterType
    {
        /// <summary>
        /// No explicit values: Global is 0 and Router is 5, so reordering shifts every later
        /// number.
        /// </summary>
        Global,
        Server,
        Database,
        Cursor,
        Static,
        Router
    }
}
