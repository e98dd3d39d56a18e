/*
 * Maps the application's result models to MVC action results by picking one of up to four
 * callbacks that the caller supplies. The synchronous Match overloads inspect a finished result.
 * The MatchAsync overloads await a pending result, hand it to Match, and send any thrown
 * exception's message to the error callback. If the optional not-found or internal-error callback
 * is left out, the error callback is used in its place.
 */
using Microsoft.AspNetCore.Mvc;

using Ixdalin.VALVOZA.Common.Enums;
using Ixdalin.VALVOZA.Common.Models;

namespace Ixdalin.VALVOZA.Extensions;

internal static class ResultModelExtensions
{
    public static IActionResult Match(
        this ResultModel result,
        Func<IActionResult> onSuccess,
        Func<string, IActionResult> onError,
        Func<string, IActionResult>? onNotFound = null,
        Func<string, IActionResult>? onInternalError = null)
    {
        // A null result is treated as an internal error and passes a null message, so the
        // callbacks must accept null.
        if (result is null)
        {
            return (onInternalError ?? onError)(null!);
        }

        // Not-found is checked before the result code, so it wins over whatever code the result
        // carries.
        if (result.IsNotFound)
        {
            return (onNotFound ?? onError)(result.Error);
        }

        // Any code other than Success or Failure takes the internal-error path.
        return result.ResultCode switch
        {
            ResultCode.Success => onSuccess(),
            ResultCode.Failure => onError(result.Error),
            _ => (onInternalError ?? onError)(result.Error)
        };
    }

    public static IActionResult Match<T>(
        this ResultModel<T> result,
        Func<T, IActionResult> onSuccess,
        Func<string, IActionResult> onError,
        Func<string, IActionResult>? onNotFound = null,
        Func<string, IActionResult>? onInternalError = null)
    {
        if (result is null)
        {
            return (onInternalError ?? onError)(null!);
        }

        if (result.IsNotFound)
        {
            return (onNotFound ?? onError)(result.Error);
        }

        return result.ResultCode switch
        {
            ResultCode.Success => onSuccess(result.Model),
            ResultCode.Failure => onError(result.Error),
            _ => (onInternalError ?? onError)(result.Error)
        };
    }

    public static async Task<IActionResult> MatchAsync(
        this Task<ResultModel> resultTask,
        Func<IActionResult> onSuccess,
        Func<string, IActionResult> onError,
        Func<string, IActionResult>? onNotFound = null,
        Func<string, IActionResult>? onInternalError = null)
    {
        // Exceptions are caught here, whether they come from awaiting the task (cancellation
        // included) or from the callbacks. Each one becomes onError with the exception's message
        // instead of propagating.
        try
        {
            var result = await resultTask;

            return result.Match(onSuccess, onError, onNotFound, onInternalError);
        }
        catch (Exception ex)
        {
            return onError(ex.Message);
        }
    }

    public static async Task<IActionResult> MatchAsync<T>(
        this Task<ResultModel<T>> resultTask,
        Func<T, IActionResult> onSuccess,
        Func<string, IActionResult> onError,
        Func<string, IActionResult>? onNotFound = null,
        Func<string, IActionResult>? onInternalError = null)
    {
        try
        {
            var result = await resultTask;

            return result.Match(onSuccess, onError, onNotFound, onInternalError);
        }
        catch (Exception ex)
        {
            return onError(ex.Message);
        }
    }
}
