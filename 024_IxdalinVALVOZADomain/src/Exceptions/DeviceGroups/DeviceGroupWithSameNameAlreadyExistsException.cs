using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceGroups;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceGroupWithSameNameAlreadyExistsException : Exception
{
    public string Name { get; }

    public DeviceGroupWithSameNameAlreadyExistsException(string name)
        : base($"A device group with the name '{name}' already exists.")
    {
        Name = name;
    }
}
