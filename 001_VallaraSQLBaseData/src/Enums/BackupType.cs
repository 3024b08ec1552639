namespace Vallara.SQLBase.Data.Enums
{
    /// <summary>
    /// Specifies the type of backup for a specified operation.
    /// </summary>
    public enum BackupType
    {
        /// <summary>
        /// Specifies a backup of the snapshot file. 
        /// </summary>
        Snapshot,
        /// <summary>
        /// Specifies a backup of the database file.
        /// </summary>
        Database,
        /// <summary>
        /// Specifies a backup of the log files.
        /// </summary>
        Logs
    }
}
