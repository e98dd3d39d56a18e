/*
 * Extends the result with a typed Model payload and adds factories that mirror the base ones but
 * return ResultModel<TModel>. Params overloads forward to IList overloads. The last factory turns
 * an existing non-generic result into a failure that carries a model.
 */
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using System.Collections.Generic;
using System.Linq;


namespace Ixdalin.Ace.CredentialManagement.Common.Models
{
    public class ResultModel<TModel> : ResultModel
    {
        public TModel Model { get; set; }

        /// <summary>
        /// The model travels with a Success code, Errors stays null and both flags stay false.
        /// </summary>
        public static ResultModel<TModel> SuccessModelResult(TModel model, ErrorCode errorCode = ErrorCode.NoError) => new()
        {
            Model = model,
            ResultCode = ResultCode.Success,
            Errors = null,
            ErrorCode = errorCode
        };

        public static ResultModel<TModel> FailureModelResult(params string[] errors) =>
            FailureModelResult(errors.ToList());

        /// <summary>
        /// Model keeps default(TModel) and ErrorCode keeps NoError.
        /// </summary>
        public static ResultModel<TModel> FailureModelResult(IList<string> errors) => new()
        {
            ResultCode = ResultCode.Failure,
            Errors = errors
        };

        public static ResultModel<TModel> FailureModelResult(TModel model, params string[] errors) =>
            FailureModelResult(model, errors.ToList());

        /// <summary>
        /// Keeps the given model next to the errors, while ErrorCode stays NoError.
        /// </summary>
        public static ResultModel<TModel> FailureModelResult(TModel model, IList<string> errors) => new()
        {
            ResultCode = ResultCode.Failure,
            Errors = errors,
            Model = model
        };

        /// <summary>
        /// IsNotFound is true, and the array is turned into a list before forwarding.
        /// </summary>
        public static ResultModel<TModel> FailureModelResultIsNotFound(ErrorCode errorCode, params string[] errors) =>
            FailureModelResult(errorCode, errors.ToList(), true);

        public static ResultModel<TModel> FailureModelResultIsNotFound(ErrorCode errorCode, IList<string> errors) =>
            FailureModelResult(errorCode, errors.ToList(), true);

        /// <summary>
        /// A null params array gives null Errors instead of an exception from ToList.
        /// </summary>
        public static ResultModel<TModel> FailureModelResult(ErrorCode errorCode, params string[] errors) =>
            FailureModelResult(errorCode, errors?.ToList());

        /// <summary>
        /// Unlike the base version, this copies errors into a new list, so later changes to the
        /// caller's list do not show here. A null list stays null.
        /// </summary>
        public static ResultModel<TModel> FailureModelResult(ErrorCode errorCode, IList<string> errors, bool isNotFound = false) => new()
        {
            Errors = errors?.ToList(),
            ErrorCode = errorCode,
            ResultCode = ResultCode.Failure,
            IsNotFound = isNotFound
        };

        /// <summary>
        /// Copies Errors (the same list), ErrorCode, IsNotFound and IsWarning from resultModel but
        /// always sets Failure. For example, a Success result with ErrorCode 102 comes out as
        /// Failure, still with code 102.
        /// </summary>
        public static ResultModel<TModel> FailureModelResult(TModel model, ResultModel resultModel) => new()
        {
            Model = model,
            Errors = resultModel.Errors,
            ErrorCode = resultModel.ErrorCode,
            IsNotFound = resultModel.IsNotFound,
            IsWarning = resultModel.IsWarning,
            ResultCode = ResultCode.Failure
        };
    }
}
