namespace Ixdalin.VALVOZA.Domain.Models;

/// <summary>
/// A range of multi-device user ids: from InitialValue to FinalValue inclusive, or the single id
/// InitialValue when FinalValue is null.
/// </summary>
public sealed class MultiUserRange(uint initialValue, uint? finalValue)
{
    public uint InitialValue { get; } = initialValue;

    public uint? FinalValue { get; } = finalValue;

    public IEnumerable<uint> GetRange()
    {
        if (FinalValue is null)
        {
            return [InitialValue];
        }

        return Enumerable.Range((int)InitialValue, (int)(FinalValue.Value - InitialValue) + 1).Select(x => (uint)x);
    }
}
