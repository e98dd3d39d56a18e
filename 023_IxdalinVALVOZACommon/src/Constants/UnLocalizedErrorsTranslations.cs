namespace Ixdalin.VALVOZA.Common.Constants;

/// <summary>
/// Keys stored with a history entry whose error has no translation; the raw message is stored
/// beside the key.
/// </summary>
public static class UnLocalizedErrorsTranslations
{
    public const string NotLocalizableError = nameof(NotLocalizableError);
}
