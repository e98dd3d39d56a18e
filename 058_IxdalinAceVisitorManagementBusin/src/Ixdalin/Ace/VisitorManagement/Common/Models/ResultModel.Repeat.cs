/*
 * Builds success or failure outcome objects for operations, with a generic variant that also
 * carries a returned model. Each result comes from a static factory that sets ResultCode to
 * Success or Failure and, where given, error messages, an ErrorCode and a not-found flag. The
 * params overloads turn their arrays into lists and forward to the list overloads, which construct
 * the object.
 */
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Ace.VisitorManagement.Common.Models
{
    /// <summary>
    /// Adds a Model payload to the base outcome; its factories mirror the base ones but return the
    /// generic type so callers keep the model's type.
    /// </summary>
    public class ResultModel<TModel> : ResultModel
    {
        public TModel Model { get; set; }

        /// <summary>
        /// Errors is null on success rather than an empty list, so code reading Errors must allow
        /// null; errorCode lets a success still report a code other than NoError.
        /// </summary>
        public static ResultModel<TModel> SuccessModelResult(TModel model, ErrorCode errorCode  = ErrorCode.NoError)
        {
            return new ResultModel<TModel>
            {
                Model = model,
                ResultCode = ResultCode.Success,
                Errors = null,
                ErrorCode = errorCode
            };
        }

        public static ResultModel<TModel> FailureModelResult(params string[] errors)
        {
            return FailureModelResult(errors.ToList());
        }

        /// <summary>
        /// The caller's list is stored as is, not copied; ErrorCode keeps the enum's default value
        /// and IsNotFound stays false.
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
        /// Sets IsNotFound to true; errors must not be null here because ToList is called on it
        /// directly, whereas the plain ErrorCode overload below tolerates a null array and leaves
        /// Errors null.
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
        /// ToList copies the list, so later changes to the caller's list do not reach Errors, and a
        /// null list leaves Errors null. For example, FailureModelResultIsNotFound(code, "missing")
        /// gives ResultCode Failure, IsNotFound true and one message in Errors.
        /// </summary>
        public static ResultModel<TModel> FailureModelResult(ErrorCode errorCode, IList<string> errors, bool isNotFound = false)
        {
            return new ResultModel<TModel>()
            {
                Errors = errors?.ToList(),
                ErrorCode = errorCode,
                ResultCode = ResultCode.Failure,
                IsNotFound= isNotFound
            };
        }

        /// <summary>
        /// Turns a non-generic outcome into a typed one holding model: messages, code and both
        /// flags are copied, with the Errors list shared by reference, but ResultCode is forced to
        /// Failure even when resultModel was a success. Among these factories only this one sets
        /// IsWarning.
        /// </summary>
        public static ResultModel<TModel> FailureModelResult(TModel model, ResultModel resultModel)
        {
            return new ResultModel<TModel>()
            {
                Model = model,                
                Errors = resultModel.Errors,
                ErrorCode = resultModel.ErrorCode,
                IsNotFound = resultModel.IsNotFound,
                IsWarning= resultModel.IsWarning,
                ResultCode = ResultCode.Failure
            };
        }
    }

    public class ResultModel
    {
        public ResultCode ResultCode { get; set; }

        /// <summary>
        /// Null on success results; on failures it may be null, a copy, or the caller's own list
        /// depending on the factory.
        /// </summary>
        public IList<string> Errors { get; set; }

        public ErrorCode ErrorCode { get; set; }

        public bool IsNotFound { get; set; }
        /// <summary>
        /// No factory of this base class sets it, so it stays false unless assigned directly.
        /// </summary>
        public bool IsWarning { get; set; }
        #region Static Methods

        public static ResultModel SuccessResult(ErrorCode errorCode = ErrorCode.NoError)
        {
            return new ResultModel
            {
                ResultCode = ResultCode.Success,
                Errors = null,
                ErrorCode = errorCode
            };
        }

        public static ResultModel FailureResult(params string[] errors)
        {
            return FailureResult(errors.ToList());
        }

        public static ResultModel FailureResult(IList<string> errors)
        {
            return new ResultModel()
            {
                ResultCode = ResultCode.Failure,
                Errors = errors
            };
        }

        public static ResultModel FailureResultIsNotFound(ErrorCode errorCode, params string[] errors)
        {
            return FailureResult(errorCode, errors.ToList(), true);
        }

        public static ResultModel FailureResultIsNotFound(ErrorCode errorCode, IList<string> errors)
        {
            return FailureResult(errorCode, errors.ToList(), true);
        }

        public static ResultModel FailureResult(ErrorCode errorCode, params string[] errors)
        {
            return FailureResult(errorCode, errors?.ToList(), false);
        }

        /// <summary>
        /// Unlike its generic counterpart, errors is kept by reference without copying.
        /// </summary>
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
        #endregion Static Methods
    }
}
