using AutoMapper;
using Ixdalin.VALVOZA.Common.Enums;

namespace Ixdalin.VALVOZA.Infrastructure.AutoMapper;

internal sealed class SmartKeyAccessTypeEnumResolver : IValueConverter<string, SmartkeyAccessType?>
{
    public SmartkeyAccessType? Convert(
        string sourceMember,
        ResolutionContext context)
    {
        return GetAccessType(sourceMember);
    }

    private static SmartkeyAccessType? GetAccessType(string value)
    {
        // Matching is exact and case-sensitive, so "PINpadOnly" or a padded value falls to null,
        // as does any unknown code; null source would also hit the discard.
        return value switch
        {
            "pinpadonly" => SmartkeyAccessType.PINpadOnly,
            "tokenonly" => SmartkeyAccessType.TokenOnly,
            "pinpadandtoken" => SmartkeyAccessType.PINpadAndToken,
            _ => null
        };
    }
}
