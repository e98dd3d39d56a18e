/*
 * Defines an aggregate root holding a single name, with construction rejecting a null or empty
 * name so that every instance created through the public constructor carries a name.
 */
using Ixdalin.VALVOZA.Domain.Exceptions.AccessProfiles;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;

public sealed class AccessProfile : Entity, IAggregateRoot
{
    private AccessProfile() { }

    public AccessProfile(string name) : base()
    {
        // Only null and "" are rejected; a whitespace-only name such as "  " passes this check and
        // is stored as given.
        if (string.IsNullOrEmpty(name))
            throw new AccessProfileBadNameException($"{nameof(name)} cannot be null or empty.");   

        Name = name;
    }

    public string Name { get; private set; }
}
