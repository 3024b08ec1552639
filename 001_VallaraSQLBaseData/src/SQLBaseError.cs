namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// Error codes of the provider and of the server. 0 is success; every other code has its text
    /// in the SQLBaseErrors resources, under the code's name.
    /// </summary>
    public enum SQLBaseError : short
    {
        E_SUCCESS = 0,

        /// <summary>The operation is not allowed on this object.</summary>
        SQLENOC = 196,

        // Session, statement and bind errors.
        SQLEHVAR = 301,
        SQLEICN = 302,
        SQLENFC = 303,
        SQLENIL = 304,
        SQLENOT = 305,
        SQLENRBL = 306,
        SQLENRBR = 307,
        SQLENTH = 308,
        SQLEOMS = 309,
        SQLEPCTO = 310,
        SQLEPCTU = 311,
        SQLEUARG = 312,
        MFEEIMO = 313,

        // Database administration.
        DBAECOD = 401,
        DBAEDNA = 402,
        DBAEOFF = 403,
        DBEXIST = 404,

        // Raised by the provider itself.
        COMMUNICATION_TOO_BIG = 9001,
        InvalidInputStringtooLong = 9002,
        NOT_SUPPORTED = 9003,
        internalException = 9004,
        SERVER_ERROR_CURSORBUSY = 9010,
        SERVER_ERROR_FILE_EXISTS = 9011,
        SERVER_ERROR_NOAVAILABLE_CURSOR = 9012,
        SERVER_ERROR_NOCURSOR = 9013,
        SERVER_ERROR_SET_FILEPATH = 9014,
        SERVER_ERROR_UNABLEOPENSERVERCONNECTION = 9015,
        GCIESSL = 9020,
        SRVESSL = 9021,

        // Sent by the server.
        SERVER_ERROR_LOGIN = 9030,
        SERVER_ERROR_NODATABASE = 9031,
        SERVER_ERROR_SQL = 9032,
        SERVER_ERROR_CANCELLED = 9033,
        SERVER_ERROR_UNKNOWN_REQUEST = 9034,
        SERVER_ERROR_BADVALUE = 9035,
        SERVER_ERROR_NOSTATEMENT = 9036,
        SERVER_ERROR_NOPARAMETER = 9037,
        SERVER_ERROR_NOPROCESS = 9039
    }
}
