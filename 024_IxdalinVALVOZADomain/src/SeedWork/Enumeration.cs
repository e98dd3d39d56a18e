namespace Ixdalin.VALVOZA.Domain.SeedWork;

/// <summary>
/// A fixed list of values stored as rows with an application-given Id and a Name; equal when the
/// type and Id are equal.
/// </summary>
public abstract class Enumeration : IComparable
{
    protected Enumeration() { }

    protected Enumeration(int id, string name)
    {
        Id = id;
        Name = name;
    }

    public int Id { get; private set; }

    public string Name { get; private set; } = string.Empty;

    public override string ToString() => Name;

    public override bool Equals(object? obj)
        => obj is Enumeration other && GetType() == obj.GetType() && Id == other.Id;

    public override int GetHashCode() => Id.GetHashCode();

    public int CompareTo(object? obj) => Id.CompareTo(((Enumeration)obj!).Id);
}
