/*
 * Wraps an operation outcome as a ResultCode plus an error list, with a generic subclass that also
 * carries a payload. Static factories build both shapes: success results set Errors to null, and
 * failure results keep the given list, with the params overloads first copying their arguments
 * into a List. No factory sets IsNotFound, so it stays false unless a caller assigns it.
 */
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Ace.VisitorManagement.Common.Models
{
    public class ResultModel<TModel> : ResultModel
    {
        public TModel Model { get; set; }

        public static ResultModel<TModel> SuccessModelResult(TModel model)
        {
            return new ResultModel<TModel>()
            {
                Model = model,
                ResultCode = ResultCode.Success,
                Errors = null,
            };
        }

        public static ResultModel<TModel> FailureModelResult(params string[] errors)
        {
          return FailureModelResult(errors.ToList());
        }

        public static ResultModel<TModel> FailureModelResult(IList<string> errors)
        {
            // Model is left at its default here, for example null when TModel is a reference type.
            return new ResultModel<TModel>()
            {
                ResultCode = ResultCode.Failure,
                Errors = errors
            };
        }
    }

    public class ResultModel
    {
        public ResultCode ResultCode { set; get; }

        public IList<string> Errors { set; get; }

        public bool IsNotFound { get; set; }

        public static ResultModel SuccessResult()
        {
            return new ResultModel
            {
                ResultCode = ResultCode.Success,
                Errors = null,
            };
        }

        public static ResultModel FailureResult(params string[] errors)
        {
            return FailureResult(errors.ToList());
        }

        public static ResultModel FailureResult(IList<string> errors)
        {
            return new ResultModel
            {
                ResultCode = ResultCode.Failure,
                Errors = errors
            };
        }
    }
}
