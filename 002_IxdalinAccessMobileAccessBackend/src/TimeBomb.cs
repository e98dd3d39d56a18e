/*
 * Optional cutoff date; when set, the build version shows it as a limit.
 */
using System;

public static class TimeBomb
{
    public static readonly DateTimeOffset? EnabledUntil = null;
}
