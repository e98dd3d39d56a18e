/*
 * Adapts IEncryption to IEncryptionProvider by forwarding both string calls. The constructor
 * rejects a null dependency, so the forwarding calls never see a null field.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Infrastructure.Cryptography;

internal sealed class DatabaseEncryptionProvider : IEncryptionProvider
{
    private readonly IEncryption _encryption;

    public DatabaseEncryptionProvider(IEncryption encryption)
    {
        _encryption = encryption ?? throw new ArgumentNullException(nameof(encryption));
    }

    public string Encrypt(string dataToEncrypt) => _encryption.Encrypt(dataToEncrypt);
    public string Decrypt(string dataToDecrypt) => _encryption.Decrypt(dataToDecrypt);
}
