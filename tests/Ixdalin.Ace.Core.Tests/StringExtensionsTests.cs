using Ixdalin.Ace.Core.Extensions;
using Xunit;

namespace Ixdalin.Ace.Core.Tests;

public sealed class StringExtensionsTests
{
    [Fact]
    public void Encrypted_text_decrypts_to_the_original_without_trailing_spaces()
    {
        var encrypted = "Password 123! ".Encrypt();

        Assert.NotEqual("Password 123! ", encrypted);
        Assert.Equal("Password 123!", encrypted.Decrypt());
    }

    [Fact]
    public void Characters_outside_printable_ascii_are_kept()
    {
        var encrypted = "ä\tb".Encrypt();

        Assert.Equal('ä', encrypted[0]);
        Assert.Equal('\t', encrypted[1]);
        Assert.Equal("ä\tb", encrypted.Decrypt());
    }
}
