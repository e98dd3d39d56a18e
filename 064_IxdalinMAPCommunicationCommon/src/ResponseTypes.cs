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
        
    }
}
