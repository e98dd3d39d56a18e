/*
 * Builds outcome objects that report success or failure, error messages, an error code and
 * not-found or warning flags; the generic subclass also carries a payload. Each static factory
 * fills a fresh instance, and the params overloads turn their arrays into lists before delegating
 * to the IList overloads. Failure factories that take no ErrorCode leave it at the enum's default
 * value.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Ace.VisitorManagement.Common.Enums;

namespace Ixdalin.Ace.VisitorManagement.Common.Models
{
    public class ResultModel<TModel> : ResultModel
    {
        public TModel Model { get; set; }

        /// <summary>
        /// Errors is null rather than empty on success, so callers reading messages must test for
        /// null; a caller may still attach an error code to a success.
        /// </summary>
        public static ResultModel<TModel> SuccessModelResult(TModel model, ErrorCode errorCode = ErrorCode.NoError)
        {
            return new ResultModel<TModel>()
            {
                Model = model,
                ResultCode = ResultCode.Success,
                Errors = null,
                ErrorCode = errorCode
            };
        }

        /// <summary>
        /// errors.ToList() throws ArgumentNullException if a null array is passed explicitly,
        /// unlike the ErrorCode overload below, which uses a null-conditional and keeps Errors
        /// null.
        /// </summary>
        public static ResultModel<TModel> FailureModelResult(params string[] errors)
        {
            return FailureModelResult(errors.ToList());
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy, so later changes to that list show through
        /// Errors.
        /// </summary>
        public static ResultModel<TModel> FailureModelResult(IList<string> errors)
        {
            return new ResultModel<TModel>()
            {
                ResultCode = ResultCode.Failure,
                Errors = errors
            };
        }

        public static ResultModel<TModel> FailureModelResult(TModel model, params string[] errors)
        {
            return FailureModelResult(model, errors.ToList());
        }

        public static ResultModel<TModel> FailureModelResult(TModel model, IList<string> errors)
        {
            return new ResultModel<TModel>()
            {
                ResultCode = ResultCode.Failure,
                Errors = errors,
                Model = model
            };
        }

        /// <summary>
        /// Same as the ErrorCode failure but with IsNotFound set to true, so callers can branch on
        /// that case apart from other failures.
        /// </summary>
        public static ResultModel<TModel> FailureModelResultIsNotFound(ErrorCode errorCode, params string[] errors)
        {
            return FailureModelResult(errorCode, errors.ToList(), true);
        }

        public static ResultModel<TModel> FailureModelResultIsNotFound(ErrorCode errorCode, IList<string> errors)
        {
            return FailureModelResult(errorCode, errors.ToList(), true);
        }

        public static ResultModel<TModel> FailureModelResult(ErrorCode errorCode, params string[] errors)
        {
            return FailureModelResult(errorCode, errors?.ToList(), false);
        }

        /// <summary>
        /// errors?.ToList() copies the list so the result does not share it with the caller, and a
        /// null list leaves Errors null; the non-generic counterpart stores the list as given.
        /// </summary>
        public static ResultModel<TModel> FailureModelResult(ErrorCode errorCode, IList<string> errors, bool isNotFound = false)
        {
            return new ResultModel<TModel>()
            {
                Errors = errors?.ToList(),
                ErrorCode = errorCode,
                ResultCode = ResultCode.Failure,
                IsNotFound = isNotFound
            };
        }

        /// <summary>
        /// Turns another result into a typed failure. Errors keeps the same list reference,
        /// ErrorCode and both flags are copied, and ResultCode is forced to Failure even if the
        /// source succeeded. Only this factory can set IsWarning to true, and only when the source
        /// had it set.
        /// </summary>
        public static ResultModel<TModel> FailureModelResult(TModel model, ResultModel resultModel) =>
            new()
            {
                Model = model,
                Errors = resultModel.Errors,
                ErrorCode = resultModel.ErrorCode,
                IsNotFound = resultModel.IsNotFound,
                IsWarning = resultModel.IsWarning,
                ResultCode = ResultCode.Failure
            };
    }

    public class ResultModel
    {
        public ResultCode ResultCode { get; set; }

        public IList<string> Errors { get; set; }

        public ErrorCode ErrorCode { get; set; }

        public bool IsNotFound { get; set; }

        public bool IsWarning { get; set; }

        public static ResultModel SuccessResult(ErrorCode errorCode = ErrorCode.NoError)
        {
            return new ResultModel()
            {
                ResultCode = ResultCode.Success,
                Errors = null,
                ErrorCode = errorCode
            };
        }

        public static ResultModel FailureResult(params string[] errors)
            => FailureResult(errors.ToList());

        public static ResultModel FailureResult(IList<string> errors)
        {
            return new ResultModel()
            {
                ResultCode = ResultCode.Failure,
                Errors = errors
            };
        }

        public static ResultModel FailureResultIsNotFound(ErrorCode errorCode, params string[] errors) => 
            FailureResult(errorCode, errors.ToList(), true);

        public static ResultModel FailureResultIsNotFound(ErrorCode errorCode, IList<string> errors)
            => FailureResult(errorCode,errors.ToList(), true);

        public static ResultModel FailureResult(ErrorCode errorCode, params string[] errors) => 
            FailureResult(errorCode, errors?.ToList(), false);

        public static ResultModel FailureResult(ErrorCode errorCode, IList<string> errors, bool isNotFound = false)
        {
            return new ResultModel()
            {
                ResultCode = ResultCode.Failure,
                Errors = errors,
                ErrorCode = errorCode,
                IsNotFound = isNotFound
            };
        }
    }
}
