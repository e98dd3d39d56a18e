/*
 * Builds the outcome of an operation: a Success or Failure code, optional error messages, an
 * ErrorCode and not-found and warning flags. Static factories fill these fields together, and each
 * params overload turns its array into a list and forwards to the matching IList overload.
 */
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Ace.CredentialManagement.Common.Models
{
    public class ResultModel
    {
        public ResultCode ResultCode { get; set; }

        public IList<string> Errors { get; set; }

        public ErrorCode ErrorCode { get; set; }

        public bool IsNotFound { get; set; }

        public bool IsWarning { get; set; }

        /// <summary>
        /// Errors is null here, and IsNotFound and IsWarning stay false.
        /// </summary>
        public static ResultModel SuccessResult(ErrorCode errorCode = ErrorCode.NoError) => new()
        {
            ResultCode = ResultCode.Success,
            Errors = null,
            ErrorCode = errorCode
        };

        public static ResultModel FailureResult(params string[] errors) =>
            FailureResult(errors.ToList());

        /// <summary>
        /// ErrorCode is not set, so it keeps NoError (0) even though ResultCode is Failure.
        /// </summary>
        public static ResultModel FailureResult(IList<string> errors) => new()
        {
            ResultCode = ResultCode.Failure,
            Errors = errors
        };

       /// <summary>
       /// Same as the coded failure below, but IsNotFound is set to true.
       /// </summary>
       public static ResultModel FailureResultIsNotFound(ErrorCode errorCode, params string[] errors) =>
            FailureResult(errorCode, errors.ToList(), true);

        public static ResultModel FailureResultIsNotFound(ErrorCode errorCode, IList<string> errors) =>
            FailureResult(errorCode, errors.ToList(), true);

        /// <summary>
        /// Uses errors?.ToList(), so a null array gives null Errors instead of an exception from
        /// ToList.
        /// </summary>
        public static ResultModel FailureResult(ErrorCode errorCode, params string[] errors) =>
            FailureResult(errorCode, errors?.ToList());

        /// <summary>
        /// The errors list is stored as given, not copied, and isNotFound defaults to false.
        /// </summary>
        public static ResultModel FailureResult(ErrorCode errorCode, IList<string> errors, bool isNotFound = false) => new()
        {
            ResultCode = ResultCode.Failure,
            Errors = errors,
            ErrorCode = errorCode,
            IsNotFound = isNotFound
        };
    }
}
