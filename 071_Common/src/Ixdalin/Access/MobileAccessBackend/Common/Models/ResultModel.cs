using System.Collections.Generic;
using System.Linq;
using Ixdalin.Access.MobileAccessBackend.Common.Enums;

namespace Ixdalin.Access.MobileAccessBackend.Common.Models
{
    /// <summary>
    /// Result model
    /// </summary>
    public class ResultModel<TModel> : ResultModel
    {
        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public TModel Model { get; set; }

        /// <summary>
        /// Gets the success model result.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Result model</returns>
        public static ResultModel<TModel> SuccessModelResult(TModel model)
        {
            // Errors is null on success, not an empty list, so callers must null-check before
            // enumerating it. IsNotFound keeps its default of false.
            return new ResultModel<TModel>() { Model = model, ResultCode = ResultCode.Success, Errors = null };
        }

        /// <summary>
        /// Gets the failure model result.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <returns>Result model</returns>
        public new static ResultModel<TModel> FailureModelResult(params string[] errors)
        {
            // The params array is copied into a new list, so the result never shares the caller's
            // array. A null array passed explicitly throws here, from ToList.
            return FailureModelResult(errors.ToList());
        }

        /// <summary>
        /// Gets the failure model result.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <returns>Result model</returns>
        public new static ResultModel<TModel> FailureModelResult(IList<string> errors)
        {
            // The list is stored as given, not copied, so later changes by the caller show through
            // Errors. Model keeps the default for TModel, and IsNotFound stays false unless set
            // afterwards.
            return new ResultModel<TModel>()
            {
                ResultCode = ResultCode.Failure,
                Errors = errors,
            };
        }
    }

    /// <summary>
    /// Result model
    /// </summary>
    public class ResultModel
    {
        /// <summary>
        /// Gets or sets the service result code.
        /// </summary>
        /// <value>
        /// The service result code.
        /// </value>
        public ResultCode ResultCode { get; set; }

        /// <summary>
        /// Gets or sets the errors.
        /// </summary>
        /// <value>
        /// The errors.
        /// </value>
        public IList<string> Errors { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is not found.
        /// </summary>
        /// <value>
        /// A value indicating whether this instance is not found.
        /// </value>
        public bool IsNotFound { get; set; }

        /// <summary>
        /// Gets the success result.
        /// </summary>
        /// <returns>Result model</returns>
        public static ResultModel SuccessResult()
        {
            // Success always carries a null Errors value, matching the generic SuccessModelResult.
            return new ResultModel()
            {
                ResultCode = ResultCode.Success,
                Errors = null,
            };
        }

        /// <summary>
        /// Gets the failure result.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <returns>Result model</returns>
        public static ResultModel FailureResult(params string[] errors)
        {
            // Calling with no arguments gives a failure with an empty error list, not a null one.
            return FailureResult(errors.ToList());
        }

        /// <summary>
        /// Gets the failure result.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <returns>Result model</returns>
        public static ResultModel FailureResult(IList<string> errors)
        {
            // The same list instance becomes Errors; a null list is kept as null.
            return new ResultModel()
            {
                ResultCode = ResultCode.Failure,
                Errors = errors,
            };
        }
    }
}
