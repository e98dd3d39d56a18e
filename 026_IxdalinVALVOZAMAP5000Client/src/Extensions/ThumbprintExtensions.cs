namespace Ixdalin.VALVOZA.MAP5000.Client.Extensions;

internal static class ThumbprintExtensions
{
    /// <summary>Compares two certificate thumbprints, ignoring case, blanks and colons.</summary>
    public static bool IsSameThumbprint(this string thumbprint, string? other)
    {
        return other is not null && string.Equals(Normalize(thumbprint), Normalize(other), StringComparison.OrdinalIgnoreCase);
    }

    private static string Normalize(string thumbprint) => thumbprint.Replace(":", string.Empty).Replace(" ", string.Empty);
}
