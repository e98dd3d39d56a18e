namespace Ixdalin.VALVOZA.Common.Models;

/// <summary>
/// Marks a MediatR request that carries no data, so it needs no validator.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class EmptyMediatorRequestAttribute : Attribute
{
}
