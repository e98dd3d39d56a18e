namespace Ixdalin.VALVOZA.Constants;

/// <summary>
/// Limits the request validators check; the lengths are those of the stored columns.
/// </summary>
internal static class RuleConstants
{
    /// <summary>Smallest page size a cursor may ask for (NextCursor's range).</summary>
    public const int PageSizeMinimum = 1;

    /// <summary>Largest page size a cursor may ask for (NextCursor's range).</summary>
    public const int PageSizeMaximum = 1000;

    /// <summary>Length of the person's first name column.</summary>
    public const int PersonFirstnameMaximumLength = 32;

    /// <summary>Length of the person's last name column.</summary>
    public const int PersonLastnameMaximumLength = 32;

    /// <summary>Longest language name, e.g. "en-US".</summary>
    public const int LanguageLength = 5;

    /// <summary>Length of the login ID column.</summary>
    public const int PersonLoginIdMaximumLength = 3;
}
