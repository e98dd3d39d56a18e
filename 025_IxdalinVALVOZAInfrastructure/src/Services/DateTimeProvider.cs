/*
 * Returns the current UTC time through an interface that can be substituted.
 */
using System;

namespace Ixdalin.VALVOZA.Infrastructure.Services;

internal sealed class DateTimeProvider : IDateTimeProvider
{
    public DateTimeOffset DateTimeOffsetUtcNow => DateTimeOffset.UtcNow;
}
