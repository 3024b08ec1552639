namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Function codes of the request header (<see cref="MessageHeader"/>). The codes that the
    /// message classes write as numbers are named here too, so a server reads them by one table.
    /// </summary>
    internal enum SQLBaseFunctionCodes : byte
    {
        CONNECT = 1,
        DISCONNECT = 2,
        COMPILE_SQL_STATEMENT = 3,
        EXECUTE = 4,
        FETCH = 5,
        COMPILE_RETRIEVE = 6,
        COMPILE_EXECUTE = 7,
        COMMIT_WORK = 8,
        ROLLBACK_WORK = 9,
        CANCEL_INTIALIZE = 10,
        STORE = 11,
        SET_INPUT_MESSAGE_SIZE = 12,
        SET_OUTPUT_MESSAGE_SIZE = 13,
        ISOLATION_LEVEL = 14,
        LONG_READ = 15,
        LONG_WRITE = 16,
        ERASE = 17,
        END_LONG = 18,
        NAME_VALUE_PAIR = 19,
        END_ROLL_FORWARD = 20,
        RESTORE_DATABASE = 21,
        BACKUP_DATABASE = 38,
        END_BACKUP = 42,
        END_RESTORE = 43,
        FORCED_DISCONNECT = 51,
        GET_DATABASES = 55,
        GET_SERVER_INFORMATION = 56,
        ABORT_PROCESS = 64,
        SET_SERVER_PARAMETER = 74,
        GET_SERVER_PARAMETER = 75,
        GET_LOG_NAME = 78,
        RELEASE_LOG = 81,
        SET_PARAMETER = 82,
        GET_NEXT_LOG = 83,
        ROLL_FORWARD = 84,
        GET_PARAMETER = 85,
        END_SNAPSHOT = 86,
        GET_AUTO_INCREMENT_INFO = 100
    }

    /// <summary>
    /// Values of the header flag besides 0 and 1.
    /// </summary>
    internal enum SQLBaseHeaderFlag : byte
    {
        /// <summary>The request goes to the server process itself, not to a cursor.</summary>
        TO_SAM_SERVER = 2
    }

    /// <summary>
    /// Message versions (connect reply cdmver) whose static attributes carry 128-byte names.
    /// </summary>
    internal enum SQLBaseProtocolOrder
    {
        SQLPROTOCOL_VERSION_70 = 7,
        SQLPROTOCOL_VERSION_80 = 8,
        SQLPROTOCOL_VERSION_81 = 9,
        SQLPROTOCOL_VERSION_90 = 10,
        SQLPROTOCOL_VERSION_91 = 11,
        SQLPROTOCOL_VERSION_100 = 12
    }

    /// <summary>
    /// How a bind names its variable.
    /// </summary>
    internal enum BndType
    {
        /// <summary>By name, not by number.</summary>
        BBN_NOT_BN = 0,
        /// <summary>By number.</summary>
        BBN_BN = 1
    }
}
