/*
 * Represents an operation's outcome as success or failure, and the generic subclass can also carry
 * a typed payload. A failure holds an exception, an error text, and a not-found flag. A success
 * sets only the result code. Each static factory builds its result through the constructors. When
 * a DomainError is null or has no exception, a new DatabaseException is used.
 */
namespace Ixdalin.VALVOZA.Common.Models;

using System;

using Ixdalin.VALVOZA.Domain.Exceptions.Database;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Common.Enums;

public sealed class ResultModel<TModel> : ResultModel
{
    private readonly TModel model;

    public ResultModel(Exception exception, bool isNotFound = false, string? errorMessage = null)
        : base(exception, isNotFound, errorMessage)
    {
        // On failure the payload is default, which is null for reference types.
        this.model = default!;
    }

    /// <summary>
    /// Chains to the parameterless base constructor, so Error and Exception stay null.
    /// </summary>
    public ResultModel(TModel model)
    {
        this.model = model;
    }

    public TModel Model => this.model;

    public static ResultModel<TModel> SuccessModelResult(TModel model)
    {
        return new(model);
    }

    public static ResultModel<TModel> FailureModelResult(Exception exception, bool isNotFound = false)
    {
        return new(exception, isNotFound);
    }

    public static ResultModel<TModel> FailureModelResult(DomainError error, bool isNotFound = false)
    {
        return new(error?.Exception ?? new DatabaseException(), isNotFound);
    }

    public static ResultModel<TModel> FailureModelResultNotFound(Exception exception)
    {
        return FailureModelResult(exception, true);
    }
}

public class ResultModel
{
    public ResultModel(Exception exception, bool isNotFound = false, string? errorMessage = null)
    {
        // Throws before any state is set, so a Failure result always holds an exception.
        ArgumentNullException.ThrowIfNull(exception, nameof(exception));
        this.ResultCode = ResultCode.Failure;
        this.Exception = exception;
        // An explicit message wins over the exception's message. No factory here passes one, so
        // factory-built failures copy the exception's message.
        this.Error = errorMessage ?? exception?.Message;
        this.IsNotFound = isNotFound;
    }

    public ResultModel()
    {
        this.ResultCode = ResultCode.Success;
    }

    public ResultCode ResultCode { get; }

    public string? Error { get; }

    public Exception? Exception { get; }

    public bool IsNotFound { get; }

    public static ResultModel SuccessResult()
    {
        return new();
    }

    public static ResultModel FailureResult(DomainError? error = null, bool isNotFound = false)
    {
        return new(error?.Exception ?? new DatabaseException(), isNotFound);
    }

    public static ResultModel FailureResult(Exception exception, bool isNotFound = false)
    {
        return new(exception, isNotFound);
    }

    public static ResultModel FailureResultNotFound(Exception exception)
    {
        return FailureResult(exception, true);
    }
}
