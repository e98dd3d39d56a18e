using System;

namespace Ixdalin.MAP.Communication.Common
{
    [Serializable]
    public enum ResponseTypes : int
    {
        /// <summary>
        /// Only Ok is explicit (0). Each later member is one more than the one before: EndOfData 1,
        /// NotAuthorized 25. New codes go at the end so stored and sent numbers stay the same.
        /// </summary>
        Ok = 0,
        EndOfData,
        RecordNotFound,
        RecordLocked,
        RecordInUse,
        NotLocked,
        RecordExists,
        InvalidKey,
        DatabaseInUse,
        NotImplemented,
        AreaArmed,
        ErrorInvalidCommandFormat,
        ErrorCommandNotFound,
        ErrorMissingArguments,
        ErrorTooManyArguments,
        ErrorFailure,
        ErrorFileOpen,
        ErrorFileCreate,
        ErrorNoData,
        ErrorInvalidTokenLength,
        ErrorInvalidHexadecimal,
        Failed,
        ErrorDatabaseMaximumSizeReached,
        Timeout,
        Unknown,
        NotAuthorized,

        // Replies of the database sockets that have no code above; appended, so the numbers above
        // stay.
        InvalidValue,
        ItemNotFound,
        DataTooLong,

        // The names the database sockets use for the codes above: Success is "OK", and Data is any
        // line that is no status, that is a data row.
        Success = Ok,
        Data = Unknown,
        MissingArguments = ErrorMissingArguments,
        Failure = ErrorFailure,
        FileOpen = ErrorFileOpen,
        FileCreate = ErrorFileCreate,
        NoData = ErrorNoData,
        InvalidTokenLength = ErrorInvalidTokenLength,
        InvalidHexadecimal = ErrorInvalidHexadecimal,
        MaxDBSizeReached = ErrorDatabaseMaximumSizeReached,
    }
}
