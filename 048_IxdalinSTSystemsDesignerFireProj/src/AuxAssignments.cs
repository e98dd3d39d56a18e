using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

/// <summary>
/// Represents both, providers and consumers (including their assigned quantity per contact 
/// that affects the rating if both are used in the same installation)
/// </summary>
internal class AuxAssignments
{
    public AuxAssignments(IEnumerable<AuxProviderInfo>? providers, IEnumerable<AuxConsumerInfo>? consumers)
    {
        // Null inputs become empty lists, and the given sequences are copied so later changes to
        // them are not seen.
        Providers = providers == null ? [] : [.. providers];
        Consumers = consumers == null ? [] : [.. consumers];
    }

    public List<AuxProviderInfo> Providers { get; }
    public List<AuxConsumerInfo> Consumers { get; }

    public override bool Equals(object? obj)
    {
        // Equality depends on order: the same entries in a different order are not equal.
        return obj is AuxAssignments assignment &&
               Providers.SequenceEqual(assignment.Providers) &&
               Consumers.SequenceEqual(assignment.Consumers);
    }

    public override int GetHashCode()
    {
        // Summing keeps the hash order-independent, which is consistent with the order-sensitive
        // Equals; the sum may wrap on overflow without error.
        return unchecked(Providers.Aggregate(0, (h, p) => unchecked(h + p.GetHashCode())) + Consumers.Aggregate(0, (h, p) => unchecked(h + p.GetHashCode())));
    }
}
