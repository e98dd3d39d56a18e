/*
 * Defines string encryption; DatabaseEncryptionProvider implements it by forwarding to
 * IEncryption.
 */
namespace Ixdalin.VALVOZA.Infrastructure.Cryptography;

public interface IEncryptionProvider
{
    string Encrypt(string dataToEncrypt);

    string Decrypt(string dataToDecrypt);
}
