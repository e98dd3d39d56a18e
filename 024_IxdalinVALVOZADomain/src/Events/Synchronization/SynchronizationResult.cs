/*
 * Records the outcome of one synchronization action. Results can only be built through Success or
 * Failed, because the constructor is private. A failed result always carries a
 * SynchronizationError, while a successful one leaves Error null. Both may carry the affected
 * device assignment.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using System;

namespace Ixdalin.VALVOZA.Domain.Events.Synchronization;

public sealed record SynchronizationResult
{
    private SynchronizationResult(
        bool successful,
        SynchronizationAction action,
        SynchronizationError error = default,
        DeviceAssignment deviceAssignment = default)
    {
        Successful = successful;
        Action = action;
        Error = error;
        DeviceAssignment = deviceAssignment;
        // Because this is a record, CreationDate takes part in value equality, so two otherwise
        // identical results created at different moments are not equal.
        CreationDate = DateTimeOffset.UtcNow;
    }

    public bool Successful { get; }

    public SynchronizationAction Action { get; }

    public SynchronizationError Error { get; }

    public DeviceAssignment DeviceAssignment { get; }

    public DateTimeOffset CreationDate { get; }

    public static SynchronizationResult Failed(
        SynchronizationAction action,
        SynchronizationErrorType errorType,
        Exception exception,
        DeviceAssignment deviceAssignment = default)
    {
        return new SynchronizationResult(
            successful: false,
            action,
            new SynchronizationError(errorType, exception),
            deviceAssignment);
    }

    public static SynchronizationResult Failed(
        SynchronizationAction action,
        SynchronizationErrorType errorType,
        DomainResponse response,
        DeviceAssignment deviceAssignment = default)
    {
        // When the response carries no error exception, a new DatabaseException is used instead,
        // so the failure still wraps a non-null exception.
        return Failed(
            action,
            errorType,
            response.Error?.Exception ?? new Exceptions.Database.DatabaseException(),
            deviceAssignment);
    }

    public static SynchronizationResult Success(
        SynchronizationAction action,
        DeviceAssignment deviceAssignment = default)
    {
        // Error keeps its default of null, so callers must check Successful before reading Error.
        return new SynchronizationResult(successful: true, action, deviceAssignment: deviceAssignment);
    }
}
