namespace Vallara.SQLBase.Data.Exceptions
{
    /// <summary>
    /// Return values and parameter numbers of the command extensions.
    /// </summary>
    internal static class SQLConstants
    {
        public const int SQL_SUCCESS = 0;

        internal static class Parameters
        {
            /// <summary>The execution plan of the compiled command (SQLPEXP).</summary>
            public const ushort SQL_PARAM_EXECUTION_PLAN = 3026;
        }
    }
}
