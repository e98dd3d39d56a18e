using System.ComponentModel.DataAnnotations;

namespace Ixdalin.VALVOZA.Application.DeviceGroups.Commands;

/// <summary>
/// A device group's concurrency token is valid when the client sends the row version it read: a
/// non-empty byte array.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
internal sealed class DeviceGroupsValidConcurrencyTokenAttribute : ValidationAttribute
{
    public DeviceGroupsValidConcurrencyTokenAttribute()
        : base("Error_ConcurrencyTokenMissing")
    {
    }

    public override bool IsValid(object? value) => value is byte[] { Length: > 0 };
}
