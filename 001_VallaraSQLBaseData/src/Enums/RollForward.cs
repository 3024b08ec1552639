namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Defines message parameters for what the server should roll forward.
    /// </summary>
    enum RollForward : ushort
    {
        /// <summary>
        /// ushort values starting at 1; zero is not a defined target.
        /// </summary>
        EndOfLog = 1,
        EndOfBackup = 2,
        SpecifiedTime = 3
    }
}
