/*
 * Wraps an operation outcome as a result code plus an error list, and the generic subclass adds a
 * payload. Static factories build success results with null errors and failure results from a
 * params array or a list; the array overloads copy into a list and delegate.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Enums;


namespace Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;

public class ResultModel<TModel> : ResultModel
{
    public TModel Model { get; set; }

    public static ResultModel<TModel> SuccessModelResult(TModel model) =>
        new()
        {
            Model = model,
            ResultCode = ResultCode.Success,
            Errors = null
        };

    /// <summary>
    /// Hides the base factory so failures come back typed, with Model left at its default.
    /// </summary>
    public static new ResultModel<TModel> FailureModelResult(params string[] errors) =>
        FailureModelResult(errors.ToList());

    public static new ResultModel<TModel> FailureModelResult(IList<string> errors) =>
        new()
        {
            ResultCode = ResultCode.Failure,
            Errors = errors
        };
}

public class ResultModel
{
    public ResultCode ResultCode { get; set; }

    public IList<string> Errors { get; set; }

    public bool IsNotFound { get; set; }

    public static ResultModel SuccessResult() =>
        new()
        {
            ResultCode = ResultCode.Success,
            Errors = null
        };

    public static ResultModel FailureResult(params string[] errors) =>
        FailureResult(errors.ToList());

    public static ResultModel FailureResult(IList<string> errors) =>
        new()
        {
            ResultCode = ResultCode.Failure,
            Errors = errors
        };
}
