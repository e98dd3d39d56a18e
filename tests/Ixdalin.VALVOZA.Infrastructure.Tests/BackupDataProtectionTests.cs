using System.Security.Cryptography;
using Autofac;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Xunit;

namespace Ixdalin.VALVOZA.Infrastructure.Tests;

/// <summary>
/// Backup files are compressed and then encrypted with the backup password.
/// </summary>
public sealed class BackupDataProtectionTests : IDisposable
{
    private readonly ValvozaDatabase _database = new();

    public void Dispose() => _database.Dispose();

    [Fact]
    public void BackupDataOpensOnlyWithItsPassword()
    {
        using var scope = _database.BeginRequest();
        var compressor = scope.Resolve<IDataCompressor>();
        var encryption = scope.Resolve<IEncryption>();
        var encoder = scope.Resolve<IEncoder>();

        var compressed = compressor.Compress(string.Concat(Enumerable.Repeat("{\"Name\":\"Panel 1\"}", 50)));
        Assert.True(compressor.IsCompressedData(compressed));
        Assert.False(compressor.IsCompressedData(encoder.Encode("plain")));

        var encrypted = encryption.EncryptWithAuthentication("Backup-pass1", compressed);
        Assert.Equal(compressed, encryption.DecryptWithAuthentication("Backup-pass1", encrypted));
        Assert.ThrowsAny<CryptographicException>(() => encryption.DecryptWithAuthentication("Wrong-pass1", encrypted));

        var restored = encoder.Decode(compressor.Decompress(encryption.DecryptWithAuthentication("Backup-pass1", encrypted)));
        Assert.StartsWith("{\"Name\":\"Panel 1\"}{", restored);
    }
}
